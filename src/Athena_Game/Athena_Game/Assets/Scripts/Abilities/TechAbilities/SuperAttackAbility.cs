/*
 * Offers a stronger attack that is active only while the ordinary attack ability is active, and
 * spends endurance to hit every enemy in the trigger at once.
 */
using UnityEngine;

public class SuperAttackAbility : ActiveAbility
{
    public PlayerTriggerCollider triggerCollider;
    public float enduranceCost = 25f;
    
    private AttackAbility attackAbility;
    private Endurance endurance;

    protected override void Start ()
    {
        base.Start ();

        attackAbility = GetAbility<AttackAbility> ();
        endurance = GetAbility<Endurance> ();
    }

    protected override void Update ()
    {
        base.Update ();
        
        // Mirrors the attack ability each frame; AddActivator ignores the repeat, while
        // RemoveActivator recomputes the state every frame the attack is off.
        if (attackAbility.active)
        {
            AddActivator (this);
        }
        else
        {
            RemoveActivator (this);
        }
    }
    
    public override void Act ()
    {
        base.Act ();
        
        // Without enough endurance nothing happens beyond the base action and its sound.
        if (endurance.Value >= enduranceCost)
        {
            endurance.Value -= enduranceCost;
            animal.animator.SetTrigger ("specialAttack");
            
            foreach (GameObject obj in triggerCollider.collidedObjects)
            {
                if (obj == null)
                {
                    continue;
                }
				
                Animal animal = obj.GetComponent<Animal> ();
                
                if (animal != null && animal.side != this.animal.side)
                {
                    Health animalHealth = animal.GetAbility<Health> ();
                    
                    if (animalHealth != null)
                    {
                        // Example: attack damage 10 at level 2 deals 10 * 2.5 + 1 = 26; kills are
                        // counted only for the player.
                        if (animalHealth.ApplyDamage (attackAbility.damage * 2.5f + level * 0.5f, true) && playerAbility)
                        {
                            attackAbility.CountKill (animal);
                        }

                        if (playerAbility)
                        {
                            attackAbility.ShowEnemyHealth (animalHealth.Value / animalHealth.maxValue);
                        }
                    }
                }
            }
        }
    }
}
