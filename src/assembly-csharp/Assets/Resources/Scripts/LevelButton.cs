/*
 * Drives one button on the level select screen: LoadLevel saves levelNumber as "levelCurrent" and
 * loads the Game scene. SetStars draws the button as locked or opened for a saved star value.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace LANRIDOR {
	public class LevelButton : MonoBehaviour
	{
		public int levelNumber;
		public Text textLevelNumber;
		public Sprite spriteButtonOpened;
		public Sprite spriteButtonLocked;

		public Image locker;
		
		public GameObject needInfo;
		public GameObject buyLevel;
		public GameObject starsBack;
		public GameObject[] starsOpened;
		public GameObject[] starsLocked;
		
		public bool[] needInfoFlags;
		public bool[] buyLevelFlags;
		
		public void LoadLevel() {
			Time.timeScale = 1f;
			PlayerPrefs.SetInt("levelCurrent",levelNumber);
			Debug.Log("<color=yellow><b><i>Уровень "+levelNumber.ToString()+" загружен</i></b></color>");
			Application.LoadLevel("Game");
		}
		
		/// <summary>
		/// n is -1 for a locked level; otherwise it is the number of stars earned, 0 to 3, as the
		/// three-star loops assume.
		/// </summary>
		public void SetStars(int n){	// установка картинок
			if (n == -1) {		// если нет доступа к уровню
				starsBack.SetActive(false);
				needInfo.SetActive(false);
				buyLevel.SetActive(false);

				// The flag arrays are indexed by levelNumber - 1, so level 1 uses entry 0 and each
				// array needs an entry for every level.
				if(needInfoFlags[levelNumber-1])
					needInfo.SetActive(true);
				if(buyLevelFlags[levelNumber-1])
					buyLevel.SetActive(true);
				
				GetComponent<Image>().sprite = 				spriteButtonLocked;
				
				for(int i=0; i<3; i++) {
					starsOpened[i].SetActive(false);
					starsLocked[i].SetActive(false);
				}
				
				// The Button component is disabled so a locked level cannot be loaded.
				GetComponent<Button>().enabled = false;
				
				textLevelNumber.text = string.Empty;		
			}
			else {				// если доступ к уроню открыт
				locker.GetComponent<Image>().enabled = false;
				needInfo.SetActive(false);
				buyLevel.SetActive(false);
				GetComponent<Image>().sprite = 				spriteButtonOpened;

				// With n = 2, locked stars 0 and 1 are hidden, opened stars 0 and 1 are shown, and
				// opened star 2 is hidden.
				for(int i=0; i<=n-1; i++) {
					starsLocked[i].SetActive(false);
				}
				for(int i=0; i<n; i++) {
					starsOpened[i].SetActive(true);
				}
				for(int i=n; i<3; i++) {
					starsOpened[i].SetActive(false);
				}
				
				textLevelNumber.text = levelNumber.ToString();
			}
		}
	}
	
}
