// The host's part: the Game scene's managers, panels and shop, as the editor's scene file would hold them.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LANRIDOR;

public static partial class Scenes
{
    /// <summary>
    /// Pairs one game state with a one-item array holding its panel.
    /// </summary>
    static GameManager.Panel Panel (GameManager.GameState state, GameObject panel)
    {
        GameManager.Panel result = new GameManager.Panel ();
        result.state = state;
        result.gameObjects = new GameObject[] { panel };
        return result;
    }

    /// <summary>
    /// Makes the state panels under ui and the shop under the manager, then wires the manager, shop
    /// and missions; it reads Camera.main, so BuildGame tags the camera before calling it.
    /// </summary>
    static void BuildManagers (GameManager manager, Transform ui, Transform hud, Player player)
    {
        GameObject pause = Make ("PausePanel", ui, typeof (RectTransform));
        GameObject win = Make ("WinPanel", ui, typeof (RectTransform));
        GameObject lose = Make ("LosePanel", ui, typeof (RectTransform));
        GameObject map = Make ("MapPanel", ui, typeof (RectTransform));
        GameObject tutorial = Make ("TutorialPanel", ui, typeof (RectTransform));
        // The tutorial OK button names the manager object and its ExitTutorial method through
        // clickObject and clickFunction.
        ClickBehaviour ok = Make<ClickBehaviour> ("btnTutorialOk", tutorial.transform);
        ok.clickObject = manager.gameObject;
        ok.clickFunction = "ExitTutorial";
        GameObject shop = Make ("ShopPanel", manager.transform, typeof (RectTransform), typeof (ShopController));
        // The shop starts inactive; the Shop state maps to it in panels below.
        shop.SetActive (false);
        // Each of the seven states gets one panel, and the Game state's panel is the HUD itself.
        manager.panels = new GameManager.Panel[] {
            Panel (GameManager.GameState.Game, hud.gameObject), Panel (GameManager.GameState.Pause, pause),
            Panel (GameManager.GameState.Shop, shop), Panel (GameManager.GameState.Win, win),
            Panel (GameManager.GameState.Lose, lose), Panel (GameManager.GameState.Map, map),
            Panel (GameManager.GameState.Tutorial, tutorial) };
        manager.starsEnabled = new GameObject[3];
        manager.starsDisabled = new GameObject[3];
        // Three enabled and three disabled star objects under the win panel, indexed 0 to 2 and
        // named StarOn0, StarOff0 and so on.
        for (int i = 0; i < 3; i++)
        {
            manager.starsEnabled[i] = Make ("StarOn" + i, win.transform, typeof (RectTransform));
            manager.starsDisabled[i] = Make ("StarOff" + i, win.transform, typeof (RectTransform));
        }
        manager.noMoneyPanel = Hidden ("NoMoneyPanel", ui);
        manager.loadingPanel = Hidden ("LoadingPanel", ui);
        manager.infoText = Make<Text> ("InfoText", ui);
        manager.textScores = Make<Text> ("TextScores", hud);
        // Camera.main is the camera tagged MainCamera in BuildGame; without that tag this would be
        // null.
        manager.cameraMain = Camera.main;
        manager.mapMarksContainer = Make ("MapMarks", null).transform;
        // The player's map mark goes under the same container the manager holds.
        player.mapMark = Make ("PlayerMark", manager.mapMarksContainer);
        Make<AudioSource> ("ButtonSound", ui);
        // BuildShop needs the player, already built, to find its GrabAbility.
        BuildShop (shop, hud, player);

        MissionManager missions = Make<MissionManager> ("MissionManager", null);
        // The task types the mission manager is given to choose from.
        missions.availableTasks = new TaskType[] { TaskType.Eat, TaskType.KillPeacefulAnimal, TaskType.KillPredator, TaskType.KillBoss };
        missions.missionName = Make<Text> ("MissionName", hud);
        missions.pauseMissionName = Make<Text> ("PauseMissionName", pause.transform);
        missions.anountKilledText = Make<Text> ("KilledText", hud);
        missions.arrow = Make ("Arrow", hud, typeof (RectTransform));
        Mission mission = Make<Mission> ("Mission", null);
        // The starting mission's six tasks in order, each with a count of 1; the three made
        // through NamedTask also carry a display name.
        mission.tasks = new List<Task> {
            new Task (TaskType.KillPeacefulAnimal, 1), new Task (TaskType.Eat, 1), NamedTask (TaskType.MoveFemaleToHome, "Bring a female home"),
            NamedTask (TaskType.MakeAChild, "Make a child"), NamedTask (TaskType.GrowAChild, "Grow your childs"), new Task (TaskType.KillPredator, 1) };
        missions.currentMission = mission;
    }

    /// <summary>
    /// A task of count 1 that also carries the given name.
    /// </summary>
    static Task NamedTask (TaskType type, string name)
    {
        Task task = new Task (type, 1);
        task.name = name;
        return task;
    }

