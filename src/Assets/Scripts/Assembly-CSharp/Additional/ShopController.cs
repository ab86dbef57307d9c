/*
 * Runs a tabbed shop. Start finds the ability and skin shops under it, including inactive ones,
 * and calls their setup methods directly. Enabling the shop always opens tab 0.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ShopController : MonoBehaviour
{

    public Tab[] tabs;

    public AbilitiesShop[] abilitiesShops;
    public SkinsShop skinsShop;

    public int selectedTab;

    void Awake()
    {

    }

    public Sprite activeTabSprite;
    public Sprite inactiveTabSprite;

    public void Start()
    {
        abilitiesShops = GetComponentsInChildren<AbilitiesShop>(true);

        skinsShop = GetComponentInChildren<SkinsShop>(true);
        skinsShop.Awake();

        foreach (AbilitiesShop abilitiesShop in abilitiesShops)
        {
            abilitiesShop.Start();
        }
    }

    void OnEnable()
    {
        SelectTab(0);
    }

    public void SelectTab(int index)
    {
        // Every tab is switched off and given the inactive sprite before the chosen one is turned
        // on, so one tab shows at a time. An index outside tabs throws.
        foreach (Tab tab in tabs)
        {
            tab.panel.SetActive(false);
            tab.button.sprite = inactiveTabSprite;
        }

        tabs[index].panel.SetActive(true);
        tabs[index].button.sprite = activeTabSprite;
    }


    [Serializable]
    public class Tab
    {
        public GameObject panel;
        public Image button;
    }
}
