/*
 * Tracks which of two seasons is active and how many minutes have built up toward the next one.
 * SeasonTimer adds progress every 30 seconds while the game window is active, scaled by player
 * level and capped at the current season's interval. LoadSeasonScene swaps the seasons once
 * CheckSeason reports the cap reached, saves, and loads that season's scene. State goes in and out
 * through SaveDataClass via SaveManager, and LoadDataFail seeds partial progress from the player
 * level when "data.dat" exists.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;
using System.IO;
using System.Runtime;
using System.Runtime.Serialization.Formatters.Binary;

public class SeasonManager : MonoBehaviour {

	public enum Season { SUMMER, WINTER };

	[Header("Параметры загрузки менеджера")]
	public bool haveData;
	public bool dataLoadComplete;
	public Season curSeason;
	public Season nextSeason = Season.WINTER;
	public float curSeason_Cooldown_Mins = 0;
	/// <summary>
	/// Indexed by (int)Season: summer lasts 30 minutes and winter 20.
	/// </summary>
	public float[] season_Interval_Min = new float[2]{ 30.0f, 20.0f };

	public float curCooldownMultiplier = 1;
	public int multiplierLevelBorder = 20;
	public float maxWinterSpeed = 3;
	public float snowFlakesInterval_secs = 60;

	public string[] seasonScenes;

	[HideInInspector]
	public bool isSeasonChanged;

	private SaveDataClass loadedData;

	[System.Serializable]
	public class SaveDataClass {
		public Season curSeason;
		public Season nextSeason;
		public float curSeason_Cooldown_Mins;
	}

	public void Init () {
		StartCoroutine(SeasonTimer());
	}

	public void Load(Scene scene, LoadSceneMode m) {
	}

	public void LoadData(SaveDataClass data) {
		loadedData = data;
		// Null data keeps the field defaults and leaves haveData false.
		if(data != null){
			curSeason = data.curSeason;
			nextSeason = data.nextSeason;
			curSeason_Cooldown_Mins = data.curSeason_Cooldown_Mins;
			haveData = true;
		}
	}

	public void LoadDataFail(){
		if(File.Exists(Application.persistentDataPath + "data.dat")){
			StartCoroutine(WaitPlayerManagerLoad());
		}
	}

	IEnumerator WaitPlayerManagerLoad(){
		while(!Managers.playerManager.dataLoadComplete){
			yield return null;
		}

		// Levels 11–14 start at 30% of the interval, 15–19 at 40%, and 20 and up at 50%; for
		// example level 16 in summer gives 30 / 100 * 40 = 12 minutes. Level 10 and below leave
		// the progress unchanged.
		if(Managers.playerManager.level > 10 && Managers.playerManager.level < 15){
			curSeason_Cooldown_Mins = season_Interval_Min[(int)curSeason] / 100.0f * 30.0f;
		}

		if(Managers.playerManager.level > 14 && Managers.playerManager.level < 20){
			curSeason_Cooldown_Mins = season_Interval_Min[(int)curSeason] / 100.0f * 40.0f;
		} 

		if(Managers.playerManager.level > 19){
			curSeason_Cooldown_Mins = season_Interval_Min[(int)curSeason] / 100.0f * 50.0f;
		} 
		Managers.windowManager.windowMenu.SeasonProgressUpdate(false);
	}


	public SaveDataClass SaveData() {
		SaveDataClass saveData = new SaveDataClass();
		saveData.curSeason = curSeason;
		saveData.nextSeason = nextSeason;
		saveData.curSeason_Cooldown_Mins = curSeason_Cooldown_Mins;

		return saveData;
	}

	public void LoadSeasonScene(bool tryNextSeason = false) {
		Managers.playerManager.SaveGame();

		// The swap resets progress and drops any active quest, clearing its HUD texts. SaveData
		// runs after this branch, so the new season is stored before the scene loads.
		if(tryNextSeason && CheckSeason()){

			Season tmpSeason = curSeason;
			curSeason_Cooldown_Mins = 0;
			curSeason = nextSeason;
			nextSeason = tmpSeason;
			isSeasonChanged = true;
			if(Managers.questManager.questSpawner.curQuest != null){
				Managers.questManager.questSpawner.QuestCompleted(-1, false);
				Managers.windowManager.windowGame.questReward.text = string.Empty;
				Managers.windowManager.windowGame.questProgress.text = string.Empty;
				Managers.windowManager.windowGame.questName.text = string.Empty;
			}
			// Entering winter sets the advice preference; entering summer reports WINTER_PASSED.
			if(curSeason == Season.WINTER){
				PlayerPrefs.SetInt("curAdvice", 2);
			} else {
				Managers.playerManager.achieveScript.EventAction(AchievementsEvent.WINTER_PASSED, null, null);
			}

		} else {
			isSeasonChanged = false;
		}

		Managers.saveManager.SaveData();
		Managers.windowManager.windowLoading.Open(null);
		Managers.windowManager.levelLoaded = false;
		Managers.windowManager.windowMenu.SeasonProgressUpdate(true);
		SceneManager.LoadSceneAsync(seasonScenes[(int)curSeason]);
	}

	public bool CheckSeason() {
		return curSeason_Cooldown_Mins >= season_Interval_Min[(int)curSeason];
	}

	IEnumerator SeasonTimer() {
		Managers.windowManager.windowMenu.SeasonProgressUpdate();
		while(true){
			if(Managers.windowManager.windowGame.gameObject.activeSelf && curSeason_Cooldown_Mins < season_Interval_Min[(int)curSeason]) {
				if(curSeason == Season.SUMMER){
					// The summer rate rises with level: level 10 with border 20 gives 0.5, and
					// level 0 gives 0, which stalls summer progress.
					curCooldownMultiplier = Mathf.Clamp((float)Managers.playerManager.level / multiplierLevelBorder, 0, 1);
				}

				if(curSeason == Season.WINTER){
					// The winter rate falls from maxWinterSpeed toward 1: level 0 gives 3, level
					// 10 gives Lerp(3, 1, 0.5) = 2, and level 20 or above gives 1.
					curCooldownMultiplier = Mathf.Lerp(maxWinterSpeed, 1, Mathf.Clamp((float)Managers.playerManager.level / multiplierLevelBorder, 0, 1));
				}
					
				// Each 30-second tick adds 0.5 × multiplier minutes, so a multiplier of 1 keeps
				// pace with real time.
				curSeason_Cooldown_Mins = Mathf.Clamp(curSeason_Cooldown_Mins + 0.5f * curCooldownMultiplier, 0, season_Interval_Min[(int)curSeason]);
				Managers.windowManager.windowMenu.SeasonProgressUpdate();
			}

			yield return new WaitForSeconds(30);
		}
	}

}
