// The host's part: the Game scene (1) built in code, as the editor's scene file would hold it.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LANRIDOR;

public static partial class Scenes
{
    /// <summary>
    /// Builds the whole Game scene in a fixed order: UI root and HUD, manager, player, camera, home
    /// and UI fields, then managers, world, settings, ads and the animation helper. BuildManagers
    /// reads Camera.main and parents panels under ui and hud, so both have to exist before it runs.
    /// </summary>
    static void BuildGame ()
    {
        // The UIController added here is fetched back below to wire its text, faders and progress
        // bar.
        Transform ui = Make ("UI", null, typeof (RectTransform), typeof (UIController)).transform;
        Transform hud = Make ("HUD", ui, typeof (RectTransform)).transform;
        // Script execution order: the managers start before the player's abilities.
        GameManager manager = Make<GameManager> ("GameManager", null);
        // The player comes before the camera because SmoothFollow takes its transform as target;
        // the hud is passed so stat bars and ability buttons are parented under it.
        Player player = BuildPlayer (hud);

        // Place takes x then z, as Point below shows, so the camera starts at x 0, z -8 and is
        // then lifted 5 units.
        GameObject camera = Place (Make ("Main Camera", null, typeof (Camera), typeof (AudioListener), typeof (DayAndNight)), 0f, -8f);
        // Camera.main finds the camera by this tag, and BuildManagers stores Camera.main, so the
        // tag has to be set before that call.
        camera.tag = "MainCamera";
        camera.transform.position += Vector3.up * 5f;
        SmoothFollow follow = camera.AddComponent<SmoothFollow> ();
        follow.target = player.transform;
        Set (follow, "positionDamping", 3f);
        Set (follow, "rotationDamping", 3f);

        // Home sits at x 0, z -6 with a 1.5 radius collider; its sign child floats 3 units above
        // it.
        GameObject home = Place (Make ("Home", null, typeof (Collider)), 0f, -6f);
        home.tag = "Home";
        home.GetComponent<Collider> ().radius = 1.5f;
        Make ("HomeSign", home.transform, typeof (Billboard)).transform.localPosition = Vector3.up * 3f;

        UIController controller = ui.GetComponent<UIController> ();
        controller.moneyText = Make<Text> ("Money", hud);
        controller.fader = Make<Image> ("ScreenFader", ui);
        // Both faders start fully transparent, so nothing covers the screen at start;
        // UIController.FadeTo blends fader from its current colour.
        controller.fader.color = Color.clear;
        controller.damageFader = Make<Image> ("DamageFader", ui);
        controller.damageFader.color = Color.clear;
        // UIController.ProgressCoroutine switches this object on for each run and off at its end.
        controller.progressBar = Hidden ("ProgressBar", ui);
        controller.progressIcon = Make<Image> ("ProgressIcon", controller.progressBar.transform);
        controller.progressFill = NewStatBar ("ProgressFill", controller.progressBar.transform);
        Make<Text> ("Scores", hud).gameObject.AddComponent<CounterUpdater> ().counterType = CounterType.Scores;

        // Runs after the camera is tagged and the player built, since it takes Camera.main and
        // needs the player for its map mark and the shop.
        BuildManagers (manager, ui, hud, player);
        BuildWorld ();

        SettingsManager settings = Make<SettingsManager> ("Settings", null);
        settings.soundSlider = Make<Slider> ("SoundVolume", ui);
        settings.musicSlider = Make<Slider> ("MusicVolume", ui);
        settings.music = Make<AudioSource> ("Music", null);
        settings.soundEffects = new AudioSource[] { Make<AudioSource> ("ClickSound", null) };

        AdsActivator ads = Make<AdsActivator> ("AdsActivator", null);
        ads.ads = new GameObject[] { Hidden ("AdBanner", ui) };

        AnimationsHelper helper = Make<AnimationsHelper> ("Animated", null);
        Make<Animation> ("Rig", helper.transform).clip = new AnimationClip { name = "idle" };
        helper.actions = new CharacterAction[] { Action ("attack", true), Action ("idle", false) };
    }

