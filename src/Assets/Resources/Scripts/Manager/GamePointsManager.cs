/*
 * Holds the scene's boss spawn points behind a lazily found singleton; Mission picks boss
 * positions from bossSpawns.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GamePointsManager : MonoBehaviour {
	static GamePointsManager instance;
	public static GamePointsManager Instance {
		get {			
			if(instance==null) instance = GameObject.FindObjectOfType<GamePointsManager>();
			
			return instance;
		}
	}

	public Transform[] bossSpawns;

}
