/*
 * Keeps per-session play statistics, saves them to a JSON file between runs and sends them as one
 * Unity Analytics custom event once a reporting period of sessionTime hours has passed since the
 * period started. Start restores any saved counters and immediately calls SendAnalytics, and a
 * coroutine adds an FPS sample and one game minute every 60 seconds. Other scripts raise deaths,
 * foodCollected, adViews and questsCompleted directly. SendAnalytics runs again on quit and on
 * pause, and either reports and resets everything or writes the current totals back to the file.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Analytics;

public class AnalyticsScript : MonoBehaviour
{
    /// <summary>
    /// Length of the reporting period in hours; 24 becomes 86400 seconds in the check in
    /// SendAnalytics.
    /// </summary>
    public float sessionTime = 24;

    /// <summary>
    /// Start of the current reporting period, in DateTime ticks.
    /// </summary>
    private long startTimerValue;
    [SerializeField]
    private DG_FPS fpsScript;

    public float fpsSummary;
    public int fpsCount;
    public float minsGame;
    public int deaths;
    public int foodCollected;
    public int adViews;
    public int questsCompleted;
    
    /// <summary>
    /// Mirror of the counters used only for JsonUtility round-trips to the data file.
    /// </summary>
    [System.Serializable]
    public class AnalyticsData
    {
        public long startTimerValue;
        public float fpsSummary;
        public int fpsCount;
        public float minsGame;
        public int deaths;
        public int foodCollected;
        public int adViews;
        public int questsCompleted;
    }

    
    void Start()
    {
        StartCoroutine(CounterFps());
        if (File.Exists(Application.persistentDataPath + "analyticsData.dat"))
        {
            AnalyticsData data = new AnalyticsData();
            try
            {
                // A null parse result falls back to an empty record, whose zero startTimerValue
                // makes the period already elapsed.
                data = JsonUtility.FromJson<AnalyticsData>(File.ReadAllText(Application.persistentDataPath + "analyticsData.dat")) ?? new AnalyticsData();
            }
            catch (System.ArgumentException)
            {
                // A malformed file leaves all counters at zero and starts a new period now.
                data.startTimerValue = System.DateTime.Now.Ticks;
            }

            startTimerValue = data.startTimerValue;
            fpsSummary = data.fpsSummary;
            fpsCount = data.fpsCount;
            minsGame = data.minsGame;
            deaths = data.deaths;
            foodCollected = data.foodCollected;
            adViews = data.adViews;
            questsCompleted = data.questsCompleted;

            // Either reports right away if the saved period has expired, or rewrites the file with
            // the restored values.
            SendAnalytics();
        }
        else
        {
            startTimerValue = System.DateTime.Now.Ticks;
        }
    }

    IEnumerator CounterFps()
    {
        while (true)
        {
            // FPS is sampled only while the game window is visible, but minsGame still grows every
            // minute.
            if (Managers.windowManager.windowGame.gameObject.activeSelf)
            {
                // Samples are capped at 60, so a reading of 90 adds 60 and a reading of 45 adds
                // 45.
                if (fpsScript.fps < 60)
                {
                    fpsSummary += fpsScript.fps;
                }
                else
                {
                    fpsSummary += 60;
                }
                
                fpsCount++;
            }
            // The first sample is taken at startup, before the first wait.
            yield return new WaitForSeconds(60);
            minsGame++;
        }
    }

    void SendAnalytics()
    {
        // Both sides are in whole seconds: with sessionTime 24 and a period starting at second T,
        // the event is sent once the current second is at least T + 86400.
        if ((int) (sessionTime*60*60) + startTimerValue/System.TimeSpan.TicksPerSecond <= System.DateTime.Now.Ticks/System.TimeSpan.TicksPerSecond)
        {
            // Zero samples give an average of 0 instead of dividing by zero.
            float fpsAverage = fpsCount <= 0 ? 0 : fpsSummary / fpsCount;

            string eventName = "Game data";
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict.Add("Game time (mins) ", minsGame);
            dict.Add("FPS Average ", fpsAverage);
            // Rates are per game minute, e.g. 6 deaths over 30 minutes gives 0.2; zero minutes
            // report 0.
            dict.Add("Deaths/Game time (min.) ", minsGame > 0 ? deaths / minsGame : 0f);
            dict.Add("Collected food/Game time (min.)", minsGame > 0 ? foodCollected / minsGame : 0f);
            dict.Add("Ad views/Game time (min.)", minsGame > 0 ? adViews / minsGame : 0f);
            dict.Add("Quest completed/Game time (min.)", minsGame > 0 ? questsCompleted / minsGame : 0f);
            
            Analytics.CustomEvent(eventName, dict);
            // Removing the file stops the next Start from restoring counters that were already
            // reported.
            if (File.Exists(Application.persistentDataPath + "analyticsData.dat"))
            {
                File.Delete(Application.persistentDataPath + "analyticsData.dat");
            }

            // Starts a new period from now with every counter cleared.
            startTimerValue = System.DateTime.Now.Ticks;
            fpsSummary = 0;
            fpsCount = 0;
            minsGame = 0;
            adViews = 0;
            questsCompleted = 0;
            foodCollected = 0;
            deaths = 0;


            Debug.Log("Analytics data sended");
        }

        else
        {
            // The period is still running, so the totals are saved and picked up by the next
            // Start.
            AnalyticsData data = new AnalyticsData();
            data.fpsSummary = fpsSummary;
            data.fpsCount = fpsCount;
            data.startTimerValue = startTimerValue;
            data.minsGame = minsGame;
            data.deaths = deaths;
            data.foodCollected = foodCollected;
            data.adViews = adViews;
            data.questsCompleted = questsCompleted;
            
            PlayerPrefs.SetInt("Analytics_startTimerValue", 1);
            
            File.WriteAllText(Application.persistentDataPath + "analyticsData.dat", JsonUtility.ToJson(data));
        }
    }
    
    /// <summary>
    /// Quitting and pausing are the points at which the counters get saved or sent.
    /// </summary>
    void OnApplicationQuit()
    {
        SendAnalytics();
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            SendAnalytics();
        }
    }
}
