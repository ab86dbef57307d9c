/*
 * When showTopPanel is false, Awake removes the object named PanelTop and sets PanelMain's local
 * position and size delta to zero.
 */
using UnityEngine;

namespace LANRIDOR{
	public class MainMenuView : MonoBehaviour
	{
		public bool showTopPanel = false;
		// Use this for initialization
		void Awake () {
			if(!showTopPanel) {
				Destroy(GameObject.Find("PanelTop"));
				
				
				GameObject.Find("PanelMain").GetComponent<RectTransform>().localPosition = new Vector3(0f, 0f, 0f);
				RectTransform rt = GameObject.Find("PanelMain").GetComponent<RectTransform>();
				rt.sizeDelta = new Vector2(0f, 0f);
			}
		}
	}

}
