// The rules and error paths the jobs rest on.
using System.Collections.Generic;
using LANRIDOR;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The Play base constructor sends console output to a fresh log, so each test runs Run and Game
/// against its own log and reaches the game through the same host as a player would; each test
/// begins with Host.Start.
/// </summary>
public class Rules : Play
{
    [Fact]
    public void LevelsUnlockOnlyAfterStars ()
    {
        Host.Start ();
        // The prefs are seeded before LoadScene so that LoadLevelButtons reads them: level 1 has 3
        // stars, level 2 has 0 and level 10 has 2.
        PlayerPrefs.SetInt ("levelStars1", 3);
        PlayerPrefs.SetInt ("levelStars2", 0);
        PlayerPrefs.SetInt ("levelStars10", 2);
        Engine.LoadScene (0);
        Run ("send MenuManager LoadLevelButtons");
        // After the buttons load, levels 2 and 10 keep their values, level 3 is written as -1 and
        // no key is made past level 10.
        Assert.Equal (0, PlayerPrefs.GetInt ("levelStars2"));
        Assert.Equal (-1, PlayerPrefs.GetInt ("levelStars3"));
        Assert.Equal (2, PlayerPrefs.GetInt ("levelStars10"));
        Assert.False (PlayerPrefs.HasKey ("levelStars11"));
        LevelButton[] b = Object.FindObjectOfType<MenuManager> ().levelButtons;
        // Button 1 is level 2: it is open with no star shown and its number visible; button 2 is
        // level 3: it shows no number and has the locked sprite.
        Assert.False (b[1].starsOpened[0].activeSelf);
        Assert.Equal ("2", b[1].textLevelNumber.text);
        Assert.Equal ("", b[2].textLevelNumber.text);
        Assert.Equal ("LevelLocked", b[2].GetComponent<Image> ().sprite.name);
        Run ("send MenuManager btnStart");
        // The host refuses to press a locked button, and one step later the menu scene, index 0,
        // is still loaded.
        Assert.StartsWith ("btnLevel3 can't be pressed", Host.Run ("send btnLevel3 LoadLevel"));
        Run ("step 1");
        Assert.Equal (0, Application.loadedLevel);
    }

    [Fact]
    public void WinStarsFromScores ()
    {
        Host.Start ();
        Game (false);
        // Worked cases for the three wins: 200 scores gives 2 stars, 300 gives 3 and 199 gives 1.
        int[] scores = { 200, 300, 199 };
        int[] stars = { 2, 3, 1 };
        for (int i = 0; i < 3; i++)
        {
            GM.ScoresOnCurrentLevel = scores[i];
            Run ("send GameManager Win");
            for (int s = 0; s < 3; s++)
            {
                // With n stars, stars 0 to n-1 are lit and the others greyed; for 2 stars, 0 and 1
                // are enabled and 2 is disabled.
                Assert.Equal (s < stars[i], GM.starsEnabled[s].activeSelf);
                Assert.Equal (s >= stars[i], GM.starsDisabled[s].activeSelf);
            }
        }
        // The level keeps 3 stars after the later 1-star win, and the saved scores sum all three
        // wins: 200 + 300 + 199 = 699.
        Assert.Equal (3, PlayerPrefs.GetInt ("levelStars0"));
        Assert.Equal (699, PlayerPrefs.GetInt ("scores"));
    }

    [Fact]
    public void BuyWithTooLittleMoney ()
    {
        Host.Start ();
        PlayerPrefs.SetInt ("scores", 40);
        Game (false);
        // A price above the balance fails, changes neither the field nor the pref, and opens the
        // no-money panel.
        Assert.False (GM.Buy (50));
        Assert.Equal (40, GM.scores);
        Assert.Equal (40, PlayerPrefs.GetInt ("scores"));
        Assert.True (GM.noMoneyPanel.activeSelf);
        // A price equal to the balance goes through, leaving 0 both saved and shown.
        Assert.True (GM.Buy (40));
        Assert.Equal (0, PlayerPrefs.GetInt ("scores"));
        Assert.Equal ("0", UIController.Instance.moneyText.text);
    }

    [Fact]
    public void StatValueClampedAndLow ()
    {
        Host.Start ();
        Game (false);
        Endurance e = A<Endurance> ();
        MoveAbility move = A<MoveAbility> ();
        // The value is held within 0..100: 500 becomes 100 and -5 becomes 0, and the bar fill is 0
        // at 0 and 0.5 at 50.
        e.Value = 500f;
        Assert.Equal (100f, e.Value);
        e.Value = -5f;
        Assert.Equal (0f, e.Value);
        Assert.Equal (0f, e.statBar.FillAmount);
        // At endurance 0 the move speed is halved, it is still halved at 0.1 and back to 1 at 50.
        Assert.Equal (0.5f, move.speedMultiplyer);
        e.Value = 0.1f;
        Assert.Equal (0.5f, move.speedMultiplyer);
        e.Value = 50f;
        Assert.Equal (1f, move.speedMultiplyer);
        Assert.Equal (0.5f, e.statBar.FillAmount);
    }

