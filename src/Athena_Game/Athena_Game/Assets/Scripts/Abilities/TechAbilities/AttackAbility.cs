/*
 * Deals damage to opposing, living animals the shared trigger collider reports. The trigger feeds
 * targets in through CheckItem and UncheckItem, which add or remove them as activators; bots
 * strike by themselves each frame while active. After each strike the ability deactivates itself
 * for coolDown seconds through a temporary deactivator object.
 */
using UnityEngine;

public class AttackAbility : ActiveAbility
{
    public PlayerTriggerCollider triggerCollider;
    public StatBar enemyHealthBar;
    public float damage = 10f;

    protected override void Start ()
    {
        base.Start ();

        if (!inMenu)
        {
            triggerCollider.itemCheckers.Add (this);
        }
    }

    protected override void Update ()
    {
        base.Update ();

        if (!playerAbility && active)
        {
            Act ();
        }
    }

    public override bool CheckItem (GameObject item)
    {
        Animal enemy = item.GetComponent<Animal> ();

        if (enemy != null && enemy.side != animal.side)
        {
            Health health = enemy.GetAbility<Health> ();

            if (health != null && health.Value > 0)
            {
                AddActivator (item);
                return true;
            }
        }

        return false;
    }

    public override void UncheckItem (GameObject item)
    {
        base.UncheckItem (item);
        RemoveActivator (item);
    }

    public override void Act ()
    {
        base.Act ();
        animal.animator.SetTrigger ("attack");

        // Loops over a copy because RemoveActivator changes the list during the loop.
        foreach (Object activator in activators.ToArray ())
        {
            GameObject target = activator as GameObject;

            if (target == null)
            {
                continue;
            }

            Animal enemy = target.GetComponent<Animal> ();
            Health health = enemy.GetAbility<Health> ();

            bool killed = health.ApplyDamage (damage, true);

            // A bot keeps its target: a resurrected player still in its reach is struck again.
            if (health.Value == 0 && playerAbility)
            {
                RemoveActivator (activator);
            }

            if (killed && playerAbility)
            {
                CountKill (enemy);
            }

            if (playerAbility)
            {
                // Fraction of health left, e.g. 30 of 40 gives 0.75 on the enemy bar.
                ShowEnemyHealth (health.Value / health.maxValue);
            }
        }

        GameObject rest = new GameObject ("AttackCoolDown", typeof (AbilityDelayedDeactivator));
        rest.GetComponent<AbilityDelayedDeactivator> ().parent = this;
        AddDeactivator (rest);
        // The deactivator object lives coolDown seconds, e.g. 0.5 for the player and 1.5 for bots
        // built by the scene builder.
        Destroy (rest, coolDown);
    }

    public void CountKill (Animal enemy)
    {
        // Checked first, so a boss on the Enemie side, such as the bear, counts as KillBoss and
        // not KillPredator; neutral animals like the deer fall to KillPeacefulAnimal.
        if (enemy.GetAbility<BossAbility> () != null)
        {
            Mission.Progress (TaskType.KillBoss, 1);
        }
        else if (enemy.side == Animal.Side.Enemie)
        {
            Mission.Progress (TaskType.KillPredator, 1);
        }
        else
        {
            Mission.Progress (TaskType.KillPeacefulAnimal, 1);
        }
    }

    public void ShowEnemyHealth (float fraction)
    {
        enemyHealthBar.gameObject.SetActive (true);
        enemyHealthBar.FillAmount = fraction;
    }
}
