/*
 * Represents one mission step. The constructor picks a random target count and a display name from
 * the task type. SetProgress adds matching progress and reports it to MissionManager. On
 * completion it pays 50 money, counts tasks for ads and advances the Mission. Activate normalizes
 * the target and shows the starting progress.
 */
using System;
using UnityEngine;

[Serializable]
public class Task
{
	public string name;
	bool completed;
	public TaskType type;
    public int difficulty;

    public GameObject targetObject;

    public bool Completed
    {
        get { return completed; }
    }

    [SerializeField]
	int progress = 0;

	public int neededProgress = 1;

	public Task(TaskType _type, int _difficulty)
	{
        difficulty = _difficulty;

        type = _type;
        switch(type)
		{
            case TaskType.Eat:
                // Unity's integer Random.Range excludes its upper bound, so difficulty 5 gives a
                // target from 1 to 4.
                neededProgress = UnityEngine.Random.Range(1, difficulty);
                name = "Eat " + neededProgress.ToString() + " times";
                break;
            case TaskType.KillPeacefulAnimal:
                neededProgress = UnityEngine.Random.Range(1, difficulty);
                name = "Kill " + neededProgress.ToString() + " peaceful animals";
                break;
            case TaskType.KillPredator:
                neededProgress = UnityEngine.Random.Range(1, difficulty);
                name = "Kill " + neededProgress.ToString() + " predators";
                break;
            case TaskType.KillBoss:
                name = "Kill boss";
                neededProgress = 1;
                break;
        }
	}


	public void ResetProgress()
	{
		progress = 0;
	}

    public bool SetProgress(TaskType progressType, int count)
    {
        if(type == progressType)
		{
            progress += count;
        }


		// Progress is reported even when the type does not match, so Activate passes None with 0
		// just to display the current state.
		MissionManager.Instance.SetProgress(name, progress + "/" + neededProgress);

		if(progress >= neededProgress)
        {
            LANRIDOR.GameManager.Instance.AddMoney(50);

            int tasksCount = PlayerPrefs.GetInt("tasksCountAds") + 1;
            // Every second completed task, counted across sessions in PlayerPrefs, calls
            // GBNHZshow's ShowNow.
            if (tasksCount % 2 == 0)
            {
                GBNHZshow.Instance.ShowNow();
            }
            PlayerPrefs.SetInt("tasksCountAds", tasksCount);

            Mission.Instance.NextTask();
            return true;
        }
		return false;
	}

    public Task Activate()
	{
		// A target below 1 would complete the task on activation, since progress 0 already meets
		// it.
		if(neededProgress < 1)
		{
			neededProgress = 1;
		}

		SpawnObjects();

		SetProgress(TaskType.None, 0);
		
		return this;
	}

	void SpawnObjects()
	{
	}
}
