/*
 * Spawns level props at startup: Awake calls Spawn on each GameItem, which places a random prefab
 * from items at every child of pointsContainer. Spawned objects go under container, which is
 * created under this object when unset. Each takes a random Y rotation or the point's own
 * rotation, and gets tag unless tag is the empty string. The lazily found Instance also holds
 * prefab lists such as bosses, which other scripts read.
 */
using UnityEngine;
using System;

public class GamePrefabs : MonoBehaviour
{
	static GamePrefabs instance;
	public static GamePrefabs Instance {
		get {			
			if(instance==null) instance = GameObject.FindObjectOfType<GamePrefabs>();
			
			return instance;
		}
	}


	[Serializable]
	public class GameItem{	
		public string		name;
		public string		tag;
		public GameObject[]	items;
		public Transform	pointsContainer;
		public Transform	container;
		public Transform[]	points;
		public bool			randomSpawn;
		public int			spawnCount;
		public bool			spawnAll = true;
		public bool			randomYRotation = true;

		public void Spawn () {
			if(container==null)
			{
				container = new GameObject(name).transform;
				container.parent = GamePrefabs.Instance.transform;
			}
			points = pointsContainer.GetComponentsInChildren<Transform>();
			if(spawnAll)
			{
				// Index 0 is pointsContainer itself, because GetComponentsInChildren includes the
				// object's own Transform, so spawning starts at 1.
				for(int i=1; i<points.Length; i++)
					SpawnItem(points[i]);
			}
		}

		void SpawnItem(Transform point)
		{
			Quaternion Q = randomYRotation? QuaternionExtensions.RandomYRotation(): point.rotation;
			GameObject go = Instantiate(ArrayExtensions.RandomItem(items), point.position, Q) as GameObject;
			go.transform.parent = container;
			if(!string.Equals(tag, string.Empty))
				go.tag = tag;

		}
	}

	public GameItem[] items;
	public GameObject[] bots;
	public GameObject[] allys;
	public GameObject[] bosses;
	public GameObject makeChildParticles;
	public GameObject childBot;
	public GameObject childGrowUpParticles;
	public GameObject mapMark;

	void Awake () {
		foreach (var item in items) {
			item.Spawn ();
		}

	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
