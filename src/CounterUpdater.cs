/*
 * Writes the score, crystal or XP count into its Text every frame.
 */
using UnityEngine;
using UnityEngine.UI;

namespace LANRIDOR {
	public class CounterUpdater : MonoBehaviour {
		public CounterType counterType;

		MenuManager mm;
		GameManager gm;
		bool isGame;
		Text text;
		void Start () {
			mm = FindObjectOfType<MenuManager>();
			gm = FindObjectOfType<GameManager>();
			// If a GameManager exists at Start, the values come from it; otherwise they come from
			// MenuManager.
			if(gm != null)
				isGame = true;
			text = GetComponent<Text>();
		}


		void Update () {
			if(counterType == CounterType.Scores) {
				text.text = isGame ? gm.scores.ToString() : mm.scores.ToString();
			} else if(counterType == CounterType.Crystals) {
				text.text = isGame ? gm.crystals.ToString() : mm.crystals.ToString();
			} else if(counterType == CounterType.Xp) {
				text.text = isGame ? gm.xp.ToString() : mm.xp.ToString();
			}
		}
	}
}
