/*
 * Counts player events in PlayerPrefs and calls GBNHZshow.Instance.ShowNow at set intervals: every
 * third pause, upgrade or win/lose, every tenth map opening outside mission mode, and on a timer
 * in free mode. The singleton survives scene loads, and later copies deactivate themselves in
 * Awake.
 */
using UnityEngine;
using System.Collections;

public class AdsControl : MonoBehaviour
{
    int countPauses, countUpgrades, countWinLose;
    static AdsControl _instance;

    public static AdsControl Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<AdsControl>();
                if (_instance == null)
                {
                    // When the scene has no AdsControl, a new GameObject carrying one is created,
                    // so callers always get an instance.
                    _instance = new GameObject("AdsControl", typeof(AdsControl)).GetComponent<AdsControl>();
                }
            }
            return _instance;
        }
    }

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        else if (_instance != this)
        {
            gameObject.SetActive(false);
        }
    }

    void Start()
    {
        DontDestroyOnLoad(gameObject);
        countWinLose = PlayerPrefs.GetInt("countWinLose", 0);
        // Cached for Update's check on the player's last damage time.
        playerHealth = Player.Instance.GetAbility<Health>();
    }

    float lastAds;
    public float lastFreeModeAds;
    
    public void CountPauses()
    {
        countPauses = PlayerPrefs.GetInt("adsCountPauses") + 1;
        if (countPauses % 3 == 0)
        {
            GBNHZshow.Instance.ShowNow();
        }
        PlayerPrefs.SetInt("adsCountPauses", countPauses);
    }

    public void CountUpgrades()
    {
        countUpgrades = PlayerPrefs.GetInt("adsCountUpgrades") + 1;
        if (countUpgrades % 3 == 0)
        {
            GBNHZshow.Instance.ShowNow();
        }
        PlayerPrefs.SetInt("adsCountUpgrades", countUpgrades);
    }

    public void CountMaps()
    {
        if (!MissionManager.Instance.missionMode)
        {
            var count = PlayerPrefs.GetInt("mapOpensCount") + 1;
            if (count % 10 == 0)
            {
                ShowAds();
            }
            PlayerPrefs.SetInt("mapOpensCount", count);
        }
    }

    public void CountWinLose()
    {
        // The counter runs 0, 1, 2. The call that finds 2 calls ShowNow and resets to 0, so every
        // third call shows.
        if (countWinLose == 2)
        {
            GBNHZshow.Instance.ShowNow();
            countWinLose = 0;
            PlayerPrefs.SetInt("countWinLose", countWinLose);
        }
        else
        {
            countWinLose++;
            PlayerPrefs.SetInt("countWinLose", countWinLose);
        }
    }

    void ShowAds() {
        lastAds = Time.realtimeSinceStartup;
        GBNHZshow.Instance.ShowNow();
    }

    Health playerHealth;

    public void Update() {
        if (MissionManager.Instance != null) {
            if(!MissionManager.Instance.missionMode) { 
                // In free mode, ShowAds fires once 150 seconds of real time have passed since the
                // last such show and the player has taken no damage for 10 seconds. Since
                // lastFreeModeAds starts at 0, the first one can come 150 seconds after startup.
                if(lastFreeModeAds + 150f < Time.realtimeSinceStartup && playerHealth.lastDamage + 10f < Time.realtimeSinceStartup) {
                    lastFreeModeAds = Time.realtimeSinceStartup;
                    ShowAds();
                }
            }
        }
    }

    public void ShowDelayedAds(float delay) {
        StartCoroutine( ShowDelayedAdsCoroutine(delay) );
    }

    IEnumerator ShowDelayedAdsCoroutine(float delay) {
        var t = Time.realtimeSinceStartup + delay;
        // Real time is used so the wait still ends while Time.timeScale is 0, and yield return 0
        // checks again the next frame.
        while(t > Time.realtimeSinceStartup)
            yield return 0;
        ShowAds();
    }
}
