/*
 * Shop entry data linking an ability and its UI to a price and ownership flag.
 */
using UnityEngine;
using UnityEngine.UI;

using System;

[Serializable]
public class BuyableAbility
{
    public Ability ability;
    public GameObject container;

    public int price;
    public bool bought;

    public Text priceText;
}
