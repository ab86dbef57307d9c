/*
 * Puts the animal to sleep: entering a Home trigger makes the home an activator so the sleep
 * button appears. Act sleeps with a regen large enough to refill sleepiness, while ForcedSleep
 * uses the smaller forcedSleepRegen. The sleep coroutine turns off every other active ability,
 * fades out and stops game time for a fixed real-time wait, then restores sleepiness, health and
 * the abilities.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SleepAbility : ActiveAbility
{
    public Sprite sleepSprite;
    public PlayerTriggerCollider triggerCollider;
    public float sleepTime = 5f;
    public float forcedSleepRegen = 30f;
    
    private Sleepinness sleepiness;
    private Health health;
    private GameObject home;
    private List<Ability> disabledAbilities;
    
    protected override void Start ()
    {
        base.Start ();

        health = GetAbility<Health> ();
        sleepiness = GetAbility<Sleepinness> ();
        triggerCollider.itemCheckers.Add (this);
        // Starts hidden; UpdateState shows it once an activator arrives.
        gameObject.SetActive (false);
    }
    
    public override void Act ()
    {
        base.Act ();
        StartCoroutine (SleepCoroutine (10000f));
    }

    public override bool CheckItem (GameObject item)
    {
        if (item.CompareTag ("Home"))
        {
            home = item;
            AddActivator (home);
            return true;
        }
		
        return false;
    }
    
    public override void UncheckItem (GameObject item)
    {
        if (item.CompareTag ("Home"))
        {
            RemoveActivator (home);
        }
    }
    
    public void ForcedSleep ()
    {
        // Adding itself as an activator keeps the ability on for the whole sleep; the coroutine
        // removes it at the end.
        AddActivator (this);
        StartCoroutine (SleepCoroutine (forcedSleepRegen));
    }
    
    IEnumerator SleepCoroutine (float sleepinnessRegen)
    {
        button.gameObject.SetActive (false);
        disabledAbilities = new List<Ability> ();

        foreach (Ability ability in animal.abilities)
        {
            // Only abilities that were active are recorded, so only those are turned back on
            // afterwards; passive ones stop their refresh loops while off.
            if (ability != this && ability.gameObject.activeSelf)
            {
                disabledAbilities.Add (ability);
                ability.gameObject.SetActive (false);
            }
        }

        UIController.Instance.FadeTo (Color.black, 1f);
        yield return new WaitForSeconds (1.5f);
        Time.timeScale = 0;

        UIController.Instance.ShowProgressBar (sleepSprite, 0f, 1f, 5f, true);
        float startTime = Time.realtimeSinceStartup;

        // Waits in real time because game time is frozen; with timeScale 0 a scaled wait would
        // never end.
        while (startTime + 6f > Time.realtimeSinceStartup)
        {
            yield return 0;
        }

        Time.timeScale = 1;
        UIController.Instance.FadeTo (new Color (0, 0, 0, 0), 1f);
        sleepiness.Regen (sleepinnessRegen);
        health.Value = health.maxValue;

        foreach (Ability ability in disabledAbilities)
        {
            ability.gameObject.SetActive (true);
        }

        RemoveActivator (this);
    }
}
