/*
 * Runs the skin store window. It shows one skin at a time, indexed by curSkinShowed into parallel
 * arrays of names, corn prices and sprites, and UpdateSkinState refreshes the buttons and panels
 * from purchaser.skinsState. Skins are bought with corn directly or through a CallAndroidHelper
 * request, whose GetProductEve event triggers another refresh. Open and BackClose link this window
 * with the one that opened it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class WindowStore : MonoBehaviour, IWindow {

	public Purchaser purchaser;
	/// <summary>
	/// Window that BackClose reopens; it is kept across Open calls that pass no window.
	/// </summary>
	private IWindow callbackWindow;

	[SerializeField]
	private Text cornAmountText;
	[SerializeField]
	private Text goldCornAmountText;
	[SerializeField]
	private Text iceCornAmountText;

	[SerializeField]
	private Button skinCornBuyButton;		// 用于当玉米大于显示價格时使用
	[SerializeField]
	private Text skinCornBuyText;

	[SerializeField]
	private Button skinBuyButton;			// 用于真实购买金钱购买
	[SerializeField]
	private Button skinBuySimpleButton;			// 用于真实购买金钱购买

	[SerializeField]
	private Button skinSelectButton;

	[SerializeField]
	private Image skinImage;
	[SerializeField]
	private Text skinDescription;

	[SerializeField]
	private GameObject inStockObj;
	[SerializeField]
	private GameObject dollarPanelObj;
	[SerializeField]
	private GameObject dollarPanelSimpleObj;

	/// <summary>
	/// skinNames drives the wrapping in NextSkinButton, so skinCornPrices and skinSprites need at
	/// least as many entries; a price of 0 means no corn purchase is offered.
	/// </summary>
	public string[] skinNames;
	public int[] skinCornPrices;

	[SerializeField]
	private Sprite[] skinSprites;
	public Texture[] skinBodyTextures;
	public Texture[] skinWingsTextures;

	public int curSkinShowed;
	/// <summary>
	/// Index of the equipped skin; it starts at 7 and is compared with curSkinShowed to decide
	/// whether Select is enabled.
	/// </summary>
	public int curSkinSelected = 7;

	// 皮肤技能效果
	public float ace_JumpInc = 7f;
	public float gray_ExpMultiplierInc = 0.15f;
	public float druid_SpawnFoodChanceInc = 0.05f;
	public float druid_SpawnBranchChanceInc = 0.05f;
	public int gold_IncreaseFoodQualityValue = 2;
	public float storm_MoveSpeedInc = 3f;
	public float cyborg_attackDamageInc = 3f;
	public int cyborg_healthInc = 100;
	public float ice_freezeResist = 0.5f;
	/// <summary>
	/// Maps a skin name to the code passed to GetProDuct; for names missing from the map,
	/// SkinBuyButton does nothing.
	/// </summary>
	private static Dictionary<string, string> msgMaps = new Dictionary<string, string> { { "skin_ice", "300" }, { "skin_ace", "301" }, { "skin_gray", "302" }, { "skin_druid", "303" }, { "skin_gold", "304" }, { "skin_pink", "305" }, { "skin_storm", "306" }, { "skin_terminator", "307" } };


	public void Open(IWindow callback_window = null) {
		if (callback_window != null) {
			callbackWindow = callback_window;
		}
		gameObject.SetActive(true);
		UpdateSkinState();
	}

	public void BackClose() {
		if (callbackWindow != null) {
			// Passes itself so that the reopened window can come back here.
			callbackWindow.Open(this);
		}
		gameObject.SetActive(false);
	}

	public void SkinCornBuyButton() {
		Managers.soundManager.PlayAudioClip(SoundIndex.MENU_CLICK);
		// Nothing is checked here, because UpdateSkinState makes the button interactable only when
		// there is enough corn.
		Managers.playerManager.SpendCorn(skinCornPrices[curSkinShowed]);
		purchaser.skinsState[skinNames[curSkinShowed]] = true;
		PurchaseSuccess();

		Managers.playerManager.UpdateTotalCorn();
		cornAmountText.text = string.Format(" x {0}", Managers.playerManager.totalCornAmount);
	}

	public void SkinBuyButton() {
		Managers.soundManager.PlayAudioClip(SoundIndex.MENU_CLICK);

		Debug.Log("==物体名称:" + skinNames[curSkinShowed]);
		string msgNow = skinNames[curSkinShowed];
		if (msgMaps.ContainsKey(msgNow)) {
			// The skin name is captured in msgNow, so the callback requests the skin shown at
			// click time even if the view has moved on.
			MonoSingleton<CallAndroidHelper>.instance.CallAndroid("200", delegate (string msg) {
				MonoSingleton<CallAndroidHelper>.instance.GetProDuct(msgMaps[msgNow]);
			});
		}
	}

	public void SkinSelectButton(string skinName) {
		Managers.soundManager.PlayAudioClip(SoundIndex.MENU_CLICK);
		


		// Equipping happens only outside the Menu and Preload levels, where just the index is
		// stored. The old skin is unequipped before the shown one is equipped.
		if (Managers.windowManager.levelName != "Menu" && Managers.windowManager.levelName != "Preload") {
			Managers.playerManager.EquipSkin(curSkinSelected, equipOn: false);
			Managers.playerManager.EquipSkin(curSkinShowed, equipOn: true);
		}
		curSkinSelected = curSkinShowed;
		UpdateSkinState();
	}

	public void NextSkinButton(bool prevSkin = false) {
		Managers.soundManager.PlayAudioClip(SoundIndex.MENU_CLICK);
		if (!prevSkin) {
			// Wraps in both directions; with 8 skins, next from 7 gives 0 and previous from 0
			// gives 7.
			if (curSkinShowed + 1 == skinNames.Length) {
				curSkinShowed = 0;
			} else {
				curSkinShowed++;
			}
		} else {
			if (curSkinShowed - 1 < 0) {
				curSkinShowed = skinNames.Length - 1;
			} else {
				curSkinShowed--;
			}
		}
		UpdateSkinState();
	}

	private void Awake() {

		// Subscribed here and removed in OnDestroy, so a destroyed window is not refreshed by
		// later purchase events.
		CallAndroidHelper.GetProductEve += OnPurches;
		FindchildWithCondition.Instance.SetText(dollarPanelObj.transform, "DollarSkinBuyButton/DollarSkinBuyButtonText", "看视频");
		Transform theImage = dollarPanelObj.transform.Find("DollarSkinBuyButton/DollarIcon");
		FindchildWithCondition.Instance.SetText(dollarPanelSimpleObj.transform, "DollarSkinBuyButton/DollarSkinBuyButtonText", "看视频");
		// theImage is reassigned before the check, so only the simple panel's icon is hidden.
		theImage = dollarPanelSimpleObj.transform.Find("DollarSkinBuyButton/DollarIcon");
		if (theImage) {
			theImage.gameObject.SetActive(false);
		}
	}

	private void OnDestroy() {
		CallAndroidHelper.GetProductEve -= OnPurches;
	}

	private void OnPurches(string msg) {
		UpdateSkinState();
	}
	public void PurchaseSuccess() {
		UpdateSkinState();
	}

	public void UpdateSkinState() {
		Managers.playerManager.UpdateTotalCorn();
		cornAmountText.text = string.Format(" x {0}", Managers.playerManager.totalCornAmount);
		goldCornAmountText.text = string.Format(" {0}/{1}", Managers.playerManager.curGoldCorns, Managers.playerManager.maxGoldCorns);
		iceCornAmountText.text = string.Format(" {0}/{1}", Managers.itemManager.curIceCorns, Managers.itemManager.maxIceCorns);

		skinImage.sprite = skinSprites[curSkinShowed];
		skinDescription.text = LanguageScript.skinDescriptions[Managers.windowManager.windowSettings.curLanguage, curSkinShowed];

		// A skin with no entry in skinsState shows the money panel with its button disabled, hides
		// the corn and select controls, and stops.
		if (!purchaser.skinsState.ContainsKey(skinNames[curSkinShowed])) {
			Debug.Log("==markt:15");
			dollarPanelObj.SetActive(true);
			skinBuyButton.interactable = false;
			dollarPanelSimpleObj.SetActive(false);

			skinCornBuyButton.gameObject.SetActive(false);
			skinSelectButton.interactable = false;
			inStockObj.SetActive(false);
			return;
		}
		Debug.Log("==markt:1");
		if(!purchaser.skinsState[skinNames[curSkinShowed]]){

			Debug.Log("==markt:5");
			// When not initialized, the panel chosen by adEnable gets active buy buttons; once
			// initialized, the visible panel's button is disabled instead.
			if (!purchaser.initialized) {
				Debug.Log("==markt:6");
				if (Managers.playerManager.adScript.adEnable)
				{
					Debug.Log("==markt:7");
					dollarPanelObj.SetActive(true);
					dollarPanelSimpleObj.SetActive(false);
				}
				else
				{
					Debug.Log("==markt:8");
					dollarPanelSimpleObj.SetActive(true);
					dollarPanelObj.SetActive(false);
				}
				skinBuyButton.interactable = true;
				skinBuySimpleButton.interactable = true;
			} else {
				if (Managers.playerManager.adScript.adEnable)
				{
					Debug.Log("==markt:9");
					dollarPanelObj.SetActive(true);
					dollarPanelSimpleObj.SetActive(false);
					skinBuyButton.interactable = false;
				}
				else
				{
					Debug.Log("==markt:10");
					dollarPanelSimpleObj.SetActive(true);
					dollarPanelObj.SetActive(false);
					skinBuySimpleButton.interactable = false;
				}
				
			}
			
			if (skinCornPrices[curSkinShowed] > 0) {
				Debug.Log("==markt:11");
				// 需玉米购买
				skinCornBuyText.text = skinCornPrices[curSkinShowed].ToString();
				skinCornBuyButton.gameObject.SetActive(true);
				// Example: a price of 500 with 320 corn disables the button, while 500 corn
				// enables it.
				if (Managers.playerManager.totalCornAmount >= skinCornPrices[curSkinShowed]) {
					Debug.Log("==markt:12");
					skinCornBuyButton.interactable = true;
				} else {
					Debug.Log("==markt:13");
					skinCornBuyButton.interactable = false;
				}
			} else {
				Debug.Log("==markt:14");
				skinCornBuyButton.gameObject.SetActive(false);
			}

			inStockObj.SetActive(false);
			skinSelectButton.interactable = false;
		} else {
			Debug.Log("==markt:2");
			dollarPanelObj.SetActive(false);
			dollarPanelSimpleObj.SetActive(false);
			skinCornBuyButton.gameObject.SetActive(false);
			inStockObj.SetActive(true);
			// An owned skin can be selected only when it is not already the selected one.
			if (curSkinSelected != curSkinShowed) {
				Debug.Log("==markt:3");
				skinSelectButton.interactable = true;
			} else {
				Debug.Log("==markt:4");
				skinSelectButton.interactable = false;
			}
		}
	}
}
