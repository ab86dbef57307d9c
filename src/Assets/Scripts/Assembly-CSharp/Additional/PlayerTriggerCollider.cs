/*
 * Tracks which objects currently overlap this trigger and tells each listed ability about every
 * object that enters or leaves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PlayerTriggerCollider : MonoBehaviour
{
	public List<GameObject> collidedObjects;
    public List<Ability> itemCheckers;

    void OnTriggerEnter(Collider col)
    {
        // This check keeps one entry per object, so the single Remove on exit clears it.
        if (!collidedObjects.Contains(col.gameObject))
        {
            collidedObjects.Add(col.gameObject);
        }

        // Abilities are told on every enter, even for an object already listed.
        for (int abilityIndex = 0; abilityIndex < itemCheckers.Count; abilityIndex++)
        {
            itemCheckers[abilityIndex].CheckItem(col.gameObject);
        }
    }
    void OnTriggerExit(Collider col)
    {
        collidedObjects.Remove(col.gameObject);

        for (int abilityIndex = 0; abilityIndex < itemCheckers.Count; abilityIndex++)
        {
            itemCheckers[abilityIndex].UncheckItem(col.gameObject);
        }
    }
}
