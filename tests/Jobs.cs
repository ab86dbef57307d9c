// One test for each job of the game, driven as the console host drives the example.
using System.Linq;
using LANRIDOR;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Jobs : Play
{
    [Fact]
    public void MenuOpens ()
    {
        Host.Start ();
        PlayerPrefs.SetInt ("levelStars1", 2);
        Engine.LoadScene (0);
        MenuManager menu = Object.FindObjectOfType<MenuManager> ();
        menu.scores = 7;
        Run ("send MenuManager LoadLevelButtons", "step 1");
        LevelButton[] b = menu.levelButtons;
        Assert.Equal ("btnLevel10", b[9].name);
        Assert.Equal (0, PlayerPrefs.GetInt ("levelStars2"));
        Assert.Equal (-1, PlayerPrefs.GetInt ("levelStars3"));
        Assert.True (b[0].starsOpened[1].activeSelf);
        Assert.False (b[0].starsOpened[2].activeSelf);
        Assert.Equal ("LevelOpened", b[1].GetComponent<Image> ().sprite.name);
        Assert.False (b[2].GetComponent<Button> ().enabled);
        Assert.Null (GameObject.Find ("PanelTop"));
        Assert.Equal ("7", Find<Text> ("TextScores").text);
        Assert.Equal ("Reward1", Find<Image> ("Today").sprite.name);
    }

    [Fact]
    public void PlayLoadsALevel ()
    {
        Host.Start ();
        Run ("send MenuManager btnStart");
        Assert.Null (GameObject.Find ("PopupMainMenu"));
        Run ("send btnLevel3 LoadLevel", "step 1");
        Assert.Equal (3, PlayerPrefs.GetInt ("levelCurrent"));
        Run ("send GameManager ButtonMainMenu", "step 1", "send MenuManager btnLevel 2");
        Assert.NotNull (GameObject.Find ("TextLoadingLevel"));
        Run ("step 1");
        Assert.Equal (1, Application.loadedLevel);
        Assert.Equal (2, PlayerPrefs.GetInt ("levelCurrent"));
        Run ("send GameManager ButtonMainMenu", "step 1");
        PlayerPrefs.SetInt ("levelMax", 1);
        Run ("send MenuManager btnStart", "step 1");
        Assert.Equal (1, Application.loadedLevel);
        Assert.Equal (1, PlayerPrefs.GetInt ("levelCurrent"));
    }

    [Fact]
    public void Mode ()
    {
        Host.Start ();
        Run ("send MenuManager FreeMode", "step 2");
        Assert.False (MissionManager.Instance.missionMode);
        Assert.Equal ("Free play", MissionManager.Instance.pauseMissionName.text);
        Run ("send GameManager ButtonMainMenu", "step 1", "send MenuManager MissionsMode", "step 2");
        Assert.True (MissionManager.Instance.missionMode);
        Assert.Equal ("Kill 1 peaceful animals", MissionManager.Instance.pauseMissionName.text);
    }

    [Fact]
    public void MenuOptions ()
    {
        Host.Start ();
        MenuManager m = Object.FindObjectOfType<MenuManager> ();
        Run ("send MenuManager btnSoundOnOff");
        Assert.True (m.cameraAudioListener.enabled);
        m.soundSlider.value = 0.6f;
        Run ("send MenuManager SaveSoundValue", "send MenuManager btnSoundOnOff");
        Assert.False (m.cameraAudioListener.enabled);
        Assert.Equal ("SoundOff", m.imageSoundButton.sprite.name);
        Assert.Equal (0f, m.soundSlider.value);
        Run ("send MenuManager btnSoundOnOff");
        Assert.Equal (0.6f, m.soundSlider.value);
        Assert.Equal ("SoundOn", m.imageSoundButton.sprite.name);
        Run ("send MenuManager SetControlType 1", "send MenuManager btnQuit", "send MenuManager OpenGameURL http://x.org");
        Assert.Equal (1f, m.controlTypeImage[1].color.a);
        Assert.Equal (0.25f, m.controlTypeImage[0].color.a);
        Assert.Equal (1, PlayerPrefs.GetInt ("controlType"));
        Assert.Contains ("Application.Quit", log.ToString ());
        Assert.Contains ("OpenURL: http://x.org", log.ToString ());
    }

    [Fact]
    public void SwipeAndScroll ()
    {
        Host.Start ();
        SimpleSwipe swipe = Object.FindObjectOfType<SimpleSwipe> ();
        Run ("mouse 100 100 down", "step 1", "mouse 160 100", "step 1");
        Assert.Equal (2f, swipe.dx, 3);
        Run ("mouse 160 100 up", "step 1");
        Assert.False (swipe.isOn);
        Run ("send MenuManager btnStart", "send PanelLevel SetActiveSwipe true", "mouse 2000 100", "step 100");
        Transform panel = GameObject.Find ("PanelLevel").transform;
        Assert.Equal (640f, panel.position.x);
        Run ("mouse -3000 100", "step 100");
        Assert.Equal (157.6f, panel.position.x, 2);
        Game (false);
        Run ("send GameManager ButtonShop true", "send ShopPanel SelectTab 1", "step 1", "send SkinsScroll ScrollRight", "step 10");
        ScrollRect scroll = Find<ScrollRect> ("SkinsScroll");
        Assert.True (scroll.horizontalNormalizedPosition > 0.99f);
        Run ("send SkinsScroll ScrollLeft", "step 10");
        Assert.True (scroll.horizontalNormalizedPosition < 0.01f);
    }

    [Fact]
    public void GameOpens ()
    {
        Host.Start ();
        PlayerPrefs.SetInt ("scores", 120);
        Run ("send MenuManager FreeMode", "step 2");
        Assert.Equal (GameManager.GameState.Tutorial, GM.state);
        Assert.Equal (0f, Time.timeScale);
        Assert.Null (GameObject.Find ("HUD"));
        Assert.Equal ("120", UIController.Instance.moneyText.text);
        Assert.Equal (3, GM.GetComponentsInChildren<SkinShopItem> (true).Length);
        Assert.Equal (2, GameObject.Find ("Trees").transform.childCount);
        Assert.Equal (2, Object.FindObjectsOfType<BossAbility> ().Length);
        Run ("send GameManager ExitTutorial", "step 30");
        Assert.True (BotManager.Instance.bots.Count >= 7);
        Assert.All (BotManager.Instance.bots, b => Assert.Equal (b.gameObject.activeSelf, b.transform.position.magnitude < 30f));
        Assert.Contains (BotManager.Instance.bots, b => !b.gameObject.activeSelf);
        Renderer[] marks = GM.mapMarksContainer.GetComponentsInChildren<Renderer> ();
        Assert.Equal (2, marks.Count (r => r.material.color.Equals (Color.red)));
        Assert.Equal (2, marks.Count (r => r.material.color.Equals (Color.yellow)));
        Assert.Equal (0.8f + Mathf.Cos (Time.time * Mathf.PI / 360f) * 0.3f, RenderSettings.ambientIntensity, 3);
        Assert.NotEqual (Vector3.one, GameObject.Find ("HomeSign").transform.localScale);
        Transform cam = Camera.main.transform;
        Put (P, 10f, 0f);
        Run ("step 30");
        Assert.True (cam.position.x > 5f);
        Run ("send GameManager ButtonRestart", "step 2");
        Assert.Equal (GameManager.GameState.Game, GM.state);
    }

    [Fact]
    public void Move ()
    {
        Host.Start ();
        Game (false);
        Run ("axis Vertical 1", "step 30");
        Assert.InRange (P.transform.position.z, 2.8f, 3.05f);
        Assert.True (P.animator.GetFloat ("moveForward") > 0.9f);
        Run ("axis Vertical -1", "step 30");
        Assert.InRange (P.transform.position.z, 1.9f, 2.2f);
        Run ("axis Vertical 0", "axis Horizontal 1", "step 30");
        Assert.InRange (P.transform.eulerAngles.y, 87f, 91f);
        Assert.Equal (1f, P.animator.GetFloat ("rotate"));
    }

    [Fact]
    public void SprintAndEndurance ()
    {
        Host.Start ();
        Game (false);
        MoveAbility move = A<MoveAbility> ();
        Endurance e = A<Endurance> ();
        Button button = Find<Button> ("btnSprint");
        Run ("send Sprint Enable", "axis Vertical 1", "step 30");
        Assert.Equal (1.5f, move.speedMultiplyer);
        Assert.InRange (e.Value, 94.9f, 95.1f);
        Run ("step 600");
        Assert.Equal (0f, e.Value);
        Assert.False (button.interactable);
        Assert.Equal (0.5f, move.speedMultiplyer);
        Run ("axis Vertical 0", "step 30");
        Assert.InRange (e.Value, 9f, 10.1f);
        Assert.Equal (1f, move.speedMultiplyer);
        Assert.True (button.interactable);
    }

    [Fact]
    public void Attack ()
    {
        Host.Start ();
        Game (true);
        Health deer = Find<Animal> ("Deer").GetAbility<Health> ();
        Health wolf = Find<Animal> ("Wolf").GetAbility<Health> ();
        Health health = A<Health> ();
        AttackAbility attack = A<AttackAbility> ();
        Walk (10);
        Run ("step 1", "send Attack Act");
        Assert.Equal (10f, deer.Value);
        Assert.Equal (0.5f, attack.enemyHealthBar.FillAmount);
        Assert.Null (GameObject.Find ("Attack"));
        Run ("step 16", "send SuperAttack Act");
        Assert.Equal (0f, deer.Value);
        Assert.Equal (1, Mission.Instance.currentTask);
        Put (P, 6.5f, 0f);
        Run ("step 1");
        Run ("step 16", "send SuperAttack Act");
        Assert.Equal (15f, wolf.Value);
        Assert.InRange (A<Endurance> ().Value, 50f, 60f);
        Assert.Equal (15f / 40f, attack.enemyHealthBar.FillAmount);
        Assert.Equal (95f, health.Value);
        Run ("step 30");
        Assert.Equal (90f, health.Value);
    }

    [Fact]
    public void HuntAndEat ()
    {
        Host.Start ();
        PlayerPrefs.SetInt ("Ability_GrabAbility_skin0_bought", 1);
        Game (true);
        Satiety satiety = A<Satiety> ();
        GameObject deer = GameObject.Find ("Deer");
        Walk (10);
        Run ("step 1", "send Attack Act", "step 16", "send Attack Act", "step 1");
        Assert.Equal ("food", deer.tag);
        // A corpse left behind is no food.
        Put (P, 0f, -3f);
        Run ("step 2");
        Assert.Null (GameObject.Find ("Eat"));
        Put (P, 0f, 1f);
        Run ("step 1");
        Run ("send Grab Act");
        Assert.Same (P.transform, deer.transform.parent);
        Walk (30);
        Assert.True (deer.transform.position.z > 5f);
        Run ("send Grab Act", "step 1");
        Assert.Null (deer.transform.parent);
        Assert.False (deer.GetComponent<Collider> ().isTrigger);
        satiety.Value = 50f;
        Run ("send Eat Act", "send Eat Act");
        Assert.Equal (1f / deer.GetComponent<Food> ().size, deer.GetComponent<Food> ().progress, 3);
        Assert.Equal (1, Mission.Instance.currentTask);
        Run ("send Eat Act");
        Assert.True (satiety.Value > 51f);
        Assert.Equal (2, Mission.Instance.currentTask);
        Run ("step 31");
        Assert.True (deer == null);
        Assert.Null (GameObject.Find ("Eat"));
    }

    [Fact]
    public void Hunger ()
    {
        Host.Start ();
        Game (false);
        Satiety satiety = A<Satiety> ();
        Health health = A<Health> ();
        Run ("step 60");
        Assert.Equal (99f, satiety.Value, 1);
        satiety.Value = 0.5f;
        Run ("step 25");
        Assert.Equal (100f, health.Value);
        Run ("step 65");
        Assert.Equal (0f, satiety.Value);
        Assert.InRange (health.Value, 97.5f, 99f);
    }

    [Fact]
    public void Health ()
    {
        Host.Start ();
        Game (false);
        Health health = A<Health> ();
        Image fader = UIController.Instance.damageFader;
        Put (P, 6.5f, 0f);
        Run ("step 1");
        Assert.Equal (95f, health.Value);
        Assert.True (fader.color.a > 0.9f);
        Run ("step 10");
        Assert.True (fader.color.a < 0.2f);
        health.Value = 3f;
        int ads = Ads;
        Run ("step 40");
        Assert.Equal (0f, health.Value);
        Assert.Equal (GameManager.GameState.Lose, GM.state);
        Assert.Equal (0f, Time.timeScale);
        Assert.Equal (ads + 1, Ads);
        Assert.True (P.animator.GetBool ("dead"));
        Assert.Equal (RigidbodyConstraints.FreezeAll, P.GetComponent<Rigidbody> ().constraints);
        Run ("send GameManager Resurrect");
        Assert.Equal (100f, health.Value);
        Assert.Equal (GameManager.GameState.Game, GM.state);
        Assert.Equal (1f, Time.timeScale);
        Assert.Equal (RigidbodyConstraints.FreezeRotation, P.GetComponent<Rigidbody> ().constraints);
        Run ("step 46");
        Assert.Equal (95f, health.Value);
    }

    [Fact]
    public void Sleep ()
    {
        Host.Start ();
        Game (false);
        Sleepinness sleepiness = A<Sleepinness> ();
        Health health = A<Health> ();
        sleepiness.Value = 50f;
        health.Value = 50f;
        Put (P, 0f, -4f);
        Run ("step 1", "send Sleep Act", "step 46");
        Assert.Null (GameObject.Find ("Move"));
        Assert.Equal (0f, Time.timeScale);
        Assert.NotNull (GameObject.Find ("ProgressBar"));
        Assert.Equal (1f, UIController.Instance.fader.color.a);
        Run ("step 185");
        Assert.Equal (1f, Time.timeScale);
        Assert.InRange (sleepiness.Value, 99.5f, 100f);
        Assert.Equal (100f, health.Value);
        Assert.NotNull (GameObject.Find ("Move"));
        Run ("step 2800");
        Assert.NotNull (GameObject.Find ("Move"));
        Run ("step 100");
        Assert.Null (GameObject.Find ("Move"));
        Run ("step 230");
        Assert.NotNull (GameObject.Find ("Move"));
        Assert.InRange (sleepiness.Value, 30f, 35.1f);
    }

    [Fact]
    public void Allies ()
    {
        Host.Start ();
        Game (false);
        Animal female = Find<Animal> ("Female");
        Put (P, -2f, 0f);
        Run ("step 1");
        Assert.True (female.GetAbility<AllyAbility> ().isAlly);
        Assert.Equal (1, PlayerPrefs.GetInt ("alliesCount"));
        Put (P, 4f, 0f);
        Run ("step 150");
        Assert.True (female.transform.position.x > -2f);
        Run ("send GameManager ButtonNextLevel", "step 2");
        GetAllysAbility allies = A<GetAllysAbility> ();
        Assert.Equal (1, allies.alliesCount);
        Assert.True (Assert.Single (allies.allies).isAlly);
    }

    // A female joins, the player takes her home and makes children.
    internal static void Birth ()
    {
        Put (P, -2f, 0f);
        Run ("step 1");
        Put (P, 0f, -4f);
        Run ("step 1", "send MakeChild Act", "step 200");
    }

    [Fact]
    public void Family ()
    {
        Host.Start ();
        PlayerPrefs.SetInt ("Mission_Mission_progress", 2);
        Game (true);
        Birth ();
        ChildAbility[] childs = Object.FindObjectsOfType<ChildAbility> ();
        Assert.Equal (2, childs.Length);
        Assert.Equal (200, GM.scores);
        Assert.Equal (4, Mission.Instance.currentTask);
        Assert.True (A<MakeChildAbility> ().childsTimerBar.gameObject.activeSelf);
        EatAbility eat = A<EatAbility> ();
        for (int i = 0; i < 4; i++)
        {
            eat.Ate (1f);
        }
        Assert.DoesNotContain (childs, c => c.grown);
        eat.Ate (1f);
        Assert.All (childs, c => Assert.True (c.grown));
        Assert.Equal (5, Mission.Instance.currentTask);
        Assert.Equal (2, PlayerPrefs.GetInt ("grownChildsCount"));
        Vector3 at = childs[1].animal.transform.position;
        Run ("send GameManager ButtonNextLevel", "step 30");
        childs = Object.FindObjectsOfType<ChildAbility> ();
        Assert.Equal (2, childs.Length);
        Assert.True (at == childs[1].animal.transform.position);
        Assert.All (childs, c => Assert.True (c.grown && c.animal.transform.localScale == Vector3.one));
    }

    [Fact]
    public void Missions ()
    {
        Host.Start ();
        Game (true);
        Text text = MissionManager.Instance.missionName;
        Assert.Equal ("Kill 1 peaceful animals", text.text);
        Run ("step 125");
        Assert.Equal (0f, text.color.a);
        Assert.True (Mission.Progress (TaskType.KillPeacefulAnimal, 1));
        Assert.Equal (1, Mission.Instance.currentTask);
        Assert.Equal (1, PlayerPrefs.GetInt ("Mission_Mission_progress"));
        Assert.Equal (50, GM.scores);
        Assert.Equal ("Eat 1 times", text.text);
        Assert.Equal (1f, text.color.a);
        Assert.True (Mission.Progress (TaskType.Eat, 1));
        Run ("send MissionManager Reset");
        Assert.Equal (1, Mission.Instance.currentTask);
        Run ("send GameManager ButtonRestart", "step 2");
        Assert.Equal (0, Mission.Instance.currentTask);
    }

    [Fact]
    public void AbilityShop ()
    {
        Host.Start ();
        PlayerPrefs.SetInt ("scores", 550);
        Game (false);
        Run ("send GameManager ButtonShop true");
        AbilitiesShop shop = Find<AbilitiesShop> ("AbilitiesTab");
        Health health = A<Health> ();
        Run ("send AbilitiesTab Upgrade 0", "send AbilitiesTab Upgrade 0", "send AbilitiesTab Upgrade 0");
        Assert.Equal (250, GM.scores);
        Assert.Equal (3, health.level);
        Assert.Equal (175f, health.Value);
        Assert.Equal (3, shop.upgradableAbilities[0].bar.Fill);
        Assert.False (shop.upgradableAbilities[0].buyButton.activeSelf);
        int ads = Ads;
        Run ("send AbilitiesTab Upgrade 1", "step 130");
        Assert.Equal (ads, Ads);
        Run ("step 10");
        Assert.Equal (ads + 1, Ads);
        Assert.Equal ("100", shop.upgradableAbilities[1].priceText.text);
        BuyableAbility grab = shop.buyableAbilities[0];
        Assert.True (grab.container.activeSelf);
        Run ("send AbilitiesTab Buy 0");
        Assert.True (grab.bought);
        Assert.False (grab.container.activeSelf);
        Assert.Equal (1, PlayerPrefs.GetInt ("Ability_GrabAbility_skin0_bought"));
        Run ("send ShopPanel SelectTab 1", "send SkinsTab SelectSkin 1", "send ShopPanel SelectTab 0");
        Assert.Equal (0, health.level);
        Assert.Equal (100f, health.maxValue);
        Assert.True (grab.container.activeSelf);
        Run ("send AbilitiesTab Upgrade 0");
        Assert.True (GM.noMoneyPanel.activeSelf);
        Run ("send ShopPanel SelectTab 1", "send SkinsTab SelectSkin 0", "send ShopPanel SelectTab 0");
        Assert.Equal (3, health.level);
        A<GrabAbility> ().AddActivator (P.gameObject);
        Assert.True (A<GrabAbility> ().active);
        Run ("send GameManager ButtonShop false", "send GameManager ButtonRestart", "step 2");
        Assert.Equal (175f, A<Health> ().Value);
    }

    [Fact]
    public void SkinShop ()
    {
        Host.Start ();
        PlayerPrefs.SetInt ("scores", 150);
        Game (false);
        Run ("send GameManager ButtonShop true");
        Assert.Equal ("TabActive", Find<Image> ("TabAbilities").sprite.name);
        Assert.Null (GameObject.Find ("SkinsTab"));
        Run ("send ShopPanel SelectTab 1", "step 1", "send SkinsTab SelectSkin 1");
        SkinsShop shop = Find<SkinsShop> ("SkinsTab");
        SkinShopItem[] items = shop.GetComponentsInChildren<SkinShopItem> ();
        Assert.Equal (1, shop.selectedSkin);
        Assert.Equal (50, GM.scores);
        Assert.Equal ("Red fox", shop.pushSelectedSkinImages[0].sprite.name);
        Assert.Equal ("Selected", items[1].stateText.text);
        Assert.False (items[1].priceText.gameObject.activeSelf);
        Run ("send SkinsTab SelectSkin 2");
        Assert.Equal (1, shop.selectedSkin);
        Assert.True (GM.noMoneyPanel.activeSelf);
        Assert.Equal ("Selected", items[1].stateText.text);
        Run ("send SkinItem Select");
        Assert.Equal (0, shop.selectedSkin);
        Assert.Equal (50, GM.scores);
        Run ("send SkinsTab SelectSkin 1");
        Run ("send GameManager ButtonNextLevel", "step 2");
        CustomizeAbillity custom = A<CustomizeAbillity> ();
        Assert.True (custom.customizable[1].bought);
        Assert.False (custom.customizable[2].bought);
        Assert.Equal (1, custom.selected);
    }

    [Fact]
    public void GameScreens ()
    {
        Host.Start ();
        Run ("send MenuManager btnStart", "send btnLevel1 LoadLevel", "step 2", "send GameManager ExitTutorial");
        foreach (string screen in new[] { "Pause", "Shop", "Map" })
        {
            Run ("send GameManager Button" + screen + " true");
            Assert.Equal (0f, Time.timeScale);
            Assert.NotNull (GameObject.Find (screen + "Panel"));
            Assert.Null (GameObject.Find ("HUD"));
            Run ("send GameManager Button" + screen + " false");
            Assert.Equal (1f, Time.timeScale);
            Assert.Null (GameObject.Find (screen + "Panel"));
        }
        Run ("send GameManager ShowInfo Hello", "send GameManager SoundPlay ButtonSound");
        Assert.Equal ("Hello", GM.infoText.text);
        Assert.True (Find<AudioSource> ("ButtonSound").isPlaying);
        Run ("step 125");
        Assert.True (GM.infoText.color.a < 0.05f);
        GM.ScoresOnCurrentLevel = 250;
        Run ("send GameManager Win");
        Assert.NotNull (GameObject.Find ("WinPanel"));
        Assert.Equal (0f, Time.timeScale);
        Assert.Equal (2, PlayerPrefs.GetInt ("levelStars1"));
        Assert.Equal (250, PlayerPrefs.GetInt ("scores"));
        Assert.True (GM.starsEnabled[1].activeSelf && GM.starsDisabled[2].activeSelf);
        Run ("send GameManager ButtonNextLevel", "step 2");
        Assert.Equal (2, PlayerPrefs.GetInt ("levelCurrent"));
        Assert.Equal (250, GM.scores);
        PlayerPrefs.SetInt ("alliesCount", 3);
        Run ("send GameManager ButtonRestart", "step 2");
        Assert.Equal (0, PlayerPrefs.GetInt ("alliesCount"));
        Assert.Empty (A<GetAllysAbility> ().allies);
        Run ("send GameManager ButtonMainMenu", "step 1");
        Assert.Equal (0, Application.loadedLevel);
    }

    [Fact]
    public void AdsShown ()
    {
        Host.Start ();
        Game (false);
        int ads = Ads;
        Assert.NotNull (GameObject.Find ("AdBanner"));
        for (int i = 0; i < 3; i++)
        {
            Run ("send AdsControl CountPauses", "send AdsControl CountUpgrades");
        }
        Assert.Equal (ads + 2, Ads);
        for (int i = 0; i < 10; i++)
        {
            Run ("send AdsControl CountMaps");
        }
        Assert.Equal (ads + 3, Ads);
        Run ("send GameManager Win", "send GameManager Win");
        Assert.Equal (ads + 3, Ads);
        Run ("send GameManager Win");
        Assert.Equal (ads + 4, Ads);
        Run ("step 4400");
        Assert.Equal (ads + 4, Ads);
        Run ("step 110");
        Assert.Equal (ads + 5, Ads);
    }

    [Fact]
    public void Settings ()
    {
        Host.Start ();
        Game (false);
        Run ("slider SoundVolume 0.3", "slider MusicVolume 0.7", "step 1");
        Assert.Equal (0.3f, PlayerPrefs.GetFloat ("soundVolume"));
        Run ("send GameManager ButtonRestart", "step 1");
        Assert.Equal (0.3f, Find<Slider> ("SoundVolume").value);
        Assert.Equal (0.7f, SettingsManager.Instance.musicVolume);
        Run ("send GameManager ButtonMainMenu", "step 1");
        Game (false);
        Assert.Equal (0.7f, Find<Slider> ("MusicVolume").value);
    }

    [Fact]
    public void SmallParts ()
    {
        Host.Start ();
        PlayerPrefs.SetInt ("Ability_Health_skin0_level", 2);
        Run ("send MenuManager FreeMode", "step 2", "send btnTutorialOk PerformClick");
        Assert.Equal (GameManager.GameState.Game, GM.state);
        Assert.Equal (1f, Time.timeScale);
        Health health = A<Health> ();
        StatBar bar = health.statBar;
        health.Value = 30f;
        Run ("step 30");
        Assert.InRange (bar.bar.rectTransform.sizeDelta.x, 20f, 21f);
        float min = 1f;
        for (int i = 0; i < 8; i++)
        {
            Run ("step 1");
            min = Mathf.Min (min, bar.fader.color.a);
        }
        Assert.True (min < 0.5f);
        Run ("send GameManager ButtonShop true", "step 1");
        Bar levels = Find<AbilitiesShop> ("AbilitiesTab").upgradableAbilities[0].bar;
        Assert.True (levels.childsBgs[1].activeSelf);
        Assert.False (levels.childsBgs[2].activeSelf);
        AnimationsHelper helper = Find<AnimationsHelper> ("Animated");
        Assert.Equal ("idle", helper.currentAction.name);
        // An event with no object goes to the animation's object.
        ClickBehaviour click = helper.animation.gameObject.AddComponent<ClickBehaviour> ();
        click.clickObject = GM.gameObject;
        click.clickFunction = "Win";
        helper.actions[0].events = new[] { new CharacterAction.AnimationEvent () };
        helper.actions[0].events[0].functionName = "PerformClick";
        Run ("send Animated SetTrigger attack", "send Animated SetTrigger idle", "step 1");
        Assert.Equal ("attack", helper.currentAction.name);
        Assert.True (helper.animation.IsPlaying ("attack"));
        Assert.Equal (GameManager.GameState.Win, GM.state);
    }
}
