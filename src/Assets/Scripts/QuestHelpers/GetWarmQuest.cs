/*
 * Runs a winter quest to warm back up, tracking the player's freeze value by polling rather than
 * by reacting to events. Init takes the current and maximum freeze as progress and target and
 * starts QuestState. Every 0.3 seconds QuestState refreshes a percentage readout, and once the
 * current value reaches the maximum it grants 100 experience and reports completion. Cancel stops
 * that coroutine before detaching the quest.
 */
using UnityEngine;
using System.Collections;

public class GetWarmQuest : MonoBehaviour, IQuest
{
    #region Properties

    public bool completed
    {
        get;
        private set;
    }

    public int helpImageId
    {
        get;
        private set;
    }

    public int curQuestProgress
    {
        get;
        set;
    }

    public int neededQuestProgress
    {
        get;
        set;
    }

    #endregion

    #region Fields

    private int requiredLevel = 10;

    #endregion

    #region Public Methods

    public void Init()
    {
        helpImageId = 20;
        completed = false;
        curQuestProgress = (int)Managers.playerManager.freezeStats.curFreeze;
        neededQuestProgress = (int)Managers.playerManager.freezeStats.maxFreeze;
        // Shown as a percentage. A curFreeze of 45 out of a maxFreeze of 150 gives (int)(0.3 *
        // 100) = 30, displayed as "30/100".
        Managers.windowManager.windowGame.questProgress.text = (int)((float)curQuestProgress / (float)neededQuestProgress*100) + "/" + 100; 
        StartCoroutine(QuestState());
        Managers.windowManager.windowGame.questName.text = LanguageScript.questNames[Managers.windowManager.windowSettings.curLanguage, helpImageId];
    }

    public bool IsSatisfies()
    {
        // Offered only in winter, when questHelpers[0] is not satisfiable and freeze is below 30
        // percent of its maximum.
        if (!Managers.questManager.questHelpers[0].IsSatisfies() && Managers.seasonManager.curSeason == SeasonManager.Season.WINTER && (Managers.playerManager.freezeStats.curFreeze / Managers.playerManager.freezeStats.maxFreeze) < 0.3f)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Left empty, because progress comes only from QuestState polling.
    /// </summary>
    public void EventAction(QuestEvent e, int value1, int value2)
    {
    }

    IEnumerator QuestState()
    {
        while (true)
        {
            curQuestProgress = (int)Managers.playerManager.freezeStats.curFreeze;
            // Both values are truncated to int, so completion needs the whole part of curFreeze to
            // reach the whole part of maxFreeze.
            if (curQuestProgress < neededQuestProgress)
            {
                Managers.windowManager.windowGame.questProgress.text = (int)((float)curQuestProgress / (float)neededQuestProgress * 100f) + "/" + 100;
                yield return new WaitForSeconds(0.3f);
            }
            else
            {
                Managers.playerManager.ExpGain(100);
                Managers.windowManager.windowGame.questProgress.text = string.Empty;
                completed = true;
                Managers.questManager.questSpawner.QuestCompleted(100, true);
                // Leaving the loop ends the coroutine, so completion is reported once.
                break;
            }
        }
    }

    public void Cancel()
    {
        // Stops polling at once, so QuestState cannot report completion before Destroy takes
        // effect at the end of the frame.
        StopAllCoroutines();
        Managers.questManager.questSpawner.curQuest = null;
        Destroy(this.gameObject);
    }

    #endregion

}
