/*
 * Lets the player breed: inside a Home trigger with an eligible female ally, the Home becomes an
 * activator and Act runs a timed birth sequence that spawns child bots, consumes the female and
 * pays money. Children stay in one list until they grow up; grown ones move to a second list whose
 * positions are saved to PlayerPrefs. Outside scene 0, Start restores both sets from PlayerPrefs.
 * Feeding counts up and grows everyone on the fifth feeding, while AllDie kills the whole brood.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MakeChildAbility : ActiveAbility
{
    /// <summary>
    /// Pairs a grown child with the position that is saved for it.
    /// </summary>
    public class GrownChild
    {
		public ChildAbility child;
		public Vector3 position;

		public GrownChild (ChildAbility _child, Vector3 _position)
		{
			child = _child;
			position = _position;
		}
    }

    public GameObject effectCamera;
    public PlayerTriggerCollider triggerCollider;
    public StatBar childsTimerBar;
    public int childsCount;
    public int childsPerBirth = 1;

    private GetAllysAbility getAllysAbility;
    private MoveAbility moveAbility;
    private Transform home;
    private List<ChildAbility> childs;
    private List<GrownChild> grownChilds;
    private int feedTimes;

    protected override void Start ()
    {
        base.Start ();

        // In scene 0 the lists stay unassigned and the trigger registration is skipped, so methods
        // that use them must not run in that scene.
        if (Application.loadedLevel == 0)
        {
            return;
        }

        childs = new List<ChildAbility> ();
	    grownChilds = new List<GrownChild> ();

        triggerCollider.itemCheckers.Add (this);
        getAllysAbility = GetAbility<GetAllysAbility> ();
        moveAbility = GetAbility<MoveAbility> ();
        childsCount = PlayerPrefs.GetInt ("childsCount");
        
        if (childsCount < 0)
        {
            childsCount = 0;
        }

        for (int i = 0; i < childsCount; i++)
        {
            ChildAbility child = MakeChild (null);
            child.animal.transform.position = child.animal.transform.position.RandomizeXZ (1f);
        }

        foreach (ChildAbility child in childs)
        {
            child.ForceStart ();
        }

        LoadGrownsChilds ();

        // Restored children skip the feeding stage and grow up at once, joining the allies.
        if (childs.Count > 0)
        {
            StartGrowUp ();
        }
    }

    public override void Act ()
    {
        base.Act ();

        // The first activator is taken to be the Home object added by CheckItem;
        // AddActivator(this) below keeps the ability active after that object leaves, until the
        // coroutine clears all activators.
        home = (activators [0] as GameObject).transform;
        AllyAbility female = getAllysAbility.allies.RandomItem ();

        if (female == null || home == null)
        {
            ClearActivators ();
            return;
        }

        female.animal.transform.position = home.position;
        AddActivator (this);
        StartCoroutine (MakeChildCoroutine (female));
    }

    public override bool CheckItem (GameObject item)
    {
        if (item.CompareTag ("Home") && getAllysAbility.allies.Count > 0)
        {
            bool haveFemale = false;

            foreach (AllyAbility ally in getAllysAbility.allies)
            {
                AllyAbility allyAbility = ally.GetAbility<AllyAbility> ();
                ChildAbility childAbility = ally.GetAbility<ChildAbility> ();

                // A candidate needs an active AllyAbility and must not be a child itself; the loop
                // only needs to find one. CheckItem returns false in every case.
                if (allyAbility == null || !allyAbility.gameObject.activeSelf || childAbility != null)
                {
                    continue;
                }

                haveFemale = true;
                break;
            }

            if (haveFemale)
            {
                Mission.Progress (TaskType.MoveFemaleToHome, 1);
                AddActivator (item);
            }
        }
		
        return false;
	}
	
    public void Restart ()
    {
		PlayerPrefs.SetInt ("alliesCount", 0);
        PlayerPrefs.SetInt ("childsCount", 0);
        PlayerPrefs.SetInt ("grownChildsCount", 0);
    }

    public override void UncheckItem (GameObject item)
    {
        base.UncheckItem (item);
        
        if (item.CompareTag ("Home"))
        {
            RemoveActivator (item);
        }
    }
	
    /// <summary>
    /// Freezes the player and the female, shows the effect camera and particles, waits 2 seconds,
    /// fades to black for 4, then spawns the children, removes the female from the allies and the
    /// saved count, pays 100 and releases the player.
    /// </summary>
    IEnumerator MakeChildCoroutine (AllyAbility female)
    {
        animal.transform.LookAt (female.transform.position.XZ (animal.transform.position));
        moveAbility.AddDeactivator (this);
        button.gameObject.SetActive (false);
        female.GetAbility<PathFindAbility> ().target = animal.transform;
        female.AddDeactivator (this);
        effectCamera.SetActive (true);
        Instantiate (GamePrefabs.Instance.makeChildParticles, female.animal.transform.position, Quaternion.identity);
        float time = Time.time + 2f;

        while (time > Time.time)
        {
            yield return 0;
        }

        UIController.Instance.FadeTo (Color.black, 1f);
        yield return new WaitForSeconds (4f);
        UIController.Instance.FadeTo (new Color (0f, 0f, 0f, 0f), 1f);
        // This local count shadows the field, which stays unchanged. Integer Random.Range excludes
        // the upper bound and returns the lower one when both are equal, so with childsPerBirth 1
        // the draw is 1 and the loop makes 2 children.
        int childsCount = Random.Range (1, childsPerBirth);

        for (int i = 0; i < childsCount + 1; i++)
        {
            MakeChild (female);
        }
        
        if (female != null)
        {
            getAllysAbility.allies.Remove (female);
            getAllysAbility.alliesCount--;
            PlayerPrefs.SetInt ("alliesCount", getAllysAbility.alliesCount);
        }

        LANRIDOR.GameManager.Instance.AddMoney (100);
        moveAbility.RemoveDeactivator (this);

        // RemoveActivator shifts the list, so index 0 is taken on each pass until the list is
        // empty, and the last UpdateState switches the ability off.
        while (activators.Count > 0)
        {	    
            RemoveActivator (activators[0]);
        }
		
        effectCamera.SetActive (false);
        childsTimerBar.gameObject.SetActive (true);
        Mission.Progress (TaskType.MakeAChild, 1);
    }
    
    public void LoadGrownsChilds ()
    {
		int grownChildsCount = PlayerPrefs.GetInt ("grownChildsCount");

		for (int i = 0; i < grownChildsCount; i++)
		{
			string childPosition = PlayerPrefs.GetString ("grownChild_" + i);
			Vector3 position = childPosition.Vector3FromString ();
			ChildAbility child = MakeChild (null);
			child.ForceStart ();
			child.animal.transform.position = position;
			GrownChild grownChild = new GrownChild (child, position);
			grownChilds.Add (grownChild);
			child.GrowUp ();
		}
    }

    public void AddGrownChild (ChildAbility grownChild)
    {
		// The new count is the stored count plus one, while every key is rewritten from the
		// in-memory list in list order.
		int grownChildsCount = PlayerPrefs.GetInt ("grownChildsCount");
        GrownChild child = new GrownChild (grownChild, grownChild.animal.transform.position);
		grownChilds.Add (child);
		PlayerPrefs.SetInt ("grownChildsCount", grownChildsCount + 1);

		for (int i = 0; i < grownChilds.Count; i++)
		{
            PlayerPrefs.SetString ("grownChild_" + i, grownChilds[i].position.ToString ());
		}
    }

    public void RemoveGrownChild (ChildAbility grownChild)
    {
		for (int i = 0; i < grownChilds.Count; i++)
		{
			if (grownChilds [i].child == grownChild)
			{
				grownChilds.RemoveAt (i);
				break;
			}
		}

		// The count is set from the list, so after a removal the key at the old last index stays
		// stored but is never read.
		PlayerPrefs.SetInt ("grownChildsCount", grownChilds.Count);

		for (int i = 0; i < grownChilds.Count; i++)
		{
            PlayerPrefs.SetString ("grownChild_" + i, grownChilds[i].position.ToString ());
		}
    }
    
    ChildAbility MakeChild (AllyAbility female)
    {
        GameObject childObject = Instantiate (GamePrefabs.Instance.childBot, animal.transform.position + Vector3.up * 0.1f, Quaternion.identity) as GameObject;
        Animal child = childObject.GetComponent<Animal> ();
        ChildAbility childAbility = child.GetAbility<ChildAbility> ();
        childs.Add (childAbility);
        // Each child gets the current home, which stays null until Act has run once.
        childAbility.home = home;
        
        if (female != null)
        {
            childAbility.parentFemale = female.animal;
        }

        childAbility.parent = this;
        // Each child is passed to AddDeactivator; UpdateState treats any deactivator as forcing
        // the ability off.
        AddDeactivator (childAbility);
        return childAbility;
    }
    
    public void Fed ()
    {
        feedTimes++;

        foreach (ChildAbility child in childs)
        {
            child.childsBirthTime = Time.time;
        }
        
        // Example: feedings 1 to 4 only reset every child's birth time; the fifth resets the
        // counter and grows them all.
        if (feedTimes > 4)
        {
            feedTimes = 0;
            AllGrowUp ();
        }
    }
    
    public void AllGrowUp ()
    {
        foreach (ChildAbility child in childs)
        {
            child.GrowUp ();
	        AddGrownChild (child);
        }

        childs.Clear ();
        Mission.Progress (TaskType.GrowAChild, 1);
        childsTimerBar.gameObject.SetActive (false);
    }
    
    public void StartGrowUp ()
    {
        foreach (ChildAbility child in childs)
        {
            child.GrowUp ();
            AllyAbility ally = child.GetAbility<AllyAbility> ();
            
            if (ally != null)
            {
                ally.ForceStart ();

                // Children already in the grown list are not added as allies again.
                if (!grownChilds.Exists (o => o.child == child))
                {
                    ally.SetAlly (animal);
                    getAllysAbility.allies.Add (ally);
                }
            }
        }

        childs.Clear ();
        childsTimerBar.gameObject.SetActive (false);
    }

    public void AllDie ()
    {
        // Expects at least one child whose parentFemale is set; the mother is removed from the
        // allies and destroyed along with the brood.
        getAllysAbility.allies.Remove (childs[0].parentFemale.GetAbility<AllyAbility> ());
        Destroy (childs[0].parentFemale.gameObject);
        
        foreach (ChildAbility child in childs)
        {
            // Routes each death through Health.ApplyDamage, running its Die path unless the child
            // is already at zero, before the objects are destroyed.
            child.animal.GetAbility<Health> ().ApplyDamage (100000f, true);
            Destroy (child.animal.mapMark);
            Destroy (child.gameObject);
        }

        childs.Clear ();
        LANRIDOR.GameManager.Instance.ShowInfo ("All your childs starved to death.");
        MissionManager.Instance.Reset ();
        childsTimerBar.gameObject.SetActive (false);
    }
}