    /// <summary>
    /// Makes an action whose name is also its animation name, with an empty events array rather
    /// than none.
    /// </summary>
    static CharacterAction Action (string name, bool interrupt)
    {
        CharacterAction action = new CharacterAction ();
        action.name = name;
        action.animationName = name;
        action.interrupt = interrupt;
        action.events = new CharacterAction.AnimationEvent[0];
        return action;
    }

    /// <summary>
    /// A stat bar is a StatBar object with two children, a Bar named Bar and an Image named Fader.
    /// </summary>
    static StatBar NewStatBar (string name, Transform parent)
    {
        StatBar bar = Make<StatBar> (name, parent);
        bar.bar = Bar ("Bar", bar.transform, 100f);
        bar.fader = Make<Image> ("Fader", bar.transform);
        return bar;
    }

    /// <summary>
    /// Each ability lives on its own child object of the animal, which is why LinkAbilities
    /// searches the children.
    /// </summary>
    static T NewAbility<T> (Animal animal, string name) where T : Ability
    {
        return Make<T> (name, animal.transform);
    }

    /// <summary>
    /// Also makes a button under the hud named btn plus the ability name, e.g. btnAttack, with a
    /// CoolDown child holding btnCd.
    /// </summary>
    static T NewActive<T> (Animal animal, string name, Transform hud) where T : ActiveAbility
    {
        T ability = NewAbility<T> (animal, name);
        ability.button = Make<Button> ("btn" + name, hud);
        Make<btnCd> ("CoolDown", ability.button.transform);
        return ability;
    }

    /// <summary>
    /// The params values become perLevelStats as given, e.g. 100, 125, 150, 175 for the player's
    /// Health; the bar is named after the stat plus Bar and placed on the hud.
    /// </summary>
    static T NewStat<T> (Animal animal, string name, Transform hud, params int[] perLevel) where T : StatAbility
    {
        T stat = NewAbility<T> (animal, name);
        stat.statBar = NewStatBar (name + "Bar", hud);
        stat.perLevelStats = perLevel;
        return stat;
    }

    /// <summary>
    /// Adds a Trigger child of the given radius with a PlayerTriggerCollider; AttackAbility.Start
    /// adds itself to that collider's itemCheckers, so attack targets come through it.
    /// </summary>
    static PlayerTriggerCollider NewTrigger (Animal animal, float radius)
    {
        Collider collider = Make<Collider> ("Trigger", animal.transform);
        collider.isTrigger = true;
        collider.radius = radius;
        return collider.gameObject.AddComponent<PlayerTriggerCollider> ();
    }

    /// <summary>
    /// The Model child's bounds are 0.5 by 0.8 by 1 times size, so size 1 gives exactly those
    /// numbers; every caller here passes 1.
    /// </summary>
    static T NewAnimal<T> (string name, Transform parent, Animal.Side side, float size) where T : Animal
    {
        GameObject go = Make (name, parent, typeof (T), typeof (Rigidbody), typeof (Collider));
        go.GetComponent<T> ().side = side;
        Make ("Model", go.transform, typeof (Animator), typeof (MeshRenderer)).GetComponent<MeshRenderer> ().bounds = new Bounds (Vector3.zero, new Vector3 (0.5f, 0.8f, 1f) * size);
        return go.GetComponent<T> ();
    }

    // What Animal.OnValidate does in the editor before the scene is saved.
    static void LinkAbilities (Animal animal)
    {
        // Passing true includes inactive children. Abilities added after this call get no animal,
        // and Ability.Awake reads animal to set playerAbility, so this runs last.
        animal.abilities = new List<Ability> (animal.GetComponentsInChildren<Ability> (true));
        foreach (Ability ability in animal.abilities)
        {
            ability.animal = animal;
        }
    }

