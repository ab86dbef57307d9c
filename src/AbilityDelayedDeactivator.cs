/*
 * When this object is destroyed, its GameObject is removed from the parent Ability's deactivators.
 */
using UnityEngine;

public class AbilityDelayedDeactivator : MonoBehaviour {
	public Ability parent;

	void OnDestroy(){
		parent.RemoveDeactivator( gameObject );
	}
}
