/*
 * Drags the level panel horizontally. SetActiveSwipe(true) records where the mouse and the panel
 * start. Update then eases the panel toward that start plus the mouse's x offset, clamped between
 * leftBorderX and half the screen width.
 */
using UnityEngine;

namespace LANRIDOR {
	public class SwipePanelLevel : MonoBehaviour
	{
		public bool isOn = false;
		public float speed = 1f;
		public float leftBorderX;
		
		Transform tr;
		RectTransform rtr;
		Vector3 target;
		Vector3 targetStart;
		Vector3 posStart;
		Vector3 posDelta;
		float px;
		
		void Awake () {
			tr = GetComponent<Transform>();
			rtr = GetComponent<RectTransform>();
		}
		
		public void SetActiveSwipe(bool b) {
			isOn = b;
			
			if(isOn)
			{
				targetStart = Input.mousePosition;
				posStart = tr.position;
				px = tr.position.x;
				
			}
		}
		
		
		// Update is called once per frame
		void Update () {
			if(isOn)
			{
				target = posStart + new Vector3((Input.mousePosition-targetStart).x,0,0);
				// The lerp by deltaTime*speed covers only part of the gap each frame. px carries
				// the value between frames, so it is reset at each clamp to stop it drifting past
				// a border.
				px = Mathf.Lerp(px,target.x,Time.deltaTime*speed);
				tr.position = new Vector3(px,tr.position.y,tr.position.z);
				if(leftBorderX>tr.position.x)
				{
					tr.position = new Vector3(leftBorderX,tr.position.y,tr.position.z);
					px = leftBorderX;
				}
				else if(tr.position.x>Screen.width/2)
				{
					tr.position = new Vector3(Screen.width/2,tr.position.y,tr.position.z);
					px = Screen.width/2;
				}
			}
			
		}
	}

}
