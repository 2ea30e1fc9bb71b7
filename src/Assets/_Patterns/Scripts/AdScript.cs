/*
 * Runs an ad cycle and a rewarded-ad timer. AdPrepare counts seconds up to spawnInterval and then
 * sets adPause. When AdLoad next finds adPause with a zero counter while the player is sleeping,
 * it starts BlockScreen. BlockScreen counts down blockInterval milliseconds on the ad window,
 * measured with Android SystemClock.elapsedRealtime or Environment.TickCount where that fails, and
 * then starts AdPrepare again. Ads are shown through the Android helper, whose callback always
 * reports a finished view. HandleShowResult then grants corn and experience, saves the game and
 * refreshes the menu. A separate coroutine times the rewarded-ad interval and polls whether a
 * rewarded video is ready.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using UnityEngine.Purchasing;


public class AdScript : MonoBehaviour
{
    public bool adPause;
    private bool isRewardedAd;


    // Add additional variables
    public float spawnInterval = 15;
    private float showInterval = 5;
    public bool isDeadAd;
    public bool isDeadAdEnabled;
    public int timeFromSpawnAd;
    /// <summary>
    /// Block duration in milliseconds: 2*60*1000 = 120000, i.e. two minutes.
    /// </summary>
    public float blockInterval = 2*60*1000;
    private float showCooldown;

    public int curAdPoints;
    /// <summary>
    /// Clock reading in milliseconds taken when blocking starts; 0 means not captured yet.
    /// </summary>
    public long startPauseSystemTime;
    private bool tempSleepState;
    public int adPointsNeeded = 30;
    /// <summary>
    /// Picked at random in Start and compared with adsFrequency in CheckAdsEnable.
    /// </summary>
    public int adsCount = 3;
    public int adsFrequency = 3;
    private Coroutine curCoroutine;
    public bool adEnable = true;

    #region AndroidTimer

    /// <summary>
    /// Handle to android.os.SystemClock; it stays null where construction throws, and the timing
    /// methods then fall back to Environment.TickCount.
    /// </summary>
    private AndroidJavaObject jo;

    #endregion

    private void Start()
    {
        // Random.Range with int bounds excludes the maximum, so this yields 1, 2 or 3.
        adsCount = UnityEngine.Random.Range(1, 4);
        CheckAdsEnable();
        #region AndroidJavaClass

        try
        {
            jo = new AndroidJavaObject("android.os.SystemClock");
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
        #endregion
    }

    public void CheckAdsEnable()
    {
        // With adsFrequency 3, only adsCount 3 turns the ad off; 1 or 2 leave a remainder and turn
        // it on.
        if (adsCount % adsFrequency == 0)
        {
            isDeadAdEnabled = false;
        }
        else
        {
            isDeadAdEnabled = true;
        }
    }

    public void AdInit()
    {
        #region AndroidJavaClass

        try
        {
            if (jo == null)
            {
                jo = new AndroidJavaObject("android.os.SystemClock");
            }

            // elapsedRealtime counts milliseconds since boot, which matches the unit of
            // blockInterval.
            startPauseSystemTime = jo.CallStatic<long>("elapsedRealtime");
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
            startPauseSystemTime = Environment.TickCount;
        }

        #endregion
    }

    IEnumerator BlockScreen()
    {
        #region AndroidJavaClass

        // Keeps a start time already set by AdInit, so the countdown measures from that point.
        if (startPauseSystemTime == 0)
        {
            try
            {
                if (jo == null)
                {
                    jo = new AndroidJavaObject("android.os.SystemClock");
                }

                startPauseSystemTime = jo.CallStatic<long>("elapsedRealtime");
            }
            catch (Exception e)
            {
                Debug.Log(e.Message);
                startPauseSystemTime = Environment.TickCount;
            }
        }

        timeFromSpawnAd = 0;
        #endregion
        while (adPause)
        {
            if (Managers.windowManager.windowAdObject.activeSelf)
            {
                long curTime = ElapsedTime();
                // Remaining time in milliseconds, e.g. 120000 - 35000 = 85000, which becomes 85
                // seconds after the division below.
                long passingTime = (long)Managers.playerManager.adScript.blockInterval - curTime;
                passingTime /= 1000; //Convert to seconds
                // When the countdown runs out, the current ad is dismissed; the loop only ends
                // once adPause turns false.
                if (passingTime <= 0)
                {
                    Managers.windowManager.windowAd.DestroyCurAd();
                }

                // Splits seconds into minutes and remainder: 85 seconds shows as "1:25".
                long passingMinutes = passingTime / 60;
                passingTime -= passingMinutes * 60;
                Managers.windowManager.windowAd.adTime.text = $"{passingMinutes}:{passingTime}";
            }
            yield return new WaitForSeconds(1);

        }

        // Clears the pause state and the start time, then starts counting toward the next ad.
        adPause = false;
        startPauseSystemTime = 0;
        StartCoroutine(AdPrepare());
    }

    public void AdShow()
    {
        isRewardedAd = true;
        tempSleepState = Managers.playerManager.sleeping;
        // The callback ignores its message and always reports a finished view, which
        // HandleShowResult handles as rewarded because of the flag set above.
        MonoSingleton<CallAndroidHelper>.instance.CallAndroid("200", (msg) =>
        {
            HandleShowResult(ShowResult.Finished);
        });
    }

    public void RewardedAdShow()
    {
        // Outside the menu, time is resumed for the ad; the Finished branch sets the time scale
        // back to 0.
        if (Managers.windowManager.levelName != "Menu")
            Time.timeScale = 1f;
        AdShow();
    }

    public void AdLoad()
    {
        if (!adEnable)
        {
            if (curCoroutine != null)
                StopCoroutine(curCoroutine);
            return;
        }
        // A zero counter while paused means AdPrepare has just finished; blocking starts only
        // while the player is sleeping.
        if (timeFromSpawnAd == 0 && adPause)
        {
            if (Managers.playerManager.sleeping)
                StartCoroutine(BlockScreen());
        }
        else
        {

            // Only one AdPrepare countdown runs at a time; AdPrepare clears curCoroutine when it
            // ends.
            if (curCoroutine == null)
                curCoroutine = StartCoroutine(AdPrepare());
        }
    }

    private long ElapsedTime()
    {
        #region AndroidJavaClass

        try
        {
            if (jo == null)
            {
                jo = new AndroidJavaObject("android.os.SystemClock");
            }

            long timeNow = jo.CallStatic<long>("elapsedRealtime");
            // A reading below the stored start moves the start to 1, so the result becomes roughly
            // the raw clock value and is not negative.
            if (timeNow - startPauseSystemTime < 0)
                startPauseSystemTime = 1;
            return timeNow - startPauseSystemTime;
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
            return (Environment.TickCount - startPauseSystemTime);
        }  
        #endregion

    }

    IEnumerator AdPrepare()
    {
        // The loop runs while the counter is at most spawnInterval, so with 15 it waits 16 times,
        // about 16 seconds, unless adPause is set first.
        while (timeFromSpawnAd <= spawnInterval && !adPause)
        {
            timeFromSpawnAd++;
            yield return new WaitForSeconds(1);
        }

        timeFromSpawnAd = 0;
        adPause = true;
        curCoroutine = null;
    }

    #region Rewarded

    public long rewardedStartTimer;
    public bool rewardedEnable;
    public bool adsChecked = false;
    /// <summary>
    /// Interval in minutes, multiplied by 60*1000 in CheckRewardedState: 120 minutes, i.e.
    /// 7,200,000 ms.
    /// </summary>
    public long rewardedInterval = 2*60;
    public long minsLeft;
    
    IEnumerator RewardedAdsState()
    {
        while (true)
        {
            if (rewardedStartTimer == 0)
            {
                // A zero timer is started from the current time in milliseconds.
                rewardedStartTimer = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
            }

            if (Managers.windowManager.windowAd.gameObject.activeSelf)
            {
                Managers.windowManager.windowAd.UpdateState();
            }

            // Readiness is polled until the first time it succeeds, and the menu is refreshed once
            // at that point.
            if (adsChecked == false)
            {
                if (Advertisement.IsReady("rewardedVideo"))
                {
                    adsChecked = true;
                    Managers.windowManager.windowMenu.UpdateState();
                }
            }
            yield return new WaitForSeconds(1);
        }
    }

    public void CheckRewardedState()
    {
        // Example: with the timer started 30 minutes ago, 1,800,000 ms have passed, which is short
        // of 7,200,000, so the else branch runs.
        if (DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond >= rewardedStartTimer + rewardedInterval * 60 * 1000)
        {
            rewardedEnable = true;
        }
        else
        {
            long MsecondsLeft = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond - rewardedStartTimer; // left time in ms 
            // Continuing the example: (7,200,000 - 1,800,000) / 1000 = 5400 seconds, which gives
            // minsLeft = 90.
            MsecondsLeft = (rewardedInterval * 60 * 1000 - MsecondsLeft)/1000; // left time in sec

            if (MsecondsLeft < 0)
            {
                rewardedStartTimer = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
                MsecondsLeft = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond - rewardedStartTimer; // left time in ms 
                MsecondsLeft = (rewardedInterval * 60 * 1000 - MsecondsLeft)/1000; // left time in sec
            }

            long mins = MsecondsLeft / 60;
            minsLeft = mins;
            MsecondsLeft -= mins * 60;
            long hours = mins / 60;
            mins -= hours * 60;


        }
    }

    public void StartRewarder()
    {
        // Without saved data, the timer is cleared so RewardedAdsState starts it from now.
        if (Managers.playerManager.haveData == false)
            rewardedStartTimer = 0;
        StartCoroutine(RewardedAdsState());
    }
    #endregion

    private void OnAdShown(string msg)
    {
        HandleShowResult(ShowResult.Finished);
    }

    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                {
                    Debug.Log("The ad was successfully shown.");
                    // Every finished view is counted toward the analytics ad rate.
                    Managers.playerManager.analyticsScript.adViews++;
                    if (isRewardedAd)
                    {
                        // A rewarded view restores the sleep state saved in AdShow, grants fixed
                        // rewards and pauses time again.
                        Managers.playerManager.sleeping = tempSleepState;
                        Debug.Log("Rewarded successfull");
                        Managers.playerManager.AddCorn(20);
                        Managers.playerManager.ExpGain(100);
                        Time.timeScale = 0;
                    }
                    else
                    {
                        // The other path wakes the player, grants half the configured
                        // advertisement rewards and closes the ad window.
                        Managers.playerManager.sleeping = false;
                        Managers.playerManager.AddCorn(Managers.playerManager.acornForAdvertisement / 2);
                        Managers.playerManager.ExpGain(Managers.playerManager.expForAdvertisement / 2);
                        Managers.windowManager.windowAd.DestroyCurAd();
                    }

                    Managers.playerManager.UpdateTotalCorn();
                    Managers.windowManager.windowMenu.cornAmountText.text =
                        $" x {Managers.playerManager.totalCornAmount}";
                    Managers.windowManager.windowMenu.goldCornAmountText.text =
                        $" {Managers.playerManager.curGoldCorns}/{Managers.playerManager.maxGoldCorns}";
                    Managers.windowManager.windowMenu.levelText.text = Managers.playerManager.level.ToString();

                    // Saving happens after the rewards are applied, so the new totals are stored.
                    Managers.playerManager.SaveGame();
                    break;
                }
            case ShowResult.Skipped:
                {
                    // A skipped or failed rewarded view grants nothing; it only pauses time,
                    // clears the flag and restores the sleep state.
                    if (isRewardedAd)
                    {
                        Time.timeScale = 0;
                        isRewardedAd = false;
                        Managers.playerManager.sleeping = tempSleepState;
                    }
                    Debug.Log("The ad was skipped before reaching the end.");
                    break;
                }
            case ShowResult.Failed:
                {
                    if (isRewardedAd)
                    {
                        Time.timeScale = 0;
                        isRewardedAd = false;
                        Managers.playerManager.sleeping = tempSleepState;
                    }

                    Debug.Log("The ad failed to be shown.");
                    break;
                }
        }
    }
}
