/*
 * Runs a chain of tasks for the object holding it and saves the current task index in PlayerPrefs
 * under "Mission_" plus the object's name. In mission mode Start loads that index, generates tasks
 * until the index exists and activates that task; NextTask advances the index and saves it.
 * Progress forwards game events to the current task. Bosses spawn whether or not mission mode is
 * on.
 */
using UnityEngine;
using System.Collections.Generic;

public class Mission : MonoBehaviour {
	public bool generate;
	public List<Task> tasks;
	public int currentTask;
	GamePrefabs gamePrefabs;

	static Mission instance;
	public static Mission Instance {
		get {			
			if(instance==null) instance = GameObject.FindObjectOfType<Mission>();
			
			return instance;
		}
	}

	/// <summary>
	/// Returns false outside mission mode or when there is no current task; otherwise returns the
	/// current task's SetProgress result.
	/// </summary>
	public static bool Progress(TaskType progressType, int count) {
		if (!MissionManager.Instance.missionMode)
			return false;
		
		if (Instance.currentTask < Instance.tasks.Count)
		{
			return Mission.Instance.tasks[Mission.Instance.currentTask].SetProgress (progressType, count);
		}
		return false;
	}

	void Start () {
		if (MissionManager.Instance.missionMode) {
			gamePrefabs = GamePrefabs.Instance;
			if(generate)
			{
				Generate ();
			}
			currentTask = PlayerPrefs.GetInt("Mission_"+name+"_progress");
			if(currentTask>=tasks.Count)
			{
				// When saved progress is past the list and there are at least two tasks, one time
				// in five play goes back to task 1. Otherwise one task is generated per pass, so
				// index 4 with 2 tasks adds 3.
				if(tasks.Count>1 && UnityEngine.Random.value<0.2f)
				{
					currentTask = 1;
					PlayerPrefs.SetInt("Mission_"+name+"_progress", 1);
				}
				else
				{
					while(currentTask>=tasks.Count)
					{	
						Generate ();
					}
				}
			}
			tasks[currentTask].Activate();
		}
		
		SpawnBosses ();
	}

	public void Restart()
	{
		PlayerPrefs.SetInt("Mission_"+name+"_progress", 0);
	}

	void SpawnBosses()
	{
		List<Transform> spawns = new List<Transform> ();
		// Picks up to five distinct points, min(5, number of spawns), rerolling any pick already
		// used, and places a random boss prefab at each.
		for(int i=0; i<5 && i<GamePointsManager.Instance.bossSpawns.Length; i++)
		{
			Transform T = ArrayExtensions.RandomItem(GamePointsManager.Instance.bossSpawns);
			while(spawns.Contains(T))
				T = ArrayExtensions.RandomItem(GamePointsManager.Instance.bossSpawns);
			spawns.Add(T);
			GameObject go = Instantiate(ArrayExtensions.RandomItem(GamePrefabs.Instance.bosses), T.position, Quaternion.identity) as GameObject;
		}
	}

	void Generate () {
		// Task level is the truncated square root of "difficulty", which defaults to 1; a
		// difficulty of 10 gives 3.
		int d = PlayerPrefs.GetInt ("difficulty", 1);
		TaskType lastTask = TaskType.None;
		TaskType T = TaskType.None;
		while(T==TaskType.None || T==lastTask)
			T = ArrayExtensions.RandomItem(MissionManager.Instance.availableTasks);
		tasks.Add (new Task (T, (int)Mathf.Sqrt(d)));
		lastTask = T;
	}

	public void NextTask()
	{
		currentTask ++;
		PlayerPrefs.SetInt("Mission_"+name+"_progress", currentTask);
		if(currentTask>=tasks.Count)
		{	
			Generate ();
		}
		tasks[currentTask].Activate();
	}
}
