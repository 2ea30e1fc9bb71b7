using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

// Keeps the ice acorn and digging counters, and per scene the states of its items and ice acorns
// (found under the scene objects "Items" and "IceCorns", kept by the order they are found in).
public class ItemManager : MonoBehaviour {

	public int curIceCorns = 0;
	public int maxIceCorns = 20;
	public int curDigged = 0;
	[HideInInspector]
	public bool dataLoadComplete;

	// The loaded scene's items and ice acorns, with the snow heaps over the buried ones.
	private string sceneName;
	private ItemScript[] items;
	private SnowHeapScript[] itemHeaps;
	private IceCornScript[] iceCorns;
	private SnowHeapScript[] iceCornHeaps;

	private List<SceneData> scenesData = new List<SceneData>();

	[System.Serializable]
	public class SceneData {
		public string sceneName;
		public bool[] itemExisted;
		public bool[] itemBurried;
		public bool[] iceCornPicked;
		public bool[] iceCornBurried;
	}

	[System.Serializable]
	public class SaveDataClass {
		public int curIceCorns;
		public int curDigged;
		public SceneData[] scenes;
	}

	public void Init () {
		SceneManager.sceneLoaded += Load;
	}

	public void Load(Scene scene, LoadSceneMode m) {
		sceneName = scene.name;
		items = FindUnder<ItemScript>("Items");
		iceCorns = FindUnder<IceCornScript>("IceCorns");

		SceneData data = GetSceneData(sceneName, false);
		if(items != null){
			itemHeaps = new SnowHeapScript[items.Length];
			for(int i = 0; i < items.Length; i++){
				if(data != null && data.itemExisted != null && data.itemExisted.Length == items.Length){
					items[i].isExisted = data.itemExisted[i];
					items[i].isBurried = data.itemBurried[i];
				}
				itemHeaps[i] = FindHeap(items[i].transform, items[i].isBurried);
			}
		}
		if(iceCorns != null){
			iceCornHeaps = new SnowHeapScript[iceCorns.Length];
			for(int i = 0; i < iceCorns.Length; i++){
				if(data != null && data.iceCornPicked != null && data.iceCornPicked.Length == iceCorns.Length){
					iceCorns[i].isPicked = data.iceCornPicked[i];
					iceCorns[i].isBurried = data.iceCornBurried[i];
				}
				iceCornHeaps[i] = FindHeap(iceCorns[i].transform, iceCorns[i].isBurried);
			}
		}
		dataLoadComplete = true;
	}

	public SaveDataClass SaveData() {
		RecordScene();

		SaveDataClass saveData = new SaveDataClass();
		saveData.curIceCorns = curIceCorns;
		saveData.curDigged = curDigged;
		saveData.scenes = scenesData.ToArray();
		return saveData;
	}

	public void LoadData(SaveDataClass data) {
		if(data != null){
			curIceCorns = data.curIceCorns;
			curDigged = data.curDigged;
			if(data.scenes != null){
				scenesData = new List<SceneData>(data.scenes);
			}
		}
	}

	// Writes the loaded scene's states into its entry. A buried one whose heap is gone was dug out.
	void RecordScene() {
		if(items == null && iceCorns == null){
			return;
		}
		SceneData data = GetSceneData(sceneName, true);
		if(items != null){
			data.itemExisted = new bool[items.Length];
			data.itemBurried = new bool[items.Length];
			for(int i = 0; i < items.Length; i++){
				data.itemExisted[i] = items[i].isExisted;
				data.itemBurried[i] = items[i].isBurried && itemHeaps[i] != null;
			}
		}
		if(iceCorns != null){
			data.iceCornPicked = new bool[iceCorns.Length];
			data.iceCornBurried = new bool[iceCorns.Length];
			for(int i = 0; i < iceCorns.Length; i++){
				data.iceCornPicked[i] = iceCorns[i].isPicked;
				data.iceCornBurried[i] = iceCorns[i].isBurried && iceCornHeaps[i] != null;
			}
		}
	}

	SceneData GetSceneData(string name, bool create) {
		for(int i = 0; i < scenesData.Count; i++){
			if(scenesData[i].sceneName == name){
				return scenesData[i];
			}
		}
		if(!create){
			return null;
		}
		SceneData data = new SceneData();
		data.sceneName = name;
		scenesData.Add(data);
		return data;
	}

	T[] FindUnder<T>(string parentName) {
		GameObject parent = GameObject.Find(parentName);
		if(parent == null){
			return null;
		}
		return parent.GetComponentsInChildren<T>(true);
	}

	// The heap over a buried one is its sibling, as ItemScript and IceCornScript look it up.
	SnowHeapScript FindHeap(Transform buried, bool isBurried) {
		if(!isBurried || buried.parent == null){
			return null;
		}
		return buried.parent.GetComponentInChildren<SnowHeapScript>();
	}
}
