using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using Telranex;

// The child: its stage (0 none, 1 newborn in the nest, 2 follows the player, 3 grown and gone),
// stage progress and scale, its state, and the child object of the loaded scene ("Child").
public class ChildManager : MonoBehaviour {

	[HideInInspector]
	public ChildScript child;
	[HideInInspector]
	public ChildNeedsScript needsScript;
	[HideInInspector]
	public GameObject slotToPick;
	public ChildScript.ChildState state = ChildScript.ChildState.DISABLED;

	[Header("Stage and its progress")]
	public int childStage = 0;
	public float curStageProgressValue = 0;
	// Progress that ends a stage, by stage (stage 0 ends with the birth: 1).
	public float[] neededStageProgressValue = new float[3]{ 1, 100, 150 };
	// Progress a satisfied need gives, by ChildNeedsScript.ChildNeed.
	public float[] progressForNeeds = new float[8]{ 10, 10, 10, 20, 20, 30, 10, 10 };
	// Applied when the need was the one the child asked for.
	public float childNeedMultiplier = 2;

	[Header("Scale")]
	public float curScale = 0.4f;
	// Scale at the start of each stage; the child grows toward the next one.
	public float[] startStageScale = new float[4]{ 0.4f, 0.4f, 0.6f, 1.0f };
	public float childPickScale = 0.5f;
	public float childBackSittingScale = 0.3f;

	[Header("Other")]
	public float childAttackPower = 10;
	public float releaseTime = 3;

	private Coroutine growCor;

	[System.Serializable]
	public class SaveDataClass {
		public int childStage;
		public float curStageProgressValue;
		public float curScale;
	}

	public void Init () {
		curScale = startStageScale[childStage];
		SceneManager.sceneLoaded += Load;
		Messenger.AddListener(GameEvent.CHILD_CALL_BUTTON, CallButton);
		Messenger.AddListener(GameEvent.CHILD_UNCALL_BUTTON, UncallButton);
		Messenger.AddListener(GameEvent.CHILD_EAT_BUTTON, EatButton);
		Messenger.AddListener(GameEvent.CHILD_SPECIAL_BUTTON, SpecialButton);
	}

	private void OnDestroy () {
		Messenger.RemoveListener(GameEvent.CHILD_CALL_BUTTON, CallButton);
		Messenger.RemoveListener(GameEvent.CHILD_UNCALL_BUTTON, UncallButton);
		Messenger.RemoveListener(GameEvent.CHILD_EAT_BUTTON, EatButton);
		Messenger.RemoveListener(GameEvent.CHILD_SPECIAL_BUTTON, SpecialButton);
	}

	public void Load(Scene scene, LoadSceneMode m) {
		child = null;
		needsScript = null;
		slotToPick = null;
		growCor = null;

		GameObject childObj = GameObject.Find("Child");
		if(childObj != null){
			child = childObj.GetComponent<ChildScript>();
			needsScript = childObj.GetComponent<ChildNeedsScript>();
			Transform slot = childObj.transform.Find("ChildSlotToPick");
			if(slot != null){
				slotToPick = slot.gameObject;
			}
		}

		WindowGame windowGame = Managers.windowManager.windowGame;
		windowGame.childProgressBillboard = GameObject.Find("ChildProgressBillboard");
		windowGame.childIconBillboard = GameObject.Find("ChildIconBillboard");
		windowGame.childBarInside = null;
		windowGame.childProgressImage = null;
		windowGame.childProgressImageAnim = null;
		windowGame.childIconImage = null;
		if(windowGame.childProgressBillboard != null){
			windowGame.childBarInside = windowGame.childProgressBillboard.GetComponent<UI_Bar>();
			windowGame.childProgressImage = windowGame.childBarInside.mainFillImage;
			windowGame.childProgressImageAnim = windowGame.childBarInside.animFillImage;
		}
		if(windowGame.childIconBillboard != null){
			Transform icon = windowGame.childIconBillboard.transform.Find("ChildIcon");
			if(icon != null){
				windowGame.childIconImage = icon.GetComponent<Image>();
			}
		}

		if(child == null){
			// No child in this scene (winter: the house's kidObj stands for it).
			state = ChildScript.ChildState.DISABLED;
			return;
		}

		// A fresh child starts hidden. ChildScript.ChangeState skips an unchanged state,
		// so leave the last scene's state first.
		child.transform.localScale = Vector3.one * curScale;
		state = ChildScript.ChildState.IDLE;
		child.ChangeState(ChildScript.ChildState.DISABLED);

		PlayerManager pm = Managers.playerManager;
		if(childStage > 0 && childStage < 3 && pm.insideHouse && pm.house != null && pm.house.houseId == pm.familyHouseId){
			ChangeState(ChildScript.ChildState.NEST_SITTING);
		}
	}

