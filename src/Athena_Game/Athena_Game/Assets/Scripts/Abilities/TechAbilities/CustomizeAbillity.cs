/*
 * Keeps priced customization options with bought flags and a selected index, loading both from
 * PlayerPrefs on Awake and saving them whenever SetCustom or a successful BuyCustom changes them.
 */
using UnityEngine;
using System;

[Serializable]
public class Customizable
{
    public int price;
    public bool bought;
}

public class CustomizeAbillity : Ability
{
    public Customizable[] customizable;
    public int selected;

    protected override void Awake ()
    {
        base.Awake ();

        for (int i = 0; i < customizable.Length; i++)
        {
            // Option 0 always counts as bought, which matches the selection of 0 that GetInt gives
            // when no "customSelected" key is stored.
            customizable[i].bought = i == 0 || PlayerPrefs.GetInt ("customBought_" + i) == 1;
        }

        selected = PlayerPrefs.GetInt ("customSelected");
    }

    public void SetCustom (int index)
    {
        selected = index;
        PlayerPrefs.SetInt ("customSelected", selected);
    }

    public bool BuyCustom (int index)
    {
        if (LANRIDOR.GameManager.Instance.Buy (customizable[index].price))
        {
            customizable[index].bought = true;
            PlayerPrefs.SetInt ("customBought_" + index, 1);
            return true;
        }

        return false;
    }
}
