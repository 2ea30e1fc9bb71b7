/*
 * Writes item, child and season manager state into one binary file under persistentDataPath and
 * reads it back. Init can delete the file first, then loads and sets dataLoadComplete. Saves on
 * quit or pause happen only after that flag is set, so a load that threw does not get overwritten
 * by these saves. A missing or unreadable file goes to seasonManager.LoadDataFail instead of the
 * managers' LoadData calls.
 */
using UnityEngine;
using System.IO;
using System.Runtime;
using System.Runtime.Serialization.Formatters.Binary;

public class SaveManager : MonoBehaviour {

	public bool dataLoadComplete;
	public bool clearSave;

	public void Init () {
		try {
			if(clearSave){
				ClearSave();
			}
			LoadData();
			dataLoadComplete = true;
		}
		catch(System.Exception e) {
			// After an exception dataLoadComplete stays false, which turns off the quit and pause
			// saves.
			Managers.windowManager.windowMenu.errorText.text += e.Message + " SaveManager.cs line: 20 - 23";
		}
	}

	[System.Serializable]
	public class SaveDataClass {
		public ItemManager.SaveDataClass itemManagerData;
		public ChildManager.SaveDataClass childManagerData;
		public SeasonManager.SaveDataClass seasonManagerData;
	}
		

	public void SaveData() {

		SaveDataClass saveData = new SaveDataClass();
		saveData.itemManagerData = Managers.itemManager.SaveData();
		saveData.childManagerData = Managers.childManager.SaveData();
		saveData.seasonManagerData = Managers.seasonManager.SaveData();

		BinaryFormatter bf = new BinaryFormatter();
		// The directory and file name are joined with no separator; load and clear build the same
		// string, so they find the file. FileMode.Create truncates an existing file.
		using (FileStream file = File.Open(Application.persistentDataPath + "ManagersData.dat", FileMode.Create)) {
			bf.Serialize(file, saveData);
		}
	}

	void LoadData() {
		if (File.Exists(Application.persistentDataPath + "ManagersData.dat")) {
			SaveDataClass loadData = new SaveDataClass();

			try {
				BinaryFormatter bf = new BinaryFormatter();
				using (FileStream file = File.Open(Application.persistentDataPath + "ManagersData.dat", FileMode.Open)) {
					loadData = (SaveDataClass)bf.Deserialize(file);
				}
			} catch(System.Exception e) {
				Debug.Log(e.Message + " SaveManager.cs LoadData()");
				// Unreadable: taken as a missing file, not handed on as empty data.
				Managers.seasonManager.LoadDataFail();
				return;
			}

			// Each manager gets its own section, in the same order SaveData collects them.
			Managers.itemManager.LoadData(loadData.itemManagerData);
			Managers.childManager.LoadData(loadData.childManagerData);
			Managers.seasonManager.LoadData(loadData.seasonManagerData);
		} else {
			Managers.seasonManager.LoadDataFail();
		}
	}

	void ClearSave(){
		if(File.Exists(Application.persistentDataPath + "ManagersData.dat")){
			File.Delete(Application.persistentDataPath + "ManagersData.dat");
		}
	}

	void OnApplicationQuit() {
		if(dataLoadComplete){
			SaveData();
		}
	}

	void OnApplicationPause(bool pauseStatus){

		if(dataLoadComplete){
			SaveData();
		}
	}

}
