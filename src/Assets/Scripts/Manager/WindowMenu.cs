/*
 * Runs the main and in-game menu: it shows the player's level, acorn counters, season progress and
 * the rewarded-ad panel, and sends button presses to the settings, store, social and exit actions.
 * Open activates the menu, refreshes it through UpdateState, pauses time inside a gameplay level
 * and redraws the season icons. UpdateState also runs again whenever the application pauses.
 * BackClose either reloads the season scene from the Menu level or resumes time and reopens the
 * window that opened the menu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

public class WindowMenu : MonoBehaviour, IWindow
{
    IWindow callbackWindow;

    //Local Variables
    public string sceneToPlay = "TestScene"; //Сцена для загрузки
    //UI variables
    public Button achievementButton;
    public Button leaderbordButton;
    public Text cornAmountText;
    public Text goldCornAmountText;
    public Text iceCornAmountText;
    public Text levelText;
    public GameObject removeAdsPanelObj;
    public Button removeAdsButton;
    public GameObject rewardedAdsPanelObj;
    public Text rewardedAdsText;
    public Text exceptionText;
    [SerializeField] Image seasonProgressBar;
    [SerializeField] Image curSeasonImage;
    [SerializeField] Image nextSeasonImage;
    [SerializeField] Sprite[] seasonsImage;


    public Text errorText;
    public GameObject errorPanelObj;


    public void Open(IWindow callback_window = null)
    {
        if (callback_window != null)
        {
            callbackWindow = callback_window;
        }
        
        gameObject.SetActive(true);
        UpdateState();

       // Menu and Preload are not gameplay levels, so time keeps running there; in any other level
       // the game is frozen while the menu is open.
       if (Managers.windowManager.levelName != "Menu" && Managers.windowManager.levelName != "Preload")
       {
            Time.timeScale = 0;
        }
       
        Managers.windowManager.windowMenu.SeasonProgressUpdate(true);
    }


    /// <summary>
    /// Reads fresh values from the player and item managers on each call, so calling it is how the
    /// menu is brought in line with the current game state.
    /// </summary>
    public void UpdateState()
    {
        //Level text
        levelText.text = Managers.playerManager.level.ToString();

        //Corn panel text
        Managers.playerManager.UpdateTotalCorn();
        cornAmountText.text = string.Format(" x {0}", Managers.playerManager.totalCornAmount);

        //GoldCorn panel text
        if (Managers.playerManager != null && Managers.playerManager.curGoldCorns > Managers.playerManager.maxGoldCorns)
        {
            Managers.playerManager.curGoldCorns = Managers.playerManager.maxGoldCorns;
        }
        goldCornAmountText.text = string.Format(" {0}/{1}", Managers.playerManager.curGoldCorns, Managers.playerManager.maxGoldCorns);

        //Ice acorn panel text
        iceCornAmountText.text = string.Format(" {0}/{1}", Managers.itemManager.curIceCorns, Managers.itemManager.maxIceCorns);

        //Ads
        if (Managers.playerManager.adScript.adEnable)
        {
            removeAdsPanelObj.SetActive(false);
        }
        else
        {
           removeAdsPanelObj.SetActive(false);
        }

        //Remove ads button
        if (!Managers.windowManager.windowStore.purchaser.initialized)
        {
            removeAdsButton.interactable = true;
        }
        else
        {
             removeAdsButton.interactable = true;
        }

        //Rewarded ads
        rewardedAdsPanelObj.gameObject.SetActive(false);
        rewardedAdsText.gameObject.SetActive(false);
        rewardedAdsText.gameObject.transform.parent.gameObject.SetActive(false);
        Managers.playerManager.adScript.CheckRewardedState();

        // When rewarded ads are switched off, the text stays hidden but still receives the
        // localized message at index 12 of dynamicTexts.
        if (!Managers.playerManager.adScript.rewardedEnable)
        {
            if (rewardedAdsPanelObj.gameObject.activeSelf)
            {
                rewardedAdsPanelObj.gameObject.SetActive(true);
            }
            rewardedAdsText.gameObject.SetActive(false);
            rewardedAdsText.gameObject.transform.parent.gameObject.SetActive(false);
            rewardedAdsText.text = LanguageScript.dynamicTexts[Managers.windowManager.windowSettings.curLanguage, 12];
            return;
        }

        // When no rewarded video is ready to show, every piece stays hidden.
        if (!Advertisement.IsReady("rewardedVideo"))
        {
            rewardedAdsText.gameObject.transform.parent.gameObject.SetActive(false);
            rewardedAdsText.gameObject.transform.parent.gameObject.SetActive(false);
            rewardedAdsPanelObj.gameObject.SetActive(false);
            return;
        }

        rewardedAdsText.gameObject.transform.parent.gameObject.SetActive(true);
        // The panel appears only once the player owns at least one house, read either from loaded
        // save data or from the live house list.
        if ((Managers.playerManager.dataLoadComplete && Managers.playerManager.loadedData.houses != null && Managers.playerManager.loadedData.houses.Length != 0)
            || (Managers.playerManager.houses != null && Managers.playerManager.houses.Length != 0))
        {
            rewardedAdsPanelObj.gameObject.SetActive(true);
            rewardedAdsText.gameObject.SetActive(false);
            return;
        }

        rewardedAdsPanelObj.gameObject.SetActive(false);
        rewardedAdsText.gameObject.SetActive(false);
        rewardedAdsText.gameObject.transform.parent.gameObject.SetActive(false);
    }

    public void BackClose()
    {
        Managers.soundManager.PlayAudioClip(SoundIndex.MENU_CLICK);
        // From the Menu level, closing leaves the menu: it marks the level as not loaded and asks
        // the season manager to load the season scene.
        if (Managers.windowManager.levelName == "Menu")
        {
            MonoSingleton<CallAndroidHelper>.instance.CallAndroid("101", null);
            Managers.windowManager.levelLoaded = false;
            Managers.seasonManager.LoadSeasonScene(false);
        }
        else
        {
            if (Managers.windowManager.levelName != "Preload")
            {
                Time.timeScale = 1;
            }

            // callbackWindow must have been set by an earlier Open with a non-null argument. It is
            // reopened without a callback of its own.
            callbackWindow.Open();
        }

            gameObject.SetActive(false);
    }
  
    public void SettingsButton()
    {
        Managers.soundManager.PlayAudioClip(SoundIndex.MENU_CLICK);
        Managers.windowManager.windowSettings.Open(this);
        gameObject.SetActive(false);
    }

    public void QuitButton()
    {
        Managers.soundManager.PlayAudioClip(SoundIndex.MENU_CLICK);
        MonoSingleton<CallAndroidHelper>.instance.CallAndroidExit();
    }

    public void AchievementsButton()
    {
        Managers.soundManager.PlayAudioClip(SoundIndex.MENU_CLICK);
        // When the player is not signed in, the press only starts authentication; the player has
        // to press again to see achievements.
        if (Managers.playerManager.gpScript.authenticated)
        {
            UnityEngine.Social.ShowAchievementsUI();
        }
        else
        {
            Managers.playerManager.gpScript.Authenticate();
        }
    }

    public void LeaderbordButton()
    {
        Managers.soundManager.PlayAudioClip(SoundIndex.MENU_CLICK);
        if (Managers.playerManager.gpScript.authenticated)
        {
            // Both scores are reported, but the first report's result is ignored. The leaderboard
            // UI opens only after the second report, total experience, succeeds.
            UnityEngine.Social.ReportScore(Managers.playerManager.totalCornForGame, "YOUR_CORNS_LEADERBOARD_ID", (bool success) =>
            {
            });   
            UnityEngine.Social.ReportScore(Managers.playerManager.totalExp, "YOUR_LEVEL_LEADERBOARD_ID", (bool success) =>
            {
                if (success)
                {
                    UnityEngine.Social.ShowLeaderboardUI();
                }
            });
        }
        else
        {
            Managers.playerManager.gpScript.Authenticate();
        }
    }

    public void SkinsButton()
    {
        MonoSingleton<CallAndroidHelper>.instance.CallAndroid("101", null);
        Managers.soundManager.PlayAudioClip(SoundIndex.MENU_CLICK);
        Managers.windowManager.windowStore.Open();
    }

    public void OpenUrlButton(string url)
    {

    }

    void OnApplicationPause()
    {
        UpdateState();
    }

    /// <summary>
    /// The fill is the current season's cooldown minutes divided by that season's entry in
    /// season_Interval_Min. Icons are swapped only when asked for, as Open does.
    /// </summary>
    public void SeasonProgressUpdate(bool changeIcons = false)
    {
        seasonProgressBar.fillAmount = Managers.seasonManager.curSeason_Cooldown_Mins / Managers.seasonManager.season_Interval_Min[(int)Managers.seasonManager.curSeason];
        if (changeIcons)
        {
            curSeasonImage.sprite = seasonsImage[(int)Managers.seasonManager.curSeason];
            nextSeasonImage.sprite = seasonsImage[(int)Managers.seasonManager.nextSeason];
        }
    }

    /// <summary>
    /// Both social buttons start hidden. Each named child in the list is hidden if it exists under
    /// this window, and missing names are skipped.
    /// </summary>
    void Awake()
    {
        achievementButton.gameObject.SetActive(false);
        leaderbordButton.gameObject.SetActive(false);
        string[] BanObj = {"MouseSim - panel", "FBButton", "VkButton", "TwitButton","RemoveAds - Button", "FB - Button", "VK - Button", "TW - Button", "AntTrip - panel" };
        foreach (var ban in BanObj)
        {
            var banObj = transform.Find(ban);
            if (banObj != null)
            {
                banObj.gameObject.SetActive(false);  
            }
        }
        // The coroutine runs on the CallAndroidHelper singleton rather than on this component, so
        // it is not tied to this menu's active state.
        MonoSingleton<CallAndroidHelper>.instance.StartCoroutine(SetButton());


    }

    /// <summary>
    /// Checks once per frame until the privacy button prefab is available. It then places a copy
    /// under this window, wires it to open the privacy panel and moves it 150 units up from the
    /// prefab's anchored position.
    /// </summary>
    IEnumerator SetButton()
    {
        yield return new WaitUntil(() => MonoSingleton<CallAndroidHelper>.instance.privacyBtPrefab != null);
        var btPrivacyPolicy = Instantiate(MonoSingleton<CallAndroidHelper>.instance.privacyBtPrefab, transform, false);
        btPrivacyPolicy.GetComponent<Button>().onClick.AddListener(() =>
        {
            MonoSingleton<CallAndroidHelper>.instance.privacyCanva.OpenPanel();
        });
        btPrivacyPolicy.GetComponent<RectTransform>().anchoredPosition = btPrivacyPolicy.GetComponent<RectTransform>().anchoredPosition + new Vector2(0, 150);        
    }
}
