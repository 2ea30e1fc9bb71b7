using UnityEngine;
using UnityEngine.SceneManagement;

// The game's start: the Preload scene's object that carries every manager.
// It keeps itself across scenes, starts the managers, signs in and opens the menu.
public class Managers : MonoBehaviour {

	public static PlayerManager playerManager;
	public static WindowManager windowManager;
	public static QuestManager questManager;
	public static SeasonManager seasonManager;
	public static SoundManager soundManager;
	public static SaveManager saveManager;
	public static ItemManager itemManager;
	public static ChildManager childManager;

	// Scratch vectors the scripts fill instead of making new ones.
	public static Vector2 helpVector2;
	public static Vector3 helpVector3;

	void Awake () {
		playerManager = GetComponent<PlayerManager>();
		windowManager = GetComponent<WindowManager>();
		questManager = GetComponent<QuestManager>();
		seasonManager = GetComponent<SeasonManager>();
		soundManager = GetComponent<SoundManager>();
		saveManager = GetComponent<SaveManager>();
		itemManager = GetComponent<ItemManager>();
		childManager = GetComponent<ChildManager>();
		DontDestroyOnLoad(gameObject);
	}

	void Start () {
		// WindowManager first: its sceneLoaded handler sets the level name the others read.
		windowManager.Init();
		soundManager.Init();
		questManager.Init();
		playerManager.Init();
		itemManager.Init();
		childManager.Init();
		seasonManager.Init();
		saveManager.Init();
		playerManager.gpScript.Authenticate();
		SceneManager.LoadScene("Menu");
	}
}
