/*
 * Init resolves the IQuest component of each helper object into questHelpers and caches the
 * QuestSpawner on the same object, so it must run before either is read.
 */
using UnityEngine;

public class QuestManager : MonoBehaviour {
	[SerializeField]
	public GameObject[] questPrefabs;
	[SerializeField]
	private GameObject[] questHelpersObj;
	public IQuest[] questHelpers;
	[HideInInspector]
	public QuestSpawner questSpawner;

	public void Init(){
		questHelpers = new IQuest[questHelpersObj.Length];
		for(int i = 0; i < questHelpersObj.Length; i++){
			questHelpers[i] = questHelpersObj[i].GetComponent<IQuest>();
		}
		questSpawner = GetComponent<QuestSpawner>();
	}
}
