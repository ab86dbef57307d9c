/*
 * Runs the ability shop screen for the selected skin. On enable it reads the skin from SkinsShop,
 * restores each upgradable ability's level and each buyable ability's bought flag from
 * PlayerPrefs, and redraws. Upgrade and Buy charge through GameManager.Buy, change the ability,
 * save all entries and redraw, and Update also redraws every frame. Keys are per skin, so each
 * skin keeps its own levels.
 */
using UnityEngine;

public class AbilitiesShop : MonoBehaviour {
	static AbilitiesShop instance;
	public static AbilitiesShop Instance {
		get {
			if(instance == null)
				instance = FindObjectOfType<AbilitiesShop>();
			return instance;
		}
	}

	public bool baseUpgrade;
	public bool perSkinAbilityUpgrade;

	public BuyableAbility[] buyableAbilities;

	public UpgradableAbility[] upgradableAbilities;

	public StatAbility[] stats;

	SkinsShop.Skin skin;
	int selectedSkin;

	/// <summary>
	/// Child UpgradableAbility components are collected and bound to player abilities here, before
	/// OnEnable, so that LoadPlayerPrefs has abilities to load into.
	/// </summary>
	void Awake() {
		upgradableAbilities = GetComponentsInChildren<UpgradableAbility>();
		foreach(var upgradableAbility in upgradableAbilities)
			upgradableAbility.Awake();
	}

	void OnEnable() {
		var shop = SkinsShop.Instance;
		selectedSkin = shop.selectedSkin;
		skin = shop.skins[selectedSkin];

		LoadPlayerPrefs();

		UpdateScreen();
	}

	public void Start() {
		OnEnable();
		LoadPlayerPrefs();
		UpdateScreen();
	}

	/// <summary>
	/// The key joins the ability's full type name with the selectedSkin field. A type whose full
	/// name is Health on skin 2 gives "Ability_Health_skin2", and callers append "_level" or
	/// "_bought".
	/// </summary>
	string AbilityName(Ability ability, int skin) {
		var name = "Ability_" + ability.GetType().FullName + "_skin" + selectedSkin;
		return name;
	}

	void LoadPlayerPrefs() {
		// Levels are stored relative to baseShift. With baseUpgrade on and skin.minValue 2, a
		// stored 1 loads as level 3, and SavePlayerPrefs subtracts the same 2. A missing key reads
		// as 0.
		var baseShift = baseUpgrade? skin.minValue : 0;
		foreach (var unlockable in upgradableAbilities) {
			if(unlockable.ability == null)
				unlockable.Awake();

			var level = PlayerPrefs.GetInt(AbilityName(unlockable.ability, selectedSkin) + "_level");
			unlockable.ability.level = level + baseShift;
			unlockable.ability.UpdateLevel();
		}
		foreach (var buyable in buyableAbilities) {
			buyable.bought = PlayerPrefs.GetInt(AbilityName(buyable.ability, selectedSkin) + "_bought") != 0;
			// Unbought abilities get this shop registered as a deactivator, and bought ones have
			// it removed.
			if(!buyable.bought)
				buyable.ability.AddDeactivator(this);
			else
				buyable.ability.RemoveDeactivator(this);
		}
	}

	void SavePlayerPrefs() {
		var baseShift = baseUpgrade? skin.minValue : 0;
		foreach (var unlockable in upgradableAbilities) {
			PlayerPrefs.SetInt(AbilityName(unlockable.ability, selectedSkin) + "_level", unlockable.ability.level - baseShift);
		}
		foreach (var buyable in buyableAbilities) {
			PlayerPrefs.SetInt(AbilityName(buyable.ability, selectedSkin) + "_bought", buyable.bought? 1 : 0);
		}
	}

	public void Upgrade(int index) {
		var unlockable = upgradableAbilities[index];
		var ability = unlockable.ability;
		// The price is looked up by the current level, so levelsPrices[0] pays for the step from
		// level 0 to 1.
		if(ability.level < skin.maxValue) {
			var level = ability.level;
			if(LANRIDOR.GameManager.Instance.Buy(unlockable.levelsPrices[level])) {
				ability.level ++;
				ability.UpdateLevel();
				var statAbility = ability as StatAbility;
				if(statAbility != null)
					statAbility.UpdateToMaxValue();
				SavePlayerPrefs();

				// This counter is shared by all skins, and every fourth successful upgrade
				// schedules delayed ads.
				var upgradesCount = PlayerPrefs.GetInt("abilitiesUpgradesCount") + 1;
				if(upgradesCount % 4 == 0)
					AdsControl.Instance.ShowDelayedAds(4.5f);
				PlayerPrefs.SetInt("abilitiesUpgradesCount", upgradesCount);
			}
		}

		UpdateScreen();
	}

	public void Buy(int index) {
		var buyable = buyableAbilities[index];
		if(!buyable.bought && LANRIDOR.GameManager.Instance.Buy(buyable.price)) {
			buyable.bought = true;
			buyable.ability.RemoveDeactivator(this);
			SavePlayerPrefs();
		}

		UpdateScreen();
	}

	void Update() {
		UpdateScreen();
	}

	void UpdateScreen() {
		foreach (var upgradableAbility in upgradableAbilities) {
			var ability = upgradableAbility.ability;
			upgradableAbility.bar.Fill = ability.level;
			// The cap is skin.maxValue when baseUpgrade is set, otherwise the number of prices. At
			// or above the cap, the buy button and price are hidden.
			if(ability.level >= (baseUpgrade? skin.maxValue : upgradableAbility.levelsPrices.Length)) {
				upgradableAbility.buyButton.SetActive(false);
				upgradableAbility.priceText.gameObject.SetActive(false);
			} else {
				upgradableAbility.buyButton.SetActive(true);
				upgradableAbility.priceText.gameObject.SetActive(true);
				upgradableAbility.priceText.text = upgradableAbility.levelsPrices[ability.level].ToString();
			}
		}
		foreach (var buyable in buyableAbilities) {
			buyable.container.SetActive(!buyable.bought);
			buyable.priceText.text = buyable.price.ToString();
		}
	}
}
