/*
 * Runs the in-game HUD: it opens and closes in a chain with other IWindow screens, forwards
 * on-screen button presses to the player, child and quest systems, and draws the health, hunger,
 * sleep, freeze, experience, enemy and child progress bars. BlockScreen stores a pause reason in
 * pauseType and sets blockScreenOn. BlockScreenOn then fades the shared block screen in and may
 * hand control to the ad window, and BlockScreenOff undoes the pause and fades it out. Open reads
 * blockScreenOn to finish a pause that was interrupted. Each animated bar keeps its running
 * coroutine handle so a new update stops the previous one. Animated updates are skipped while the
 * window is inactive, and Open redraws every bar.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Telranex;

/// <summary>
/// Joins the window chain through IWindow: Open takes the window that opened it, and BackClose
/// returns control to that window.
/// </summary>
public class WindowGame : MonoBehaviour, IWindow
{
    public GameObject loadingScreenObj;
    public Text adviceText;

    /// <summary>
    /// Window reopened by BackClose. Open replaces it only when given a non-null caller, so a plain
    /// Open() keeps the previous one.
    /// </summary>
    IWindow callbackWindow;

    public Image curSpecialImage;
    public Sprite[] specialImages;
    public Image curChildSpecialImage;
    public Sprite[] childSpecialImages;
    public Sprite[] pickSprites;

    /// <summary>
    /// True from BlockScreen until BlockScreenOff finishes. It stays true while the ad window is
    /// shown, so the next Open starts the fade-out.
    /// </summary>
    public bool blockScreenOn = false;
    [SerializeField]
    Text blockScreenText;
    [SerializeField]
    GameObject blockAdviceObj;
    [SerializeField]
    Text blockAdviceText;
    /// <summary>
    /// Last reason passed to BlockScreen. BlockScreenOn and BlockScreenOff read it to choose ads,
    /// house updates and when to clear sleeping.
    /// </summary>
    PlayerManager.ActionPauseType pauseType;

    // ACTION
    public Image actionProgressBar;
    public Text actionProgressText;
    public GameObject actionProgressObj;

    // HELP 
    public Button questHelpOpen;
    public Animation questHelpOpenAnimation;

    // AGGRO
    public Text aggroText;
    /// <summary>
    /// Hold time is counted in whole one-second waits, so 2.5 gives three waits (timer 1, 2, 3).
    /// </summary>
    public float aggroTextInterval = 3f;
    Coroutine curAggroText;

    // STATS
    [SerializeField]
    float percentBorderAlarm = 0.15f;

    // HEALTH
    [SerializeField]
    Image healthBar;
    [SerializeField]
    Image healthBarAnim;
    [SerializeField]
    Animation healthBorderAnim;
    /// <summary>
    /// Handle of the running smoother, so the next HealthBarUpdate can stop it and two coroutines
    /// never write the same images.
    /// </summary>
    Coroutine healthBarSmoother;

    // HUNGRY
    [SerializeField]
    Image hungryBar;
    [SerializeField]
    Image hungryBarAnim;
    [SerializeField]
    Animation hungryBorderAnim;
    Coroutine hungryBarSmoother;

    // SLEEP
    [SerializeField]
    Image sleepBar;
    [SerializeField]
    Animation sleepBorderAnim;

    // EXP
    [SerializeField]
    Image expBar;
    [SerializeField]
    Image expBarAnim;
    Coroutine expBarSmoother;
    [SerializeField]
    Text levelText;

    // ENEMY STATS
    public Image enemyHealthBar;
    public Image enemyHealthBarAnim;
    Coroutine enemyHealthBarSmoother;

    // SMOOTHER
    Coroutine childBarSmoother;
    /// <summary>
    /// Kept so StopAnimations can stop the coroutine that waits for the level-up animation to end.
    /// </summary>
    Coroutine levelUpCor;

    // BAR
    [SerializeField]
    UI_Bar freezeBar;
    public UI_Bar childBarOutside;
    [HideInInspector]
    public UI_Bar childBarInside;
    public UI_Bar expBarUI;

    // LEVELUP
    [SerializeField]
    Animation levelUpAnim;
    [SerializeField]
    GameObject levelUpPanel;

    // QUEST
    public Text questProgress;
    public Text questName;
    public Text questReward;

    // HOUSE NEST
    public Text houseNestText;
    public GameObject houseNestPanel;

    // CHILD
    [HideInInspector]
    public GameObject childProgressBillboard;
    [HideInInspector]
    public GameObject childIconBillboard;
    [HideInInspector]
    public Image childProgressImage;
    [HideInInspector]
    public Image childProgressImageAnim;
    [HideInInspector]
    public Image childIconImage;
    public Button childCallButton;
    public Button childUncallButton;
    public Sprite[] childNeedSprites;
    public Button childEatButton;
    public Button childDrinkButton;
    public GameObject childGrowScreenBlock;
    public Image[] childGrowScreenImages;


    /// <summary>
    /// Steps run in order: record the caller, activate, force landscape, finish any pending block,
    /// then redraw the bars. Activation must come first because the bar updates only animate while
    /// the GameObject is active.
    /// </summary>
    public void Open(IWindow callback_window = null)
    {
        if (callback_window != null)
        {
            callbackWindow = callback_window;
        }

        gameObject.SetActive(true);
        Screen.orientation = ScreenOrientation.LandscapeLeft;

        // A pause left unfinished while this window was hidden, for example by the ad window, is
        // faded out here.
        if (blockScreenOn)
        {
            StartCoroutine(BlockScreenOff());
        }
        // Changes made while the window was inactive only touched the alarms, so each bar is
        // recomputed from the player's current values.
        HealthBarUpdate();
        HungryBarUpdate();
        SleepBarUpdate();
        EXPBarUpdate();

        LevelBarUpdate();

        // The freeze bar appears only in winter; in any other season FreezeBarUpdate hides it.
        FreezeBarUpdate(0.5f, false);

        Managers.soundManager.MainSound(true);
    }


    /// <summary>
    /// The caller is reopened before this window hides itself. The border and level-up animations
    /// are stopped so they don't resume halfway when the HUD returns.
    /// </summary>
    public void BackClose()
    {
        if (callbackWindow != null)
        {
            callbackWindow.Open(this);
        }

        StopAnimations();

        gameObject.SetActive(false);
    }

    // ACTIONS

    public void AttackButton()
    {
        Managers.playerManager.playerScript.AttackButton();
    }

    public void AttackPressed(bool isPressed)
    {
        Managers.playerManager.playerScript.attackButtonPressed = isPressed;
    }

    public void EatButton()
    {
        Managers.playerManager.playerScript.EatButton();
    }

    public void PickButton()
    {
        Managers.playerManager.playerScript.PickButton();
    }

    public void JumpButton()
    {
        Managers.playerManager.playerMove.JumpButton();
    }

    /// <summary>
    /// One button with an action chosen by WindowManager.specialButtonState. Any state not listed
    /// here, such as DISABLE, does nothing.
    /// </summary>
    public void SpecialButton()
    {
        if (Managers.windowManager.specialButtonState == WindowManager.SpecialButtonState.ENTER_HOME)
        {
            Managers.playerManager.playerScript.EnterHouseButton();
        }
        else if (Managers.windowManager.specialButtonState == WindowManager.SpecialButtonState.EXIT_HOME)
        {
            Managers.playerManager.playerScript.ExitHouseButton();
        }
        else if (Managers.windowManager.specialButtonState == WindowManager.SpecialButtonState.SLEEP)
        {
            Managers.playerManager.playerScript.SleepButton();
        }
        else if (Managers.windowManager.specialButtonState == WindowManager.SpecialButtonState.FAMILY_CREATE)
        {
            Managers.playerManager.playerScript.FamilyCreateButton();
        }
        else if (Managers.windowManager.specialButtonState == WindowManager.SpecialButtonState.CHILD_CREATE)
        {
            Managers.playerManager.playerScript.ChildCreateButton();
        }
        else if (Managers.windowManager.specialButtonState == WindowManager.SpecialButtonState.DRINK)
        {
            Managers.playerManager.playerScript.DrinkingButton();
        }
        else if (Managers.windowManager.specialButtonState == WindowManager.SpecialButtonState.CHILD_EAT)
        {
            // Child feeding goes out as an event. Afterwards the button is hidden and the state
            // set to DISABLE, so a second press can't feed twice.
            Messenger.Broadcast(GameEvent.CHILD_EAT_BUTTON);
            Managers.windowManager.specialButton.SetActive(false);
            Managers.windowManager.specialButtonState = WindowManager.SpecialButtonState.DISABLE;
        }
        else if (Managers.windowManager.specialButtonState == WindowManager.SpecialButtonState.SNOW_HEAP)
        {
            Managers.playerManager.playerScript.SnowHeapButton();
        }
    }

    public void MenuButton()
    {
        // The code string is passed as it stands to the Android helper.
        MonoSingleton<CallAndroidHelper>.instance.CallAndroid("208", null);

        Managers.soundManager.MainSound(false);
        Managers.soundManager.PlayAudioClip(SoundIndex.MENU_CLICK);

        StopAnimations();

        // This window is passed as the callback so the menu can return to the HUD. It is hidden
        // only after the menu has opened.
        Managers.windowManager.windowMenu.Open(this);

        this.gameObject.SetActive(false);
    }


    public void QuestCancelButton()
    {
        // The cancel button is disabled and the progress text cleared before the spawner is told.
        // The arguments -1 and true are passed as they stand.
        Managers.windowManager.questCancelButton.interactable = false;
        Managers.windowManager.windowGame.questProgress.text = string.Empty;
        Managers.questManager.questSpawner.QuestCompleted(-1, true);
    }

    /// <summary>
    /// A normal block shows a localized caption chosen by pause type: index 2 for sleep, 3 for
    /// taking a wife, 4 for taking a child, 5 for death. Any other type keeps the previous caption.
    /// fastBlock hides the caption panel and makes the screen opaque at once.
    /// </summary>
    public void BlockScreen(PlayerManager.ActionPauseType pauseType, bool fastBlock = false)
    {
        this.pauseType = pauseType;

        blockScreenOn = true;
        if (!fastBlock)
        {
            blockScreenText.gameObject.transform.parent.gameObject.SetActive(true);
            if (pauseType == PlayerManager.ActionPauseType.SLEEP)
            {
                blockScreenText.text = LanguageScript.dynamicTexts[Managers.windowManager.windowSettings.curLanguage, 2];
                // The advice panel appears only when the player sleeps outside the house;
                // BlockScreenOff hides it again.
                if (!Managers.playerManager.insideHouse)
                {
                    blockAdviceObj.SetActive(true);
                }
            }
            if (pauseType == PlayerManager.ActionPauseType.TAKE_WIFE)
            {
                blockScreenText.text = LanguageScript.dynamicTexts[Managers.windowManager.windowSettings.curLanguage, 3];
            }
            if (pauseType == PlayerManager.ActionPauseType.TAKE_CHILD)
            {
                blockScreenText.text = LanguageScript.dynamicTexts[Managers.windowManager.windowSettings.curLanguage, 4];
            }
            if (pauseType == PlayerManager.ActionPauseType.DIE)
            {
                blockScreenText.text = LanguageScript.dynamicTexts[Managers.windowManager.windowSettings.curLanguage, 5];
            }
        }
        else
        {
            blockScreenText.gameObject.transform.parent.gameObject.SetActive(false);
        }

        StartCoroutine(BlockScreenOn(fastBlock));
    }
    // COROUTINES

    IEnumerator BlockScreenOn(bool fastBlock = false)
    {
        Managers.windowManager.blockScreen.gameObject.SetActive(true);
        float smoothness = 0.01f;
        if (!fastBlock)
        {
            Managers.windowManager.blockScreen.color = new Color(Managers.windowManager.blockScreen.color.r, Managers.windowManager.blockScreen.color.g, Managers.windowManager.blockScreen.color.b, 0);
            smoothness = 0.01f;
            while (Managers.windowManager.blockScreen.color.a < 1f)
            {
                Managers.windowManager.blockScreen.color = new Color(Managers.windowManager.blockScreen.color.r, Managers.windowManager.blockScreen.color.g, Managers.windowManager.blockScreen.color.b, Managers.windowManager.blockScreen.color.a + smoothness);
                yield return new WaitForSeconds(0.01f);
            }
            yield return new WaitForSeconds(3f);
        }
        else
        {
            Managers.windowManager.blockScreen.color = new Color(Managers.windowManager.blockScreen.color.r, Managers.windowManager.blockScreen.color.g, Managers.windowManager.blockScreen.color.b, 1);
        }
        // An ad is due after a death once level is at least levelToDeathAds and isDeadAdEnabled is
        // set, or after sleep when adEnable is set.
        if ((pauseType == PlayerManager.ActionPauseType.DIE && Managers.playerManager.level >= Managers.playerManager.levelToDeathAds && Managers.playerManager.adScript.isDeadAdEnabled)
            || pauseType == PlayerManager.ActionPauseType.SLEEP && Managers.playerManager.adScript.adEnable)
        {
            // This window and the block screen are hidden before the ad loads, with this window as
            // the ad window's callback. blockScreenOn stays true, so the later Open finishes the
            // pause.
            if (Managers.playerManager.adScript.adPause)
            {
                StopAnimations();
                Managers.windowManager.windowAd.Open(this);

                Managers.soundManager.MainSound(false);

                this.gameObject.SetActive(false);
                Managers.windowManager.blockScreen.gameObject.SetActive(false);
                Managers.playerManager.adScript.AdLoad();

                while (Managers.playerManager.adScript.adPause)
                {
                    yield return null;
                }
            }
            else
            {
                StartCoroutine(BlockScreenOff());
            }
        }
        else
        {
            // A death past the level threshold with death ads off is counted in adsCount, and
            // CheckAdsEnable then rechecks whether ads should turn on.
            if (pauseType == PlayerManager.ActionPauseType.DIE && Managers.playerManager.level >= Managers.playerManager.levelToDeathAds && !Managers.playerManager.adScript.isDeadAdEnabled)
            {
                Managers.playerManager.adScript.adsCount++;
                Managers.playerManager.adScript.CheckAdsEnable();
            }
            StartCoroutine(BlockScreenOff());
        }
    }

    /// <summary>
    /// Ends a pause. Most paths refresh the house, respawn a dead player, snap the camera to its
    /// orbit target and fade the block screen out by 0.01 every 0.01 s. Sleeping is cleared for
    /// sleep and death only after the fade.
    /// </summary>
    public IEnumerator BlockScreenOff()
    {
        // When CheckSeason passes during sleep inside the house, the player wakes and the block is
        // dropped without a fade. The season scene is then loaded and the rest is skipped.
        if (Managers.seasonManager.CheckSeason() && pauseType == PlayerManager.ActionPauseType.SLEEP && Managers.playerManager.insideHouse)
        {
            Managers.playerManager.sleeping = false;
            if (Managers.playerManager.house != null)
            {
                Managers.playerManager.house.HouseStateUpdate();
            }
            Camera.main.transform.position = Managers.playerManager.orbitCamera.target.position;
            Camera.main.transform.rotation = Managers.playerManager.orbitCamera.target.rotation;
            Managers.windowManager.blockScreen.gameObject.SetActive(false);
            blockAdviceObj.SetActive(false);
            blockScreenOn = false;
            Managers.seasonManager.LoadSeasonScene(true);
            yield break;
        }

        Managers.windowManager.blockScreen.gameObject.SetActive(true);
        // The caption is hidden first so only the plain screen fades out.
        blockScreenText.gameObject.transform.parent.gameObject.SetActive(false);
        if (pauseType == PlayerManager.ActionPauseType.DIE || pauseType == PlayerManager.ActionPauseType.SLEEP)
        {
            if (Managers.playerManager.house != null)
            {
                Managers.playerManager.house.HouseStateUpdate();
            }
        }
        // Either a health of zero or below, or the isDead flag, is enough to respawn.
        if (Managers.playerManager.curHealth <= 0 || Managers.playerManager.isDead)
        {
            Managers.playerManager.playerScript.Respawn();
        }
        if (pauseType == PlayerManager.ActionPauseType.TAKE_CHILD)
        {
            // With no nest, the special button is hidden and set to DISABLE. The house is then
            // updated without a null check, so this path expects a house to exist.
            if (!Managers.playerManager.house.haveNest)
            {
                Managers.windowManager.specialButtonState = WindowManager.SpecialButtonState.DISABLE;
                Managers.windowManager.specialButton.SetActive(false);
            }
            Managers.playerManager.house.HouseStateUpdate();
        }

        // The camera is placed before the fade so the revealed view is already correct.
        Camera.main.transform.position = Managers.playerManager.orbitCamera.target.position;
        Camera.main.transform.rotation = Managers.playerManager.orbitCamera.target.rotation;

        float smoothness = 0.01f;
        while (Managers.windowManager.blockScreen.color.a > 0)
        {
            Managers.windowManager.blockScreen.color = new Color(Managers.windowManager.blockScreen.color.r, Managers.windowManager.blockScreen.color.g, Managers.windowManager.blockScreen.color.b, Managers.windowManager.blockScreen.color.a - smoothness);
            yield return new WaitForSeconds(0.01f);
        }

        // Clearing sleeping only after the fade keeps the player paused while the screen is still
        // dark.
        if (pauseType == PlayerManager.ActionPauseType.DIE || pauseType == PlayerManager.ActionPauseType.SLEEP)
        {
            Managers.playerManager.sleeping = false;
        }

        Managers.windowManager.blockScreen.gameObject.SetActive(false);
        blockAdviceObj.SetActive(false);
        blockScreenOn = false;
    }

    // HELP
    public void QuestHelpOpen() // Open Quest
    {
        Managers.soundManager.MainSound(false);
        Managers.soundManager.PlayAudioClip(SoundIndex.MENU_CLICK);

        StopAnimations();

        Managers.windowManager.windowQuest.Open(this);
    }

    // AGGRO
    public void Aggro()
    {
        // Stops the running aggro coroutine so two fades never fight over the text alpha.
        // AggroTextCor resets alpha to 0 at its start.
        if (curAggroText != null)
        {
            StopCoroutine(curAggroText);
        }

        curAggroText = StartCoroutine(AggroTextCor());
    }


    /// <summary>
    /// Fades the red text in by 0.05 every 0.05 s (20 steps), holds it for aggroTextInterval, and
    /// fades it out the same way. It ends by hiding the parent and leaving alpha at 0.
    /// </summary>
    public IEnumerator AggroTextCor()
    {
        aggroText.gameObject.transform.parent.gameObject.SetActive(true);

        float smoothness = 0.05f;

        aggroText.color = new Color(1, 0, 0, 0);
        while (aggroText.color.a < 1)
        {
            aggroText.color = new Color(1, 0, 0, aggroText.color.a + smoothness);
            yield return new WaitForSeconds(0.05f);
        }
        aggroText.color = Color.red;

        float aggroTimer = 0;
        while (aggroTimer < aggroTextInterval)
        {
            aggroTimer++;
            yield return new WaitForSeconds(1);
        }

        while (aggroText.color.a > 0)
        {
            aggroText.color = new Color(1, 0, 0, aggroText.color.a - smoothness);
            yield return new WaitForSeconds(0.05f);
        }
        aggroText.gameObject.transform.parent.gameObject.SetActive(false);
        aggroText.color = new Color(1, 0, 0, 0);
    }

    /// <summary>
    /// Does nothing while the window is inactive. In winter the bar is set to curFreeze/maxFreeze,
    /// e.g. 30/60 gives 0.5. In other seasons it is hidden.
    /// </summary>
    public void FreezeBarUpdate(float speed = 0.5f, bool isInstant = false)
    {
        if (gameObject.activeSelf)
        {
            if (Managers.seasonManager.curSeason == SeasonManager.Season.WINTER)
            {
                freezeBar.IsEnable = true;
                if (!isInstant)
                {
                    freezeBar.SetValueInstant(Managers.playerManager.freezeStats.curFreeze / Managers.playerManager.freezeStats.maxFreeze);
                }
                else
                {
                    freezeBar.SetValueInstant(Managers.playerManager.freezeStats.curFreeze / Managers.playerManager.freezeStats.maxFreeze);
                }
                // curFreeze and 0 are passed to the bar's alarm check as they stand.
                freezeBar.UpdateAlarmAnimation(Managers.playerManager.freezeStats.curFreeze, 0);
            }
            else
            {
                freezeBar.IsEnable = false;
            }
        }
    }

    /// <summary>
    /// The target is curStageProgressValue divided by neededStageProgressValue at index childStage,
    /// so that array needs entries at indexes 1 and 2. Stages other than 1 and 2 change nothing.
    /// </summary>
    public void ChildBarUpdate(bool needSatisfied = false)
    {
        if (Managers.childManager.childStage == 1)
        {
            childBarInside.IsEnable = true;
            float endValue;
            float startValue = childBarInside.mainFillImage.fillAmount;

            endValue = Managers.childManager.curStageProgressValue / Managers.childManager.neededStageProgressValue[Managers.childManager.childStage];

            // A target below the current fill means progress wrapped. The bar first fills to 1,
            // then resets to 0 and calls this method again. Example: fill 0.8, target 0.3 goes 0.8
            // to 1, resets, then 0 to 0.3.
            if (startValue > endValue)
            {
                endValue = 1;
                Managers.windowManager.windowGame.childIconImage.enabled = false;
                childBarInside.SetValueSlowlyBackground(endValue, value => {
                    Managers.windowManager.windowGame.childBarInside.mainFillImage.fillAmount = 0;
                    ChildBarUpdate(needSatisfied);
                }, null, 2);
            }
            else
            {
                Managers.windowManager.windowGame.childIconImage.enabled = false;
                // When the bar reaches its target it hides itself and the need icon is refreshed.
                // The icon stays hidden while the bar moves.
                childBarInside.SetValueSlowlyBackground(endValue, val => {
                    var bar = (UI_Bar)val;
                    bar.IsEnable = false;
                    Managers.windowManager.windowGame.ChildNeedUpdate();
                }, childBarInside, 2);
            }
        }
        if (Managers.childManager.childStage == 2)
        {
            // Inside the house the inside bar is used. A wrap there jumps straight to full and
            // shows the need icon with no reset.
            if (Managers.playerManager.insideHouse)
            {
                childBarInside.IsEnable = true;
                float endValue;
                float startValue = childBarInside.mainFillImage.fillAmount;

                endValue = Managers.childManager.curStageProgressValue / Managers.childManager.neededStageProgressValue[Managers.childManager.childStage];

                if (startValue > endValue)
                {
                    endValue = 1;
                    childBarInside.SetValueInstant(endValue);
                    Managers.windowManager.windowGame.ChildNeedUpdate();
                }
                else
                {
                    Managers.windowManager.windowGame.childIconImage.enabled = false;
                    childBarInside.SetValueSlowlyBackground(endValue, arg => {
                        Managers.windowManager.windowGame.ChildNeedUpdate();
                    }, null, 2);
                }
            }
            else
            {
                // Outside, a visible bar animates to the target over 1 s and then refreshes the
                // icon. A hidden bar is set instantly. A decreasing target leaves either bar
                // unchanged.
                if (childBarOutside.IsEnable)
                {
                    childBarOutside.IsEnable = true;
                    float endValue;
                    float startValue = childBarOutside.mainFillImage.fillAmount;

                    endValue = Managers.childManager.curStageProgressValue / Managers.childManager.neededStageProgressValue[Managers.childManager.childStage];

                    if (startValue > endValue)
                    {

                    }
                    else
                    {
                        childBarOutside.SetValueSlowly(endValue, val => {
                            Managers.windowManager.windowGame.ChildNeedUpdate();
                        }, childBarOutside, 1f);
                    }
                }
                else
                {
                    float startValue = childBarOutside.mainFillImage.fillAmount;

                    float endValue = Managers.childManager.curStageProgressValue / Managers.childManager.neededStageProgressValue[Managers.childManager.childStage];

                    if (startValue > endValue)
                    {

                    }
                    else
                    {
                        childBarOutside.SetValueInstant(endValue);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Takes current over max health; the float cast keeps the ratio fractional, so 30/100 gives
    /// 0.3 rather than 0 when both values are integers. The border alarm starts only if it is not
    /// already playing. Leaving the alarm range samples frame 0 so the border returns to its
    /// resting look before the stop.
    /// </summary>
    public void HealthBarUpdate()
    {
        float endValue = (float)Managers.playerManager.curHealth / Managers.playerManager.maxHealth;

        if (endValue <= percentBorderAlarm)
        {
            if (!healthBorderAnim.isPlaying)
            {
                healthBorderAnim.Play();
            }
        }
        else
        {
            healthBorderAnim.clip.SampleAnimation(healthBorderAnim.gameObject, 0);
            healthBorderAnim.Stop();
        }
        // Smoothing runs only while active, because a coroutine can't start on an inactive
        // GameObject. Open redraws the bar later.
        if (gameObject.activeSelf)
        {
            if (healthBarSmoother != null)
            {
                StopCoroutine(healthBarSmoother);
            }
            healthBarSmoother = StartCoroutine(BarUpdateSmoother(healthBar, healthBarAnim, healthBar.fillAmount, endValue));
        }
    }

    /// <summary>
    /// Same rules as HealthBarUpdate, applied to hunger.
    /// </summary>
    public void HungryBarUpdate()
    {
        float endValue = (float)Managers.playerManager.curHungry / Managers.playerManager.maxHungry;
        if (endValue <= percentBorderAlarm)
        {
            if (!hungryBorderAnim.isPlaying)
            {
                hungryBorderAnim.Play();
            }
        }
        else
        {
            hungryBorderAnim.clip.SampleAnimation(hungryBorderAnim.gameObject, 0);
            hungryBorderAnim.Stop();
        }
        if (gameObject.activeSelf)
        {
            if (hungryBarSmoother != null)
            {
                StopCoroutine(hungryBarSmoother);
            }
            hungryBarSmoother = StartCoroutine(BarUpdateSmoother(hungryBar, hungryBarAnim, hungryBar.fillAmount, endValue));
        }
    }

    /// <summary>
    /// Same alarm rule as health, but the fill is set directly with no smoothing.
    /// </summary>
    public void SleepBarUpdate()
    {
        float endValue = (float)Managers.playerManager.curSleep / Managers.playerManager.maxSleep;
        if (endValue <= percentBorderAlarm)
        {
            if (!sleepBorderAnim.isPlaying)
            {
                sleepBorderAnim.Play();
            }
        }
        else
        {
            sleepBorderAnim.clip.SampleAnimation(sleepBorderAnim.gameObject, 0);
            sleepBorderAnim.Stop();
        }
        sleepBar.fillAmount = endValue;
    }

    /// <summary>
    /// A bar already at or above full is reset to 0 first. A target below the start means a level
    /// was gained: the bar fills to 1 over 0.7 s, clears both images, then fills to the new value
    /// over 0.7 s. Example: 0.9 then 0.2 goes 0.9 to 1, resets, then 0 to 0.2. Other increases take
    /// 1.5 s.
    /// </summary>
    public void EXPBarUpdate()
    {
        if (gameObject.activeSelf)
        {
            float startValue = expBarUI.mainFillImage.fillAmount;

            float endValue = (float)Managers.playerManager.curExp / Managers.playerManager.maxExp;

            if (startValue >= 1)
            {
                Managers.windowManager.windowGame.expBarUI.mainFillImage.fillAmount = 0;
                Managers.windowManager.windowGame.expBarUI.animFillImage.fillAmount = 0;
                startValue = expBarUI.mainFillImage.fillAmount;
            }

            if (startValue > endValue)
            {
                expBarUI.SetValueSlowlyBackground(1, arg => {
                    Managers.windowManager.windowGame.expBarUI.mainFillImage.fillAmount = 0;
                    Managers.windowManager.windowGame.expBarUI.animFillImage.fillAmount = 0;
                    expBarUI.SetValueSlowlyBackground(endValue, null, null, 0.7f);
                }, null, 0.7f);
            }
            else
            {
                expBarUI.SetValueSlowlyBackground(endValue, null, null, 1.5f);
            }
        }
    }

    // LEVEL
    public void LevelBarUpdate()
    {
        levelText.text = Managers.playerManager.level.ToString();
    }

    /// <summary>
    /// Runs only while active. The localized text at index 11 is formatted with the new level, and
    /// the clip is sampled at frame 0 so it replays from the start. LevelUpState hides the panel
    /// once the clip stops.
    /// </summary>
    public void LevelUp()
    {
        if (gameObject.activeSelf)
        {
            levelUpPanel.SetActive(true);
            levelUpPanel.GetComponentInChildren<Text>().text = string.Format(LanguageScript.dynamicTexts[Managers.windowManager.windowSettings.curLanguage, 11], Managers.playerManager.level);
            levelUpAnim.clip.SampleAnimation(levelUpAnim.gameObject, 0);
            levelUpAnim.Play();
            levelUpCor = StartCoroutine(LevelUpState());
        }
    }

    IEnumerator LevelUpState()
    {
        while (levelUpAnim.isPlaying)
        {
            yield return null;
        }
        levelUpPanel.SetActive(false);
    }

    // ENEMY STATS
    public void EnemyBarUpdate()
    {
        // A rise in health, such as a new target, is written straight into the main bar. Only a
        // drop is animated, with the main bar jumping down and the trailing image shrinking.
        float curHp = Managers.playerManager.aiTarget.curHealth;
        float maxHp = Managers.playerManager.aiTarget.maxHealth;
        if (curHp / maxHp > enemyHealthBar.fillAmount)
        {
            enemyHealthBar.fillAmount = curHp / maxHp;
        }

        if (gameObject.activeSelf)
        {
            if (enemyHealthBarSmoother != null)
            {
                StopCoroutine(enemyHealthBarSmoother);
            }
            enemyHealthBarSmoother = StartCoroutine(BarUpdateSmoother(enemyHealthBar, enemyHealthBarAnim, enemyHealthBar.fillAmount, curHp / maxHp));
        }
    }

    // COROUTINES
    IEnumerator BarUpdateSmoother(Image main, Image anim, float startFill, float endFill, int speed = 50)
    {
        // -1 marks that no wrap is pending; fill targets are never negative.
        float onEnd = -1;

        // For the exp and child progress images a fall counts as a wrap. The bar fills to 1,
        // clears both images, then a new smoother runs from 0 to the original target and its
        // handle is stored.
        if (main == expBar || main == childProgressImage)
        {
            if (startFill > endFill)
            {
                onEnd = endFill;
                endFill = 1;
            }
        }

        if (startFill < endFill)
        {
            anim.fillAmount = endFill;
            main.fillAmount = startFill;

            float step = (anim.fillAmount - main.fillAmount) / speed;
            while (main.fillAmount + step <= anim.fillAmount)
            {
                main.fillAmount += step;
                yield return new WaitForSeconds(0.01f);
            }

            main.fillAmount = anim.fillAmount;

            if (onEnd != -1)
            {
                main.fillAmount = 0;
                anim.fillAmount = 0;

                endFill = onEnd;

                if (main == expBar)
                {
                    expBarSmoother = StartCoroutine(BarUpdateSmoother(main, anim, main.fillAmount, endFill, 50));
                }
                if (main == childProgressImage)
                {
                    childBarSmoother = StartCoroutine(BarUpdateSmoother(main, anim, main.fillAmount, endFill, 50));
                }
            }
        }
        else
        {
            main.fillAmount = endFill;
            anim.fillAmount = startFill;

            float step = (anim.fillAmount - main.fillAmount) / 50;
            while (anim.fillAmount - step >= main.fillAmount)
            {
                anim.fillAmount -= step;
                yield return new WaitForSeconds(0.01f);
            }

            anim.fillAmount = main.fillAmount;
        }
    }

    /// <summary>
    /// Border and quest-help animations are reset to their first frame. The level-up animation
    /// instead jumps to its last frame, and its waiting coroutine is stopped only while the
    /// animation plays. The level-up panel and aggro text are hidden in every case.
    /// </summary>
    private void StopAnimations()
    {
        if (healthBorderAnim.isPlaying)
        {
            healthBorderAnim.clip.SampleAnimation(healthBorderAnim.gameObject, 0);
            healthBorderAnim.Stop();
        }

        if (hungryBorderAnim.isPlaying)
        {
            hungryBorderAnim.clip.SampleAnimation(hungryBorderAnim.gameObject, 0);
            hungryBorderAnim.Stop();
        }

        if (sleepBorderAnim.isPlaying)
        {
            sleepBorderAnim.clip.SampleAnimation(sleepBorderAnim.gameObject, 0);
            sleepBorderAnim.Stop();
        }

        if (questHelpOpenAnimation.isPlaying)
        {
            questHelpOpenAnimation.clip.SampleAnimation(questHelpOpenAnimation.gameObject, 0);
            questHelpOpenAnimation.Stop();
        }

        if (levelUpAnim.isPlaying)
        {
            levelUpAnim.clip.SampleAnimation(levelUpAnim.gameObject, levelUpAnim.clip.length);
            levelUpAnim.Stop();
            StopCoroutine(levelUpCor);
        }
        levelUpPanel.SetActive(false);

        aggroText.gameObject.transform.parent.gameObject.SetActive(false);
    }

    /// <summary>
    /// Rebuilds quest texts only when a quest is active. Progress reads like 3/10, and the name
    /// comes from questNames by language and helpImageId.
    /// </summary>
    public void OnLanguageChange()
    {
        if (Managers.questManager.questSpawner.curQuest != null)
        {
            questProgress.text = Managers.questManager.questSpawner.curQuest.curQuestProgress + "/" + Managers.questManager.questSpawner.curQuest.neededQuestProgress;
            questName.text = LanguageScript.questNames[Managers.windowManager.windowSettings.curLanguage, Managers.questManager.questSpawner.curQuest.helpImageId];
        }
    }

    // CHILD
    public void ExpButton()
    {
        // Grants a fixed 100 experience.
        Managers.playerManager.ExpGain(100);
    }

    public void ChildCallButton()
    {
        // These child buttons only broadcast events through Messenger; the listeners registered
        // for each event do the work.
        Messenger.Broadcast(GameEvent.CHILD_CALL_BUTTON);
    }

    public void ChildEatButton()
    {
        Messenger.Broadcast(GameEvent.CHILD_EAT_BUTTON);
    }


    public void ChildSpecialButton()
    {
        Messenger.Broadcast(GameEvent.CHILD_SPECIAL_BUTTON);
    }

    public void ChildUncallButton()
    {
        Messenger.Broadcast(GameEvent.CHILD_UNCALL_BUTTON);
    }

    public void ChangeChildNeed(ChildNeedsScript.ChildNeed curNeed)
    {
        curNeed = (ChildNeedsScript.ChildNeed)(((int)curNeed + 1) % 3);
    }

    /// <summary>
    /// Marks the player as sleeping and shows the grow-screen block. ChildReleaseEnd undoes both in
    /// the reverse order.
    /// </summary>
    public void ChildRelease()
    {
        Managers.playerManager.sleeping = true;
        childGrowScreenBlock.gameObject.SetActive(true);
    }

    public void ChildReleaseEnd()
    {
        childGrowScreenBlock.gameObject.SetActive(false);
        Managers.playerManager.sleeping = false;
    }


    // TEST
    public void ChildProgressButton(float value)
    {
        // Passes the value to the child's stage progress with false as the second argument.
        Managers.childManager.AddStageProgress(value, false);
    }

    public void SeasonProgressButton(float value)
    {
        // Adds the value, in minutes, directly to the current season's cooldown.
        Managers.seasonManager.curSeason_Cooldown_Mins += value;
    }

    public void SleepProgressButton(int value)
    {
        // The result is clamped to 0..maxSleep, then the bar is redrawn. Example: 90 + 20 with max
        // 100 gives 100.
        Managers.playerManager.curSleep = Mathf.Clamp(Managers.playerManager.curSleep + value, 0, Managers.playerManager.maxSleep);
        Managers.windowManager.windowGame.SleepBarUpdate();
    }

    /// <summary>
    /// Returns early when there is no needs script, the need is NONE, or no icon is set. Otherwise
    /// the sprite is indexed by the need's enum value, so childNeedSprites must follow ChildNeed's
    /// order.
    /// </summary>
    public void ChildNeedUpdate()
    {
        if (Managers.childManager.needsScript == null || Managers.childManager.needsScript.curNeed == ChildNeedsScript.ChildNeed.NONE || Managers.windowManager.windowGame.childIconImage == null)
        {
            return;
        }
        Image image = Managers.windowManager.windowGame.childIconImage;
        image.sprite = Managers.windowManager.windowGame.childNeedSprites[(int)Managers.childManager.needsScript.curNeed];
        image.enabled = true;
    }
}