    [Fact]
    public void DeathStopsAbilitiesResurrectRestarts ()
    {
        Host.Start ();
        Game (false);
        MoveAbility move = A<MoveAbility> ();
        AttackAbility attack = A<AttackAbility> ();
        // Walking 10 frames plus one more step is what makes the attack ability active.
        Walk (10);
        Run ("step 1");
        Assert.True (attack.active);
        // The same owner is added twice, so removing it once leaves one entry; with the player
        // also dead, movement stays off until Resurrect.
        move.AddDeactivator (GM);
        move.AddDeactivator (GM);
        // 500 damage kills the player: the attack object is hidden and satiety stops running.
        A<Health> ().ApplyDamage (500f, true);
        Assert.False (attack.gameObject.activeSelf);
        Assert.False (A<Satiety> ().enabled);
        move.RemoveDeactivator (GM);
        Assert.False (move.enabled);
        Run ("send GameManager Resurrect", "step 1");
        Assert.True (move.enabled);
        Assert.True (attack.gameObject.activeSelf);
        Vector3 start = P.transform.position;
        Walk (5);
        Assert.NotEqual (start.z, P.transform.position.z);
    }

    [Fact]
    public void FoodProgress ()
    {
        Host.Start ();
        Game (false);
        EatAbility eat = A<EatAbility> ();
        Satiety satiety = A<Satiety> ();
        satiety.Value = 50f;
        Animal deer = Find<Animal> ("Deer");
        Food food = Food.Check (deer.gameObject);
        Assert.Same (food, Food.Check (deer.gameObject));
        Assert.Equal (deer.size, food.size);
        // Worked trace: eating 0.5 returns 0.5/size and satiety stays at 50; the next bite returns
        // the remaining 1 - 0.5/size, a third returns 0, and only then does satiety rise by the
        // animal's size.
        Assert.Equal (0.5f / deer.size, food.Eat (eat, 0.5f), 4);
        Assert.Equal (50f, satiety.Value);
        Assert.Equal (1f - 0.5f / deer.size, food.Eat (eat, 100f), 4);
        Assert.Equal (0f, food.Eat (eat, 1f));
        Assert.Equal (50f + deer.size, satiety.Value, 3);
        // Thirty-one steps after it is eaten the deer is destroyed; Unity's == reports the dead
        // object as null.
        Run ("step 31");
        Assert.True (deer == null);
        Assert.Null (Food.Check (null));
        Assert.True (Food.Check (Object.FindObjectOfType<BossAbility> ().animal.gameObject).isSpecial);
    }

    [Fact]
    public void TaskProgressAndCompletion ()
    {
        // Seed 2: the generated task is not another "Kill 1 predators".
        Host.Start (2);
        Game (true);
        Mission mission = Mission.Instance;
        // The first task is set to need 2 so that one kill does not finish it; the predator kills
        // in between add nothing to it.
        mission.tasks[0].neededProgress = 2;
        int ads = Ads;
        Assert.False (Mission.Progress (TaskType.KillPeacefulAnimal, 1));
        Assert.False (Mission.Progress (TaskType.KillPredator, 3));
        Assert.True (Mission.Progress (TaskType.KillPeacefulAnimal, 1));
        Assert.Equal (1, mission.currentTask);
        // The first completion gives 50 scores and shows no ad, and the second completion shows
        // exactly one ad.
        Assert.Equal (50, GM.scores);
        Assert.Equal (ads, Ads);
        Assert.True (Mission.Progress (TaskType.Eat, 1));
        Assert.Equal (ads + 1, Ads);
        // Finishing the last of six tasks adds a seventh with a real type and puts its name on the
        // mission label.
        mission.currentTask = 5;
        Assert.True (Mission.Progress (TaskType.KillPredator, 1));
        Assert.Equal (7, mission.tasks.Count);
        Assert.NotEqual (TaskType.None, mission.tasks[6].type);
        Assert.Equal (mission.tasks[6].name, MissionManager.Instance.missionName.text);
        // Outside mission mode, Progress returns false even for the current task's type.
        MissionManager.Instance.missionMode = false;
        Assert.False (Mission.Progress (mission.tasks[6].type, 9));
    }

    [Fact]
    public void MissionProgressPastTheList ()
    {
        Host.Start ();
        // A saved progress of 9 is past a short list: the current task is kept in range and is
        // either 1 or the list has 10 tasks.
        PlayerPrefs.SetInt ("Mission_Mission_progress", 9);
        Game (true);
        Mission mission = Mission.Instance;
        Assert.InRange (mission.currentTask, 0, mission.tasks.Count - 1);
        Assert.True (mission.currentTask == 1 || mission.tasks.Count == 10);
        Assert.Equal (mission.tasks[mission.currentTask].name, MissionManager.Instance.missionName.text);
        // A list of one task has no second task to go back to (seed 2 would draw it).
        Host.Start (2);
        PlayerPrefs.SetInt ("Mission_Mission_progress", 9);
        Run ("send MenuManager MissionsMode", "step 1");
        // The list is cut to one task before the next step; that step grows it to ten and keeps
        // the current task at the saved 9.
        Mission.Instance.tasks.RemoveRange (1, 5);
        Run ("step 1");
        Assert.Equal (10, Mission.Instance.tasks.Count);
        Assert.Equal (9, Mission.Instance.currentTask);
    }