	// A grown child (stage 3) is gone: the house no longer seats it in the nest.
	public void ChangeState(ChildScript.ChildState new_state) {
		if(child != null && childStage < 3){
			child.ChangeState(new_state);
		}
	}

	public void AddStageProgress(float value, bool activation) {
		if(childStage > 2){
			return;
		}

		curStageProgressValue += value;
		if(curStageProgressValue >= neededStageProgressValue[childStage]){
			curStageProgressValue = 0;
			childStage++;
			if(childStage == 1 && child != null){
				// Born: the newborn's size.
				child.transform.localScale = Vector3.one * startStageScale[childStage];
			}
		}

		if(childStage > 2){
			StartCoroutine(Release());
			return;
		}

		curScale = Mathf.Lerp(startStageScale[childStage], startStageScale[childStage + 1], curStageProgressValue / neededStageProgressValue[childStage]);
		if(child != null){
			if(growCor != null){
				child.StopCoroutine(growCor);
			}
			growCor = child.StartCoroutine(child.Grow());
			Managers.windowManager.windowGame.ChildBarUpdate(activation);
		}
	}

	// Grown: the screen blocks while the child leaves for good.
	IEnumerator Release() {
		Managers.windowManager.windowGame.ChildRelease();
		if(child != null){
			child.ChangeState(ChildScript.ChildState.RELEASE);
		}
		yield return new WaitForSeconds(releaseTime);
		if(child != null){
			child.ChangeState(ChildScript.ChildState.DISABLED);
		}
		Managers.windowManager.windowGame.ChildReleaseEnd();
	}

	// The child that follows joins the player's attack.
	public void PlayerAttack(AIScript target) {
		if(child != null && childStage == 2){
			child.PlayerAttack(target);
		}
	}

	void CallButton() {
		if(state == ChildScript.ChildState.DISABLED){
			ChangeState(ChildScript.ChildState.SUMMON);
		}
	}

	void UncallButton() {
		if(state != ChildScript.ChildState.DISABLED){
			ChangeState(ChildScript.ChildState.RELEASE);
		}
	}

	// In the nest it eats what the player carries; outside it walks to child.curFood.
	void EatButton() {
		if(state == ChildScript.ChildState.NEST_SITTING || state == ChildScript.ChildState.FOLLOWING || state == ChildScript.ChildState.IDLE){
			ChangeState(ChildScript.ChildState.EAT);
		}
	}

	void SpecialButton() {
		if(Managers.windowManager.childSpecialButtonState == WindowManager.ChildSpecialButtonState.CHILD_DRINK){
			ChangeState(ChildScript.ChildState.DRINK);
		} else if(Managers.windowManager.childSpecialButtonState == WindowManager.ChildSpecialButtonState.CHILD_EAT){
			EatButton();
		}
	}

	public SaveDataClass SaveData() {
		SaveDataClass saveData = new SaveDataClass();
		saveData.childStage = childStage;
		saveData.curStageProgressValue = curStageProgressValue;
		saveData.curScale = curScale;
		return saveData;
	}

	public void LoadData(SaveDataClass data) {
		if(data != null){
			childStage = data.childStage;
			curStageProgressValue = data.curStageProgressValue;
			curScale = data.curScale;
		}
	}
}