    /// <summary>
    /// One trigger of radius 2 is shared by the attack, super attack, sleep, predator, allies and
    /// make child abilities.
    /// </summary>
    static Player BuildPlayer (Transform hud)
    {
        Player player = NewAnimal<Player> ("Player", null, Animal.Side.Ally, 1f);
        PlayerTriggerCollider trigger = NewTrigger (player, 2f);
        NewAbility<MoveAbility> (player, "Move").moveSpeed = 3f;
        SprintAbility sprint = NewAbility<SprintAbility> (player, "Sprint");
        sprint.button = Make<Button> ("btnSprint", hud);
        sprint.perLevelSpeedMultipliers = new float[] { 1.5f, 1.75f, 2f, 2.25f };
        NewStat<Endurance> (player, "Endurance", hud, 100, 120, 140, 160);
        NewStat<Health> (player, "Health", hud, 100, 125, 150, 175);
        NewStat<Satiety> (player, "Satiety", hud, 100);
        NewStat<Sleepinness> (player, "Sleepiness", hud, 100).decreaseSpeed = 1f;

        AttackAbility attack = NewActive<AttackAbility> (player, "Attack", hud);
        attack.triggerCollider = trigger;
        attack.coolDown = 0.5f;
        attack.enemyHealthBar = NewStatBar ("EnemyHealth", hud);
        // Stays hidden until AttackAbility.ShowEnemyHealth switches it on after a player strike.
        attack.enemyHealthBar.gameObject.SetActive (false);
        SuperAttackAbility superAttack = NewActive<SuperAttackAbility> (player, "SuperAttack", hud);
        superAttack.triggerCollider = trigger;
        superAttack.disableAbilityItself = false;
        NewActive<EatAbility> (player, "Eat", hud).biteSize = 0.5f;
        NewActive<GrabAbility> (player, "Grab", hud);
        SleepAbility sleep = NewActive<SleepAbility> (player, "Sleep", hud);
        sleep.triggerCollider = trigger;
        sleep.sleepSprite = NewSprite ("Sleep");
        NewAbility<PredatorAbility> (player, "Predator").triggerCollider = trigger;
        NewAbility<GetAllysAbility> (player, "Allies").triggerCollider = trigger;
        MakeChildAbility makeChild = NewActive<MakeChildAbility> (player, "MakeChild", hud);
        makeChild.triggerCollider = trigger;
        makeChild.disableAbilityItself = false;
        makeChild.effectCamera = Hidden ("EffectCamera", player.transform);
        makeChild.childsTimerBar = NewStatBar ("ChildsTimer", hud);
        // While this bar is inactive ChildAbility.Update returns early, so a child's starve timer
        // does not run.
        makeChild.childsTimerBar.gameObject.SetActive (false);
        CustomizeAbillity customize = NewAbility<CustomizeAbillity> (player, "Customize");
        customize.customizable = new Customizable[3];
        for (int i = 0; i < 3; i++)
        {
            customize.customizable[i] = new Customizable ();
            customize.customizable[i].price = i * 100;
        }
        LinkAbilities (player);
        return player;
    }

    /// <summary>
    /// Every bot gets movement, path finding and Health of the given maximum; only bots with attack
    /// above 0 get an AttackAbility with its own 1.5 trigger and a 1.5 cooldown. Each extra type
    /// becomes a child named after the type, and LinkAbilities runs last so those are linked too.
    /// </summary>
    static GameObject NewBot (string name, Transform parent, Animal.Side side, float health, float attack, params Type[] abilities)
    {
        Bot bot = NewAnimal<Bot> (name, parent, side, 1f);
        NewAbility<MoveAbility> (bot, "MoveAbility");
        NewAbility<PathFindAbility> (bot, "PathFindAbility");
        NewAbility<Health> (bot, "Health").maxValue = health;
        if (attack > 0)
        {
            AttackAbility attackAbility = NewAbility<AttackAbility> (bot, "AttackAbility");
            attackAbility.triggerCollider = NewTrigger (bot, 1.5f);
            attackAbility.damage = attack;
            attackAbility.coolDown = 1.5f;
        }
        foreach (Type type in abilities)
        {
            Make (type.Name, bot.transform, type);
        }
        LinkAbilities (bot);
        return bot.gameObject;
    }

