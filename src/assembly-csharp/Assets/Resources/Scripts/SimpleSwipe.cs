/*
 * Measures per-frame mouse drag while isOn. A press starts tracking, and dx and dy become the
 * pixel change since the last frame times the frame time. A release turns isOn off until
 * SetIsOn(true) is called again.
 */
using UnityEngine;
using UnityEngine.UI;

namespace LANRIDOR {
	public class SimpleSwipe : MonoBehaviour
	{
		public float dx;
		public float dy;
		public bool isUnscaledDeltaTime = false;
		public bool isOn = true;
		float mouseCurrX;
		float mousePrevX;
		float mouseCurrY;
		float mousePrevY;
		bool b;
		float dt;
		
		public void SetIsOn(bool b) {
			isOn = b;
			
			if(!isOn) {
				mouseCurrX = 0f;
				mousePrevX = 0f;
				mouseCurrY = 0f;
				mousePrevY = 0f;
				dy = 0;
				dx = 0;
			}
			
		}
		
		void Update () {
			if(isOn) {
				if(Input.GetMouseButtonDown(0)) {
					// Opens a 1000-second tracking window from the press; once dt runs out,
					// tracking stops.
					dt = 1000;
					b = true;
					dy = 0;
					mouseCurrX = Input.mousePosition.x;
					mousePrevX = mouseCurrX;
					mouseCurrY = Input.mousePosition.y;
					mousePrevY = mouseCurrY;
				}
				if(Input.GetMouseButtonUp(0)) {
					isOn = false;
					dy = 0;
					dx = 0;
				}
				
				if(dt<0) {	// если время бездействия кончилось
					dt = 0;
					b = false;
				}
				else {
					// The unscaled option keeps counting and scaling while Time.timeScale is 0, as
					// on a paused screen.
					if(isUnscaledDeltaTime) {
						dt -= Time.unscaledDeltaTime;
					}
					else {
						dt -= Time.deltaTime;
					}
					if(b) {
						mousePrevX = mouseCurrX;
						mouseCurrX = Input.mousePosition.x;
						dx = mouseCurrX - mousePrevX;
						
						mousePrevY = mouseCurrY;
						mouseCurrY = Input.mousePosition.y;
						dy = mouseCurrY - mousePrevY;

					}
				}
				
				// A 20 px move in a 0.02 s frame gives dx 0.4.
				if(isUnscaledDeltaTime) {
					dx *= Time.unscaledDeltaTime;
					dy *= Time.unscaledDeltaTime;
				}
				else {
					dx *= Time.deltaTime;
					dy *= Time.deltaTime;
				}

			}
			else {
				dx = 0;
				dy = 0;
			}
		}
	}
	
	
}
