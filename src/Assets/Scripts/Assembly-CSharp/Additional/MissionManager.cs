/*
 * Shows mission progress on screen when mission mode is on. The mode is read once at wake from the
 * MissionsMode preference. In free play the pause label says so, and Restart, Reset and
 * SetProgress do nothing. SetProgress writes the mission name to both labels and restarts a fade
 * that shows it, then hides it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MissionManager : MonoBehaviour
{
	static MissionManager instance;
	/// <summary>
	/// Found by a scene search on first use and cached afterwards.
	/// </summary>
	public static MissionManager Instance
	{
		get
		{
			if(instance == null)
			{
				instance = FindObjectOfType<MissionManager>();
			}
			
			return instance;
		}
	}
    public TaskType[] availableTasks;
    

    public Mission currentMission;
	public Text missionName;
    public Text pauseMissionName;
    public Text anountKilledText;
    public GameObject arrow;

    public bool missionMode = false;
    Coroutine missionInfoFadeCoroutine;

    void Awake()
	{
        missionMode = PlayerPrefs.GetInt("MissionsMode") == 1;

        if (!missionMode)
        {
            pauseMissionName.text = "Free play";
        }
    }

    // Use this for initialization
    void Start()
    {
        AdsControl.Instance.lastFreeModeAds = Time.realtimeSinceStartup;
    }

    // Update is called once per frame
    void Update()
    {
	}
	
	public void Restart()
	{
        if (missionMode)
        {
            Mission.Instance.Restart();
        }
	}

	public void Reset()
	{
        if (missionMode)
        {
            // Progress is cleared from the second task onward, and currentTask goes back to 0
            // before NextTask is called.
            for (int taskIndex = 1; taskIndex < Mission.Instance.tasks.Count; taskIndex++)
            {
                Mission.Instance.tasks[taskIndex].ResetProgress();
            }
            Mission.Instance.currentTask = 0;
            Mission.Instance.NextTask();
        }
	}

	public void SetProgress(string _missionName, string _progress)
	{
        if (!missionMode)
            return;

		missionName.text = _missionName;
        pauseMissionName.text = _missionName;

		// Stopping the previous fade first gives each new message its own full 3 seconds on
		// screen.
		if (missionInfoFadeCoroutine != null)
		{
			StopCoroutine(missionInfoFadeCoroutine);
		}
		missionInfoFadeCoroutine = StartCoroutine(MissionInfoFadeCoroutine());
	}

	IEnumerator MissionInfoFadeCoroutine()
	{
		Color color = Color.white;
		missionName.color = color;
		// The hold uses scaled time, but the 1-second fade counts real time. Alpha drops linearly
		// from 1 to 0, so the name is half transparent 0.5 s into the fade.
		yield return new WaitForSeconds(3f);
		float t = Time.realtimeSinceStartup;
		while (t + 1f > Time.realtimeSinceStartup)
		{
			color.a = t + 1f - Time.realtimeSinceStartup;
			missionName.color = color;

			yield return 0;
		}
		color.a = 0f;
		missionName.color = color;
	}
}
