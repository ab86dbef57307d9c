/*
 * Keeps up to maxBots bots on the map and hides those far from the player, spreading the distance
 * checks over several frames.
 */
using UnityEngine;
using System.Collections.Generic;

public class BotManager : MonoBehaviour {
	static BotManager instance;
	public static BotManager Instance {
		get {
			if(instance == null)
				instance = FindObjectOfType<BotManager>();
			return instance;
		}
	}
	public int currentStep;
	public Transform[] wayPoints;

	public int maxBots = 200;

	public float maxBotDistance = 30f;
	public int allysCount = 5;
	public Transform[] allysPoints;

	public List<Bot> bots;

	float sqrMaxBotDistance;

	Transform player;

	Transform botContainer;
	void Start() {
		botContainer = new GameObject("Container").transform;
		botContainer.parent = transform;
		player = Player.Instance.transform;
		sqrMaxBotDistance = maxBotDistance*maxBotDistance;
		Initialize();
	}

	public int botCheckStep = 10;


	void Update () {
		// Checks botCheckStep bots per frame. With 10 per step and 25 bots, frames check 0–9, then
		// 10–19, then 20–24, after which 30 > 25 resets the step.
		var offset = currentStep*botCheckStep;
		for (int i = offset; i < (offset + botCheckStep) && i < bots.Count; i++) {
			CheckBot(bots[i]);
		}
		currentStep++;
		if(currentStep * botCheckStep > bots.Count) {
			currentStep = 0;
		}

		InstantiateBots();
	}

	void Initialize() {

		foreach (var point in wayPoints) {
			// One random bot is placed at each waypoint, and allysCount allies at random ally
			// points.
			var bot = Instantiate(GamePrefabs.Instance.bots.RandomItem(), point.position, point.rotation) as GameObject;
			bot.transform.parent = botContainer;
		}

		for (int i = 0; i < allysCount; i++) {
			var point = allysPoints.RandomItem();
			var bot = Instantiate(GamePrefabs.Instance.allys.RandomItem(), point.position, point.rotation) as GameObject;
			bot.transform.parent = botContainer;

		}
	}

	void InstantiateBots() {
		// The bound is compared against bots.Count on each pass, and a new bot joins that list
		// only from its own Start.
		for (int i = 0; i < (maxBots - bots.Count); i++) {
			var bot = Instantiate(GamePrefabs.Instance.bots.RandomItem(), wayPoints.RandomItem().position, Quaternion.identity) as GameObject;
			bot.transform.parent = botContainer;
		}
	}

	void CheckBot(Bot bot) {
		var sqrDistance = (player.position - bot.transform.position).sqrMagnitude;
		// Distance is compared squared against the precomputed square of maxBotDistance. Bots
		// outside are deactivated but stay in the list.
		if(sqrDistance > sqrMaxBotDistance) {
			bot.gameObject.SetActive(false);
		} else  {
			bot.gameObject.SetActive(true);
		}
	}
}
