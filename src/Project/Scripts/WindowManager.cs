/*
 * Holds references to the UI windows and shared HUD controls on a canvas that is kept across scene
 * loads. Init keeps the canvas and subscribes Load to sceneLoaded. Each load records the scene's
 * build index and name, then LoadWaiting opens the menu after sign-in ends, or the game window for
 * any scene other than Menu and Preload, and rebinds the sound manager's audio source. The
 * language-change listener is added in Awake and removed in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class WindowManager : MonoBehaviour {

	public Canvas canvas;

	public GameObject windowMenuObject;
	public GameObject windowGameObject;
	public GameObject windowAdObject;
	public GameObject windowStoreObject;
	public GameObject windowLoadingObject;
	public GameObject windowQuestObject;
	public GameObject windowSettingsObject;

	public WindowMenu windowMenu;
	public WindowGame windowGame;
	public WindowAd windowAd;
	public WindowStore windowStore;
	public WindowLoading windowLoading;
	public WindowQuestHelp windowQuest;
	public WindowSettings windowSettings;

	public int levelCount = -1;
	public string levelName = string.Empty;
	public bool levelLoaded;

	public Text[] windowsText;

	public GameObject specialButton;
	public GameObject childSpecialButton;
	public Text text;
	public SpecialButtonState specialButtonState = SpecialButtonState.DISABLE;
	public ChildSpecialButtonState childSpecialButtonState = ChildSpecialButtonState.DISABLE;

	public Text message;
	public Button questCancelButton;
	public GameObject enemyHealthBarObj;
	public Text enemyHealthName;
	public Button eatButton;
	public Button pickButton;
	public Text pickButtonText;
	public Button resumeButton;
	public Text playButtonText;
	public Image homeImage;
	public Image blockScreen;
	public enum ChildSpecialButtonState { DISABLE = -1, CHILD_EAT, CHILD_DRINK }
	/// <summary>
	/// Values match an index from 0 to 7, with DISABLE at -1 meaning no action.
	/// </summary>
	public enum SpecialButtonState { DISABLE = -1, ENTER_HOME = 0, EXIT_HOME = 1, SLEEP = 2, FAMILY_CREATE = 3, DRINK = 4, CHILD_CREATE = 5, CHILD_EAT = 6, SNOW_HEAP = 7 }


	private void Awake (){
		Messenger.AddListener(GameEvent.LANGUAGE_CHANGE, windowGame.OnLanguageChange );
	}

	private void OnDestroy (){
		Messenger.RemoveListener(GameEvent.LANGUAGE_CHANGE, windowGame.OnLanguageChange );
	}

	public void Load(Scene scene, LoadSceneMode m) {
		levelCount = scene.buildIndex;
		levelName = scene.name;
		StartCoroutine(LoadWaiting());
	}

	System.Collections.IEnumerator LoadWaiting (){
		// Set before any window opens; LoadSeasonScene sets it false just before starting the next
		// load.
		levelLoaded = true;
		if(Managers.windowManager.levelName == "Menu"){
			// The menu waits, checking once per frame, until gpScript.authEnd is set.
			while(!Managers.playerManager.gpScript.authEnd){
				yield return null;
			}
			windowMenu.Open();
			Managers.soundManager.LoadAudioSource();
		}
		if(Managers.windowManager.levelName != "Menu" && Managers.windowManager.levelName != "Preload"){
			windowGame.Open();
			windowLoading.ResumeEnable();
			Managers.soundManager.LoadAudioSource();
		}
	}

	public void Init () {
		// Calling Init more than once would subscribe Load again, so each scene load would be
		// handled twice.
		DontDestroyOnLoad(canvas);
		SceneManager.sceneLoaded += Load;
	}
}
