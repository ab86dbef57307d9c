/*
 * Builds the skin list and handles choosing skins. Awake clones the template item once for each
 * customizable entry of the player's CustomizeAbillity, then selects the saved skin. Selecting a
 * bought skin applies it, and selecting an unbought one first tries to buy it.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class SkinsShop : MonoBehaviour {
	static SkinsShop instance;
	public static SkinsShop Instance {
		get {
			if(instance == null)
				instance = FindObjectOfType<SkinsShop>();
			return instance;	
		}
	}	
	public Skin[] skins;
	public CustomizeAbillity customize;
	public SkinShopItem templateSkin;
	SkinShopItem[] skinsItems;
	public int selectedSkin;

	public void Awake() {
		if(instance != this)
			instance = this;

		customize = Player.Instance.GetAbility<CustomizeAbillity>();
		var itemsParent = templateSkin.transform.parent;

		templateSkin.skin = skins[0];
		templateSkin.price = customize.customizable[0].price;

		// The null check stops a second Awake call from cloning again, and item 0 reuses the
		// template.
		if(skinsItems == null) {
			skinsItems = new SkinShopItem[customize.customizable.Length];
			skinsItems[0] = templateSkin;
			for(int i = 1; i < customize.customizable.Length; i++) {
				var item = customize.customizable[i];
				var newSkinItem = Instantiate( templateSkin );
				skinsItems[i] = newSkinItem;
				newSkinItem.transform.parent = itemsParent;
				newSkinItem.transform.localScale = templateSkin.transform.localScale;
				newSkinItem.skin = skins[i];
				newSkinItem.customizable = item;
				newSkinItem.index = i;
			}
		}
		// Start is called here too, so the current skin is selected as soon as Awake runs.
		Start();
	}

	void Start() {
		SelectSkin(customize.selected);
	}

	void Update () {
		
	}

	public void SelectSkin(int index) {
		if(customize.customizable[index].bought) {
			selectedSkin = index;
			customize.SetCustom(selectedSkin);
			foreach (var pushSelectedSkinImage in pushSelectedSkinImages) {
				pushSelectedSkinImage.sprite = skins[selectedSkin].sprite;
			}
		} else {
			// After a successful purchase the entry counts as bought, so the recursive call takes
			// the first branch and applies the skin again. If the purchase fails, selectedSkin
			// stays unchanged.
			if(customize.BuyCustom(index)) {
				skinsItems[index].Bought = true;
				skinsItems[index].priceText.gameObject.SetActive(false);

				selectedSkin = index;
				customize.SetCustom(selectedSkin);
				foreach (var pushSelectedSkinImage in pushSelectedSkinImages) {
					pushSelectedSkinImage.sprite = skins[selectedSkin].sprite;
				}
				SelectSkin(index);
			}
		}

		// Labels are reset on every call, so only the selected entry reads "Selected".
		foreach (var item in skinsItems) {
			item.stateText.text = "Select";
		}
		skinsItems[selectedSkin].stateText.text = "Selected";
	}

	[Serializable]
	public class Skin {
		public Sprite sprite;
		public new string name;
		public string description;
		public int minValue;
		public int maxValue;
	}

	public Image[] pushSelectedSkinImages;
}
