/*
 * Runs one play session: pausing and resuming set Time.timeScale and call SetGameState, which
 * shows only the panel objects whose state matches. Awake reads the saved coin total from
 * PlayerPrefs key "scores" and the tutorial flag, then Start picks the Tutorial or Game state and
 * sets up the shop. Buy, AddMoney and Reward change the in-memory scores, save it and push it to
 * UIController. Win adds ScoresOnCurrentLevel to the saved total and rates the level in stars.
 * Scene changes go through Application.LoadLevel, and timeScale is restored to 1 first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace LANRIDOR {
	public class GameManager : MonoBehaviour
	{
		static GameManager instance;

		public static GameManager Instance {
			get {
				if(instance==null) instance = GameObject.FindObjectOfType<GameManager>();
				return instance;
			}
		}

		public GameState state;

		public enum GameState {Game,Pause,Shop,Win,Lose,Map,Tutorial}

		[System.Serializable]
		public class Panel
		{
			public GameState state;
			public GameObject[] gameObjects;
			public Vector2 initialSize;
		}

		public Panel[] panels;



		[Header("Game Parameters")]
		public int ScoresOnCurrentLevel = 0;
		/// <summary>
		/// In-memory coin total, loaded from PlayerPrefs "scores" in Awake; Buy, AddMoney and
		/// Reward write it back after each change.
		/// </summary>
		public int scores = 0;
		public int crystals = 0;
		public int xp = 0;
		[Header("GUI")]
		public GameObject[] starsEnabled;
		public GameObject[] starsDisabled;
		public GameObject noMoneyPanel;
		public GameObject loadingPanel;
		public Text infoText;
		Coroutine infoCoroutine;
		public Text textScores;
		[Header("Main Camera")]
		public Camera cameraMain;
		public AudioListener cameraAudioListener;
		[Header("Sounds")]
		public AudioSource soundEffects;
		public AudioSource music;

		// dynamic
		public Transform mapMarksContainer;
		private bool tutorial;

		
		public void OpenGameURL(string sURL) {Application.OpenURL(sURL);}
		
		/// <summary>
		/// Clears mission progress and, when the player has a MakeChildAbility, restarts that too;
		/// ButtonRestart calls this before reloading.
		/// </summary>
		public void ResetProgress()
		{
			MissionManager.Instance.Restart();
			MakeChildAbility mc = Player.Instance.GetAbility<MakeChildAbility>();
			if(mc!=null)
				mc.Restart();
		}

		public void ButtonRestart()
		{
			ResetProgress();

			// Time.timeScale is static and persists across scene loads, so it is reset before the
			// reload.
			Time.timeScale = 1f;
			Application.LoadLevel("Game");
		}

		public void ButtonNextLevel() {	// переход на следующий уровень
			Debug.Log ("<color=yellow><b>Уровень "+(PlayerPrefs.GetInt("levelCurrent")+1).ToString()+" загружен</b></color>");
			Time.timeScale = 1f;
			// The level only advances while it is below levelMax; with levelCurrent 6 and levelMax
			// 6 the same level reloads.
			if(PlayerPrefs.GetInt("levelCurrent")<PlayerPrefs.GetInt("levelMax"))
				PlayerPrefs.SetInt("levelCurrent",PlayerPrefs.GetInt("levelCurrent")+1);
			Application.LoadLevel("Game");
		}

		public void SoundPlay(string s) {
			GameObject go = GameObject.Find(s);
			go.GetComponent<AudioSource>().Play();

		}

		public void ButtonMainMenu()
		{
			Time.timeScale = 1f;
			Application.LoadLevel("Menu");

		}

		/// <summary>
		/// True freezes time and shows the Pause panels; false resumes and returns to Game.
		/// ButtonShop and ButtonMap follow the same pattern.
		/// </summary>
		public void ButtonPause(bool pauseOn)
		{
			if(pauseOn) {
				Time.timeScale = 0;
				SetGameState(GameState.Pause);
			}
			else {
				Time.timeScale = 1;
				SetGameState(GameState.Game);
			}
		}
		public void ButtonShop(bool shopOn)
		{
			if(shopOn) {
				Time.timeScale = 0;
				SetGameState(GameState.Shop);
			}
			else {
				Time.timeScale = 1;
				SetGameState(GameState.Game);
			}
		}
		public void ButtonMap(bool mapOn)
		{
			if(mapOn) {
				Time.timeScale = 0;
				SetGameState(GameState.Map);
			}
			else {
				Time.timeScale = 1;
				SetGameState(GameState.Game);
			}
		}


		public void Win()
		{
			Time.timeScale = 0;	// выключаем движение
			
			int starsCurrent = 0;

			// The level's points go straight into the saved total; the scores field is not changed
			// here.
			PlayerPrefs.SetInt("scores", PlayerPrefs.GetInt("scores") + ScoresOnCurrentLevel);
			SetGameState(GameState.Win);

			// Stars from the level score: 300 or more gives 3, 200 to 299 gives 2, anything lower
			// gives 1, so 250 gives 2.
			if(ScoresOnCurrentLevel>=300) {
				starsCurrent = 3;
			}
			else if(ScoresOnCurrentLevel>=200) {
				starsCurrent = 2;
			}
			else {
				starsCurrent = 1;
			}
			
			// starsEnabled and starsDisabled need three entries each; the first starsCurrent show
			// as earned and the rest as empty.
			for(int i=0; i<starsCurrent; i++) {	// включаем звезды победителя
				starsEnabled[i].SetActive(true);
				starsDisabled[i].SetActive(false);
			}
			for(int i=starsCurrent; i<3; i++) {	//  выключаем звезды победителя
				starsEnabled[i].SetActive(false);
				starsDisabled[i].SetActive(true);
			}		
			
			// Only a better result is saved under "levelStars" plus the level number, so replaying
			// a 3-star level for 1 star keeps 3.
			if(PlayerPrefs.GetInt("levelStars"+(PlayerPrefs.GetInt("levelCurrent")).ToString()) < starsCurrent) {
				PlayerPrefs.SetInt("levelStars"+(PlayerPrefs.GetInt("levelCurrent")).ToString(),starsCurrent);	// начислить звезды
			}

			AdsControl.Instance.CountWinLose();
		}

		public void Lose()
		{
			Time.timeScale = 0;
			SetGameState(GameManager.GameState.Lose);

			// показ видеорекламы
			GBNHZshow.Instance.ShowNow();
		}
		
		void Awake() {
			// The tutorial is considered only outside scene 0. It is due while "tutorialShown"
			// reads 0, which is also the case when the key was never saved.
			if(Application.loadedLevel!=0)
				tutorial = PlayerPrefs.GetInt("tutorialShown")==0;	// проверка - показан ли туториал

			ScoresOnCurrentLevel = 0;
			scores = PlayerPrefs.GetInt("scores");
			UIController.Instance.SetMoney(scores);
		}

		// Use this for initialization
		void Start()
		{
			// The tutorial starts paused and marks itself shown at once, so later loads go
			// straight to Game; ExitTutorial unpauses.
			if(tutorial) {
				Time.timeScale = 0;
				SetGameState(GameState.Tutorial);
				PlayerPrefs.SetInt("tutorialShown",1);
			}
			else {
				SetGameState(GameState.Game);
			}

			// setup shop
			ShopController sc = GetComponentInChildren<ShopController>(true);
			// Passing true lets GetComponentInChildren find the shop on an inactive child, and
			// Start is called by hand so the shop is set up before that object is ever enabled.
			sc.Start();
		}

		public void ExitTutorial() {
			SetGameState(GameState.Game);
			Time.timeScale = 1;
		}

		/// <summary>
		/// Succeeds when scores is at least price, and an exact match leaves 0. Otherwise scores is
		/// untouched, noMoneyPanel is shown and false is returned.
		/// </summary>
		public bool Buy(int price) {
			if(scores>=price) {
				
				scores -= price;
				
				PlayerPrefs.SetInt("scores",scores);
				UIController.Instance.SetMoney(scores);
				return true;
			}
			else {
				noMoneyPanel.SetActive(true);
				return false;
			}

		}
		
		public void AddMoney(int add) {
			scores += add;
			PlayerPrefs.SetInt("scores",scores);
			UIController.Instance.SetMoney(scores);	// вывод на экран
		}
		
		/// <summary>
		/// Does the same as AddMoney: add, save to PlayerPrefs, then show the new total.
		/// </summary>
		public void Reward(int reward) {
			scores += reward;
			PlayerPrefs.SetInt("scores",scores);
			UIController.Instance.SetMoney(scores);	// вывод на экран
		}

		public void SetGameState(GameState _state) {

			state = _state;
			// Every object of every panel is set active exactly when that panel's state equals the
			// new one, so several panels may share a state; null entries are skipped.
			for(int i=0; i<panels.Length; i++) {
				for(int j=0; j<panels[i].gameObjects.Length; j++) {
					if(panels[i].gameObjects[j]!=null)
						panels[i].gameObjects[j].SetActive(panels[i].state==state);
				}
			}
		}

		public void HideAll(float duration) {
			StartCoroutine(HideAllCoroutine(duration));
		}
		/// <summary>
		/// Waits duration seconds of real time, so it still ends while Time.timeScale is 0.
		/// </summary>
		IEnumerator HideAllCoroutine(float duration) {
			float t = Time.realtimeSinceStartup + duration;
			while (t > Time.realtimeSinceStartup){
				float progress = duration - t + Time.realtimeSinceStartup;

				yield return 0;
			}

		}

		/// <summary>
		/// Returns to Game and unpauses before reviving the player, undoing what Lose set.
		/// </summary>
		public void Resurrect()
		{
			SetGameState(GameState.Game);
			Time.timeScale = 1f;
			Health h = Player.Instance.GetAbility<Health>();
			h.Resurrect();
		}

		public void ShowInfo(string info) {
			// Any running message is stopped first so its fade cannot act on the new text.
			if(infoCoroutine!=null)
			{
				StopCoroutine(infoCoroutine);
			}
			infoCoroutine = StartCoroutine(ShowInfoCoroutine(info));
		}
		IEnumerator ShowInfoCoroutine(string info) {
			infoText.text = info;
			Color col = Color.white;
			infoText.color = col;
			
			// WaitForSeconds runs on scaled time, so with timeScale at 0 the text stays fully
			// visible until play resumes.
			yield return new WaitForSeconds(3f);

			// hide
			float t = Time.realtimeSinceStartup;
			
			// The fade runs on real time, with alpha = start + 1 - now, so it goes from 1 to 0 in
			// one second; 0.4 s in, alpha is 0.6.
			while (t+1 > Time.realtimeSinceStartup && col.a>0){
				col.a = t+1 - Time.realtimeSinceStartup;
				infoText.color = col;
				
				yield return 0;
			}
		}
	}
	
}
