using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace LANRIDOR {
	public class MenuManager : MonoBehaviour
	{
		// top panel
		public int scores = 0;
		public int crystals = 0;
		public int xp = 0;
		
		[Header("GUI")]
		public GameObject popupMainMenu;
		public GameObject popupLevels;
		public GameObject popupOptions;
		public GameObject textLoading;		// показать при началлоадинга на все уровни разом
		public GameObject textLoadingLevel;	// показать при загрузке одного уровня
		public Text textScores;
		public Text textCrystals;
		public GridLayoutGroup panelLevel;
		public SwipePanelLevel panelLevelSwipe;
		
		public Image[] controlTypeImage;
		
		[Header("Button Audio On/Off")]
		public Image imageSoundButton;
		public Sprite soundEnabled;
		public Sprite soundDisabled;
		public Slider soundSlider;
		public float soundValue = 1f;
		
		[Header("Buttons Select Level")]
		public GameObject panelLevels;
		public GameObject levelButton;
		public LevelButton[] levelButtons;

		#region Variables
		[Header("Main")]
		public Camera cameraMain;
		public AudioListener cameraAudioListener;
		public AudioSource soundEffects;
		public AudioSource music;
		public bool soundOn;

		public int controlType;
		#endregion

		float ftimer;

		[Header("IAP")]
		public GameObject iapMessage;
		public GameObject iapMessageGold;
		
		[Header("Game Parameters")]
		public int LevelMax = 6;		
		
		public void OpenGameURL(string sURL) {Application.OpenURL(sURL);}
		
		public void btnQuit() {
			Application.Quit();
		}
		
		public void btnStart() {	// кнопка "Играть"
			Time.timeScale = 1;
			// A single-level setup skips level selection and starts level 1 directly.
			if(PlayerPrefs.GetInt("levelMax")==1) {		// если один уровень - запускаем сразу
				PlayerPrefs.SetInt("levelCurrent",1);	// устанавливаем текущий уровень на единицу
				textLoading.SetActive(true);
				Application.LoadLevel("Game");
			}
			else {										// иначе показываем экран выбора уровня
				popupMainMenu.SetActive(false);
				popupLevels.SetActive(true);
			}
			
		}
		
		public void btnLevel(int n) {	// кнопка выбора уровня
			Debug.Log("<color=yellow><b>Уровень "+n.ToString()+" загружен</b></color>");
			Time.timeScale = 1;
			
			PlayerPrefs.SetInt("levelCurrent",n);
			textLoadingLevel.SetActive(true);
			Application.LoadLevel("Game");
		}

		public void PlayerPrefsLoad() {
			// The unlock loop below reads levelMax from PlayerPrefs, so a stale value would change
			// which level counts as last.
			PlayerPrefs.SetInt("levelMax",LevelMax);		// установка максимального уровня (должно быть выше другой строки)
			if(!PlayerPrefs.HasKey("sound")) PlayerPrefs.SetInt("sound",1);							// первый запуск
			if(!PlayerPrefs.HasKey("scores")) PlayerPrefs.SetInt("scores",0);						// первый запуск
			if(!PlayerPrefs.HasKey("levelCurrent")) PlayerPrefs.SetInt("levelCurrent",0);			// первый запуск
			// Level 1 is set to 0 before the loop so it starts open instead of locked at -1.
			if(!PlayerPrefs.HasKey("levelStars1")) PlayerPrefs.SetInt("levelStars1",0);			// первый запуск
			// levelStars is -1 when locked, 0 when open but not passed, and 1 to 3 when passed.
			// For example, levelStars2 = 2 turns levelStars3 from -1 into 0.
			for(int i=1; i<=LevelMax; i++) {	// перебираем все уровни, устанавливаем их, если не установлено, в закрытое состояние
				if(!PlayerPrefs.HasKey("levelStars"+i.ToString()))
					PlayerPrefs.SetInt("levelStars"+i.ToString(),-1);
				else if(PlayerPrefs.GetInt("levelStars"+i.ToString())>0 && i!=PlayerPrefs.GetInt("levelMax")) {
					// если уровень НЕ последний и НЕ равен 0 - устанавливаем следующий уровень в открытое, но нулевое состояние (открыт, но не пройден)
					if(PlayerPrefs.GetInt("levelStars"+(i+1).ToString())==-1)
						PlayerPrefs.SetInt("levelStars"+(i+1).ToString(),0);
				}
			}

			
			
			// DYNAMIC LEVEL CREATION
			if(LevelMax!=1) {	// если уровней больше одного
				levelButtons = new LevelButton[LevelMax];
				// The button already in the scene is level 1. Clones cover levels 2 to LevelMax,
				// stored at index levelNumber-1.
				levelButtons[0] = levelButton.GetComponent<LevelButton>();
				for(int i=2; i<=LevelMax; i++) {	// то дублируем кнопки уровней в кол-во LevelMax
					GameObject go = Instantiate(levelButton) as GameObject;
					go.transform.parent = panelLevels.transform;
					go.name = "btnLevel"+i.ToString();
					go.GetComponent<LevelButton>().levelNumber = i;
					go.GetComponent<LevelButton>().textLevelNumber.text = i.ToString();
					// Setting transform.parent keeps world scale, so the local scale is reset to 1
					// under the panel.
					go.transform.localScale = new Vector3(1f,1f,1f);
					levelButtons[i-1] = go.GetComponent<LevelButton>();
				}
			}
			
			// Up to 4 levels the constraint count is 1 and swiping is off; up to 8 it is 2 without
			// swiping; above 8 it is 2 with swiping.
			if(LevelMax<=4) {
				panelLevel.transform.position	+= new Vector3(0,Screen.width/10,0);	// сдвигаем панель с уровнями ниже
				panelLevel.constraintCount = 1;
				panelLevel.childAlignment = TextAnchor.MiddleCenter;
				panelLevelSwipe.enabled = false;
			}
			else if(LevelMax<=8) {
				panelLevel.constraintCount = 2;
				panelLevel.childAlignment = TextAnchor.MiddleCenter;
				panelLevelSwipe.enabled = false;
			}
			else if(LevelMax>8) {
				panelLevel.constraintCount = 2;
				panelLevelSwipe.enabled = true;
				// LevelMax/2 is integer division. For example, height 720 and LevelMax 10 give
				// 957.6 - 5*720/4.5 = 157.6.
				panelLevelSwipe.leftBorderX = Screen.height*1.33f - LevelMax/2*Screen.height/4.5f;
			}
			
			SetControlType(PlayerPrefs.GetInt("controlType"));
		}
		
		public void LoadLevelButtons() {	// установка звездочек на уровнях
			for(int i=0; i<LevelMax; i++) {
				levelButtons[i].SetStars(PlayerPrefs.GetInt("levelStars"+(i+1).ToString()));
			}
		}

		// SOUND
		public void btnSoundOnOff() {	// нажатие на кнопку вкл/выкл звука
			bool b;
			
			// A missing key reads as 0, so the first press switches sound on. Turning it off saves
			// the slider value first, and turning it on restores it.
			if(PlayerPrefs.GetInt("soundOnOff")==0) {
				PlayerPrefs.SetInt("soundOnOff",1);		// меняем состояние звука
				b = true;
				imageSoundButton.sprite = soundEnabled;
				soundSlider.value = PlayerPrefs.GetFloat("sound");
			}
			else {
				PlayerPrefs.SetInt("soundOnOff",0);		// меняем состояние звука
				PlayerPrefs.SetFloat("sound",soundSlider.value);
				b = false;
				imageSoundButton.sprite = soundDisabled;
				soundSlider.value = 0f;
			}
			
			cameraAudioListener.enabled = b;
		}
		
		void Awake() {
			PlayerPrefsLoad();
		}
		
		public void SaveSoundValue() {
			PlayerPrefs.SetFloat("sound",soundSlider.value);
		}

		public void SetControlType(int n) {
			controlType = n;
			
			for(int i=0; i<controlTypeImage.Length; i++) {
				controlTypeImage[i].color = new Color(1,1,1,0.25f);
			}
			// controlType must be a valid index into controlTypeImage. The chosen image is opaque
			// and the others are at 25% alpha.
			controlTypeImage[controlType].color = new Color(1,1,1,1);
			
			PlayerPrefs.SetInt("controlType",controlType);
		}

		public void MissionsMode() {
			// The chosen mode is stored in PlayerPrefs before scene index 1 loads.
			PlayerPrefs.SetInt("MissionsMode", 1);
			SceneManager.LoadScene(1);
		}
		public void FreeMode() {
			PlayerPrefs.SetInt("MissionsMode", 0);
			SceneManager.LoadScene(1);
		}
	}

}
