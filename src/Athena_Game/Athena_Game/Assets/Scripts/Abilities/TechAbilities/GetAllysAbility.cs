/*
 * Recruits animals that touch the player's trigger collider as allies and keeps their number in
 * PlayerPrefs. On Start it rebuilds that many allies near the animal. An animal qualifies only
 * with an AllyAbility not yet allied, no ChildAbility and health above zero.
 */
using UnityEngine;
using System.Collections.Generic;

public class GetAllysAbility : Ability
{
    public PlayerTriggerCollider triggerCollider;
    public List<AllyAbility> allies;
    public int alliesCount;

    protected override void Start ()
    {
        base.Start ();

        // In the menu nothing is spawned and no collider check is registered.
        if (inMenu)
        {
            return;
        }

        triggerCollider.itemCheckers.Add (this);
        alliesCount = PlayerPrefs.GetInt ("alliesCount");

        // Only the count is saved, so restored allies are random prefabs rather than the animals
        // actually recruited.
        for (int i = 0; i < alliesCount; i++)
        {
            GameObject allyObject = Instantiate (GamePrefabs.Instance.allys.RandomItem (), animal.transform.position.RandomizeXZ (2f), Quaternion.identity) as GameObject;
            AllyAbility ally = allyObject.GetComponent<Animal> ().GetAbility<AllyAbility> ();
            ally.ForceStart ();
            ally.SetAlly (animal);
            allies.Add (ally);
        }
    }

    public override bool CheckItem (GameObject item)
    {
        Animal female = item.GetComponent<Animal> ();

        if (female == null)
        {
            return false;
        }

        AllyAbility ally = female.GetAbility<AllyAbility> ();

        if (ally != null && !ally.isAlly && female.GetAbility<ChildAbility> () == null && female.GetAbility<Health> ().Value > 0)
        {
            ally.SetAlly (animal);
            allies.Add (ally);
            alliesCount++;
            PlayerPrefs.SetInt ("alliesCount", alliesCount);
            return true;
        }

        return false;
    }
}
