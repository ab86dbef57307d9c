/*
 * Turns enemy animals in the player's trigger into food once their health hits zero. CheckItem
 * handles an enemy that is already dead at once and queues a living one. Act polls the queue each
 * tick; when a queued enemy has died it is tagged as food and offered to the eat ability and, if
 * present, the grab ability. UncheckItem drops the animal from the queue and clears the eat target
 * if it was an activator.
 */
using UnityEngine;
using System.Collections.Generic;

public class PredatorAbility : PassiveAbility
{
    public PlayerTriggerCollider triggerCollider;
    public bool playerCanMoveAnimals;

    private EatAbility eatAbility;
    private GrabAbility grabAbility;
    private List<Health> itemsToCheck;
    
    protected override void Start ()
    {
        base.Start ();
        
        eatAbility = animal.GetAbility<EatAbility> ();
        grabAbility = GetAbility<GrabAbility> ();
        triggerCollider.itemCheckers.Add (this);
        itemsToCheck = new List<Health> ();
    }
    
    public override void Act ()
    {
        base.Act ();

        foreach (Health stat in itemsToCheck)
        {
            // A dead enemy stays in the list, so this branch repeats on later ticks until
            // UncheckItem removes it.
            if (stat != null)
            {
                if (stat.Value == 0)
                {
                    Animal animal = stat.animal;
                    animal.tag = "food";
                    eatAbility.food = Food.Check (animal.gameObject);
                    eatAbility.CheckItem (animal.gameObject);

                    if (grabAbility != null)
                    {
                        grabAbility.CheckItem (animal.gameObject);
                    }
                }
            }
            else
            {
                // Removing from the list inside foreach invalidates the enumerator, so the loop
                // stops after one removal; other destroyed entries are dropped on later ticks.
                itemsToCheck.Remove (stat);
                break;
            }
        }
    }

    public override bool CheckItem (GameObject item)
    {
        Animal animal = item.GetComponentInChildren<Animal> (true);
        
        // Same-side animals and animals without Health are ignored.
        if (animal != null && animal.side != this.animal.side)
        {
            Health stat = animal.GetAbility<Health> ();

            if (stat != null)
            {
                if (stat.Value == 0)
                {
                    animal.tag = "food";
                    eatAbility.food = Food.Check (item);
                    eatAbility.CheckItem (item);
                    return true;
                }
                else
                {
                    itemsToCheck.Add (stat);
                }
            }
        }
		
        return false;
    }
	
    public override void UncheckItem (GameObject item)
    {
        base.UncheckItem (item);

        Animal animal = item.GetComponentInChildren<Animal> (true);

        if (animal != null)
        {
            itemsToCheck.Remove (animal.GetAbility<Health> ());
        }

        if (eatAbility.RemoveActivator (item))
        {
            eatAbility.food = null;
        }
    }
}
