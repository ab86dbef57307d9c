/*
 * Binds a shop row to the player's ability whose full type name matches abilityTypeName.
 * OnValidate records that name from the ability assigned in the editor, and the first matching
 * player ability wins.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradableAbility : MonoBehaviour {
	public string abilityTypeName;
	public Ability ability;

	public GameObject buyButton;

	public Text priceText;
	public int[] levelsPrices;
	public Bar bar;

	void OnValidate() {
		if(ability != null)
			abilityTypeName = ability.GetType().FullName;
	}

	public void Awake() {
		foreach (var ability in Player.Instance.abilities) {
			var abilityTypeName = ability.GetType().FullName;
			if(string.Equals(abilityTypeName, this.abilityTypeName)) {
				this.ability = ability;
				break;
			}
		}
	}
	
}