    /// <summary>
    /// Templates are built under the Prefabs root; deer, wolf and female also get placed copies,
    /// while the cub and bear exist only as templates.
    /// </summary>
    static void BuildWorld ()
    {
        Transform prefabs = Hidden ("Prefabs", null).transform;
        GamePrefabs gamePrefabs = Make<GamePrefabs> ("GamePrefabs", null);
        GameObject deer = NewBot ("Deer", prefabs, Animal.Side.Neutral, 20f, 0f);
        GameObject wolf = NewBot ("Wolf", prefabs, Animal.Side.Enemie, 40f, 5f);
        GameObject female = NewBot ("Female", prefabs, Animal.Side.Ally, 30f, 0f, typeof (AllyAbility));
        GameObject cub = NewBot ("Cub", prefabs, Animal.Side.Ally, 10f, 0f, typeof (AllyAbility), typeof (ChildAbility));
        // The cub starts at half size; ChildAbility.GrowUp sets its scale back to one.
        cub.transform.localScale = Vector3.one * 0.5f;
        gamePrefabs.bots = new GameObject[] { deer, wolf };
        gamePrefabs.allys = new GameObject[] { female };
        // The bear carries BossAbility, which makes AttackAbility.CountKill record KillBoss even
        // though its side is Enemie.
        gamePrefabs.bosses = new GameObject[] { NewBot ("Bear", prefabs, Animal.Side.Enemie, 120f, 15f, typeof (BossAbility)) };
        gamePrefabs.childBot = cub;
        gamePrefabs.makeChildParticles = Make ("Hearts", prefabs);
        gamePrefabs.childGrowUpParticles = Make ("Stars", prefabs);
        gamePrefabs.mapMark = Make ("MapMark", prefabs);
        Make ("Mark", gamePrefabs.mapMark.transform, typeof (MeshRenderer));

        GamePrefabs.GameItem trees = new GamePrefabs.GameItem ();
        trees.name = "Trees";
        trees.items = new GameObject[] { Make ("Tree", prefabs, typeof (MeshRenderer)) };
        trees.pointsContainer = Make ("TreePoints", null).transform;
        Place (Make ("TreePoint", trees.pointsContainer), 5f, 5f);
        Place (Make ("TreePoint", trees.pointsContainer), -5f, 8f);
        gamePrefabs.items = new GamePrefabs.GameItem[] { trees };

        Place (Instantiate (deer, "Deer"), 0f, 3.2f);
        Place (Instantiate (wolf, "Wolf"), 8f, 0f);
        Place (Instantiate (female, "Female"), -4f, 0f);

        Make<GamePointsManager> ("GamePoints", null).bossSpawns = new Transform[] { Point (20f, 20f), Point (-20f, 24f) };
        BotManager botManager = Make<BotManager> ("BotManager", null);
        botManager.wayPoints = new Transform[] { Point (12f, 12f), Point (-12f, 14f), Point (90f, 90f) };
        botManager.allysPoints = new Transform[] { Point (-14f, -10f) };
        botManager.maxBots = 4;
        botManager.allysCount = 1;
    }

    // A prefab dragged into the scene: a copy that stays asleep until the scene wakes.
    static GameObject Instantiate (GameObject prefab, string name)
    {
        GameObject go = UnityEngine.Object.Instantiate (prefab);
        // Unity names a copy with a (Clone) suffix; renaming it lets Host commands find it as
        // Deer, Wolf or Female.
        go.name = name;
        return go;
    }

    /// <summary>
    /// Makes a bare Point object at x, z and returns its transform, used for waypoints and spawns.
    /// </summary>
    static Transform Point (float x, float z)
    {
        return Place (Make ("Point", null), x, z).transform;
    }
}
