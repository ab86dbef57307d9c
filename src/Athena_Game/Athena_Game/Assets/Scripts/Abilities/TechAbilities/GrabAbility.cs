/*
 * Toggles carrying food. Act drops the held food if there is one; otherwise it takes the most
 * recently added food activator, calls SetTrigger(true) on it and parents it to the animal so it
 * moves along.
 */
using UnityEngine;

public class GrabAbility : ActiveAbility
{
    private Food grabbed;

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

        if (grabbed != null)
        {
            grabbed.transform.parent = null;
            grabbed.SetTrigger (false);
            grabbed = null;
        }
        else if (activators.Count > 0)
        {
            grabbed = Food.Check (activators[activators.Count - 1] as GameObject);

            if (grabbed != null)
            {
                grabbed.SetTrigger (true);
                grabbed.transform.parent = animal.transform;
            }
        }
    }
}
