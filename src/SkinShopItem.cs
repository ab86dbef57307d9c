/*
 * One entry in the skin shop list. It shows a skin's price, name, picture and description and
 * forwards clicks to SkinsShop.SelectSkin.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkinShopItem : MonoBehaviour {
	public Text priceText, stateText;
	public Text skinName, descriptionText;
	public Image skinImage;
	public Outline selectedOutline;
	public int price;
	public int index;
	public SkinsShop.Skin skin;

	public Customizable customizable;	
	public SkinsShop shop;

	/// <summary>
	/// Setting true hides the price and shows the state text. Index 0 always counts as bought.
	/// </summary>
	public bool Bought {
		set { 
			priceText.gameObject.SetActive(!value);
			stateText.gameObject.SetActive(value);
		}
	}

	void Start() {
		Initialize();
	}

	void Initialize() {
		priceText.text = customizable.price.ToString();		
		Bought = index == 0 ? true : customizable.bought;
		skinImage.sprite = skin.sprite;
		skinName.text = skin.name;
		descriptionText.text = skin.description;
	}

	public void Select() {
		shop.SelectSkin(index);
	}
}