    [Fact]
    public void RandomItemOfEmptyList ()
    {
        Host.Start ();
        // RandomItem returns null on an empty list and the single item on a one-item list.
        Assert.Null (new List<AllyAbility> ().RandomItem ());
        Assert.Equal (7, new List<int> { 7 }.RandomItem ());
        Transform parent = new GameObject ("Parent").transform;
        Assert.Empty (parent.Childs ());
        new GameObject ("Child").transform.SetParent (parent);
        Assert.Equal ("Child", Assert.Single (parent.Childs ()).name);
        Game (false);
        Animal female = Find<Animal> ("Female");
        // The player is moved past the female and then away before she is killed, so the ally list
        // ends empty and MakeChild makes no child within 200 steps.
        Put (P, -2f, 0f);
        Run ("step 1");
        Put (P, 0f, -4f);
        Run ("step 1");
        female.GetAbility<Health> ().ApplyDamage (999f, true);
        Assert.Empty (A<GetAllysAbility> ().allies);
        Run ("send MakeChild Act", "step 200");
        Assert.Empty (Object.FindObjectsOfType<ChildAbility> ());
        Assert.False (A<MakeChildAbility> ().active);
    }

    [Fact]
    public void Vector3FromItsString ()
    {
        Host.Start ();
        Vector3 v = new Vector3 (1.25f, -2.5f, 300f);
        // Parsing a vector's own string form must give back a vector equal to it.
        Assert.True (v == v.ToString ().Vector3FromString ());
    }

    [Fact]
    public void AbilitiesShopAtLastLevel ()
    {
        Host.Start ();
        PlayerPrefs.SetInt ("scores", 500);
        // With level 3 saved for Health, pressing Upgrade spends none of the 500 scores, sets max
        // health to 175, hides the buy button and price, and shows no no-money panel.
        PlayerPrefs.SetInt ("Ability_Health_skin0_level", 3);
        Game (false);
        Run ("send GameManager ButtonShop true", "send AbilitiesTab Upgrade 0");
        UpgradableAbility health = Find<AbilitiesShop> ("AbilitiesTab").upgradableAbilities[0];
        Assert.Equal (500, GM.scores);
        Assert.Equal (3, health.ability.level);
        Assert.Equal (175f, A<Health> ().maxValue);
        Assert.False (health.buyButton.activeSelf);
        Assert.False (health.priceText.gameObject.activeSelf);
        Assert.False (GM.noMoneyPanel.activeSelf);
    }

    [Fact]
    public void ChildsStarveUnfed ()
    {
        Host.Start ();
        Game (true);
        // After Jobs.Birth and no feeding, the childs' timer is about half full after 900 steps,
        // and after 1800 steps the childs and the female are gone, the timer is hidden and the
        // mission has moved to task 1.
        Jobs.Birth ();
        StatBar timer = A<MakeChildAbility> ().childsTimerBar;
        Run ("step 900");
        Assert.InRange (timer.FillAmount, 0.4f, 0.6f);
        Run ("step 900");
        Assert.Empty (Object.FindObjectsOfType<ChildAbility> ());
        Assert.Null (GameObject.Find ("Female"));
        Assert.False (timer.gameObject.activeSelf);
        Assert.Equal ("All your childs starved to death.", GM.infoText.text);
        Assert.Equal (1, Mission.Instance.currentTask);
        // The female died in reach: the super attack still strikes the others.
        Health wolf = Find<Animal> ("Wolf").GetAbility<Health> ();
        P.transform.position = wolf.transform.position - new Vector3 (1.5f, 0f, 0f);
        Run ("step 2", "send SuperAttack Act");
        Assert.Equal (15f, wolf.Value);
    }

    [Fact]
    public void KillsCountByKind ()
    {
        Host.Start ();
        Game (true);
        // Starting at task 5, four hits from (6.5, 0) move on to task 6; a KillBoss task then
        // needs twelve hits from (18.5, 18.5).
        Mission.Instance.currentTask = 5;
        Put (P, 6.5f, 0f);
        Hit (4);
        Assert.Equal (6, Mission.Instance.currentTask);
        Mission.Instance.tasks[6] = new Task (TaskType.KillBoss, 1);
        Put (P, 18.5f, 18.5f);
        Hit (12);
        Assert.Equal (7, Mission.Instance.currentTask);
    }

    /// <summary>
    /// Each hit runs 16 frames before it sends the attack.
    /// </summary>
    static void Hit (int times)
    {
        for (int i = 0; i < times; i++)
        {
            Run ("step 16", "send Attack Act");
        }
    }
}