    /// <summary>
    /// Builds two tabs, abilities and skins, each with a button image under the shop; fills the
    /// abilities tab with three upgrades and one buyable grab, and the skins tab with three skins
    /// shown through one template item in a scroll view.
    /// </summary>
    static void BuildShop (GameObject shop, Transform hud, Player player)
    {
        ShopController controller = shop.GetComponent<ShopController> ();
        controller.activeTabSprite = NewSprite ("TabActive");
        controller.inactiveTabSprite = NewSprite ("TabInactive");
        GameObject abilitiesTab = Make ("AbilitiesTab", shop.transform, typeof (RectTransform), typeof (AbilitiesShop));
        GameObject skinsTab = Make ("SkinsTab", shop.transform, typeof (RectTransform), typeof (SkinsShop));
        controller.tabs = new ShopController.Tab[] { Tab (abilitiesTab, "TabAbilities", shop), Tab (skinsTab, "TabSkins", shop) };

        AbilitiesShop abilities = abilitiesTab.GetComponent<AbilitiesShop> ();
        // Abilities are named by plain strings here, so renaming the Health, Endurance or
        // SprintAbility classes leaves these unchanged.
        abilities.upgradableAbilities = new UpgradableAbility[] {
            Upgrade (abilitiesTab.transform, "Health"), Upgrade (abilitiesTab.transform, "Endurance"), Upgrade (abilitiesTab.transform, "SprintAbility") };
        BuyableAbility grab = new BuyableAbility ();
        // Passing true also finds a GrabAbility on an inactive child.
        grab.ability = player.GetComponentInChildren<GrabAbility> (true);
        grab.container = Make ("BuyGrab", abilitiesTab.transform, typeof (RectTransform));
        grab.price = 100;
        grab.priceText = Make<Text> ("Price", grab.container.transform);
        abilities.buyableAbilities = new BuyableAbility[] { grab };

        SkinsShop skins = skinsTab.GetComponent<SkinsShop> ();
        string[] names = { "Grey wolf", "Red fox", "Tiger" };
        // Each skin gets its name, a description built from it, a sprite of the same name and a
        // maxValue of 3.
        skins.skins = new SkinsShop.Skin[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            skins.skins[i] = new SkinsShop.Skin ();
            skins.skins[i].name = names[i];
            skins.skins[i].description = "Skin of a " + names[i];
            skins.skins[i].sprite = NewSprite (names[i]);
            skins.skins[i].maxValue = 3;
        }
        ScrollRect scroll = Make<ScrollRect> ("SkinsScroll", skinsTab.transform);
        scroll.gameObject.AddComponent<ScrollViewHelper> ();
        scroll.content = Make<RectTransform> ("Content", scroll.transform);
        Transform items = Make ("Items", scroll.content, typeof (RectTransform)).transform;
        // Only one SkinShopItem is made; SkinsShop holds it as templateSkin.
        SkinShopItem item = Make<SkinShopItem> ("SkinItem", items);
        item.shop = skins;
        item.priceText = Make<Text> ("Price", item.transform);
        item.stateText = Make<Text> ("State", item.transform);
        item.skinName = Make<Text> ("Name", item.transform);
        item.descriptionText = Make<Text> ("Description", item.transform);
        item.skinImage = Make<Image> ("Image", item.transform);
        item.selectedOutline = item.gameObject.AddComponent<Outline> ();
        skins.templateSkin = item;
        skins.pushSelectedSkinImages = new Image[] { Make<Image> ("SkinIcon", hud) };
    }

    /// <summary>
    /// The tab button is an Image under the shop itself, not under the tab's panel.
    /// </summary>
    static ShopController.Tab Tab (GameObject panel, string button, GameObject shop)
    {
        ShopController.Tab tab = new ShopController.Tab ();
        tab.panel = panel;
        tab.button = Make<Image> (button, shop.transform);
        return tab;
    }

    /// <summary>
    /// Each upgrade has three level prices, 50, 100 and 150, and a Bar with three background
    /// objects named Level0 to Level2.
    /// </summary>
    static UpgradableAbility Upgrade (Transform tab, string ability)
    {
        UpgradableAbility upgrade = Make<UpgradableAbility> ("Upgrade" + ability, tab);
        upgrade.abilityTypeName = ability;
        upgrade.levelsPrices = new int[] { 50, 100, 150 };
        upgrade.buyButton = Make ("Buy", upgrade.transform, typeof (RectTransform));
        upgrade.priceText = Make<Text> ("Price", upgrade.transform);
        upgrade.bar = Make<Bar> ("Bar", upgrade.transform);
        upgrade.bar.childsBgs = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            upgrade.bar.childsBgs[i] = Make ("Level" + i, upgrade.bar.transform, typeof (RectTransform));
        }
        return upgrade;
    }
}
