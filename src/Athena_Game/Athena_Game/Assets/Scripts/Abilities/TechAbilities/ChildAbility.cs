/*
 * Lets a cub follow its parent and starve if not grown in time: Start records the birth and points
 * path finding at the parent animal, Update drains the parent's timer bar and calls AllDie when it
 * empties, and GrowUp stops the following, restores full scale and removes the child from the
 * parent's deactivators.
 */
using UnityEngine;

public class ChildAbility : Ability
{
    public Transform home;
    public Animal parentFemale;
    public MakeChildAbility parent;
    public float childsBirthTime;
    public float starveTime = 60f;
    public bool grown;

    protected override void Start ()
    {
        // Keeps Start from running twice when ForceStart already ran it.
        if (started)
        {
            return;
        }

        base.Start ();

        childsBirthTime = Time.time;
        GetAbility<PathFindAbility> ().target = parent.animal.transform;
    }

    void Update ()
    {
        if (grown || !parent.childsTimerBar.gameObject.activeSelf)
        {
            return;
        }

        // For example, 45 of 60 seconds gone leaves 0.25, and at 60 seconds the bar is empty.
        float timeLeft = 1f - (Time.time - childsBirthTime) / starveTime;
        parent.childsTimerBar.FillAmount = timeLeft;

        if (timeLeft <= 0)
        {
            parent.AllDie ();
        }
    }

    public void GrowUp ()
    {
        grown = true;
        GetAbility<PathFindAbility> ().target = null;
        animal.transform.localScale = Vector3.one;
        Instantiate (GamePrefabs.Instance.childGrowUpParticles, animal.transform.position, Quaternion.identity);
        parent.RemoveDeactivator (this);
    }
}
