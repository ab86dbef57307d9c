/*
 * Food-tagged objects become activators, and Act plays the eat animation and bites the assigned
 * food. Ate adds the bite to Satiety, advances the Eat mission by one and feeds a pending child
 * while the child timer bar is visible.
 */
using UnityEngine;

public class EatAbility : ActiveAbility
{
    public Food food;
    public float biteSize = 1f;

    public override bool CheckItem (GameObject item)
    {
        if (item.CompareTag ("food"))
        {
            AddActivator (item);
            return true;
        }

        return false;
    }

    public override void Act ()
    {
        base.Act ();

        if (food != null)
        {
            animal.animator.SetTrigger ("eat");
            food.Eat (this, biteSize);
        }
    }

    public void Ate (float size)
    {
        GetAbility<Satiety> ().Value += size;
        Mission.Progress (TaskType.Eat, 1);
        MakeChildAbility makeChildAbility = GetAbility<MakeChildAbility> ();

        if (makeChildAbility != null && makeChildAbility.childsTimerBar.gameObject.activeSelf)
        {
            makeChildAbility.Fed ();
        }
    }
}
