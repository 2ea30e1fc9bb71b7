/*
 * Runs a quest to eat until hunger reaches a target scaled from its starting level. Init computes
 * the target and starts SatietyState, which checks the player's hunger every second. EAT events
 * also re-check immediately. Either path clears the readout and reports completion: an EAT event
 * pays 60 experience and the coroutine pays 100. Cancel stops the coroutine before detaching.
 */
using UnityEngine;
using System.Collections;

public class Hungry : MonoBehaviour, IQuest
{
    #region Fields

    private int hungrySatisfies = 0;
    /// <summary>
    /// Fraction of maxHungry to reach, always between 0.5 and 1.
    /// </summary>
    private float questHungryVal;

    #endregion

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

    #region Public Methods

    public void Init()
    {
        helpImageId = 3;
        completed = false;
        curQuestProgress = Managers.playerManager.curHungry;
        // With a maxHungry of 100 and a curHungry of 20, the fraction is 0.2 + 0.5 = 0.7, so the
        // target is (int)(100 * 0.7) = 70. Because IsSatisfies requires 30 percent or less, a
        // fresh start gives a fraction from 0.5 to 0.8.
        this.questHungryVal = Mathf.Clamp((float)Managers.playerManager.curHungry / (float)Managers.playerManager.maxHungry + 0.5f, 0.5f, 1f);
        neededQuestProgress = (int)(Managers.playerManager.maxHungry * questHungryVal);
        this.hungrySatisfies = 0;
        // Shown as a percentage of the target: 20 / 70 * 100 = 28.57, truncated to 28 and
        // displayed as "28/100". The clamp keeps any overshoot at 100.
        Managers.windowManager.windowGame.questProgress.text = ((int)Mathf.Clamp((float)Managers.playerManager.curHungry / (this.questHungryVal * (float)Managers.playerManager.maxHungry) * 100f, 0, 100)).ToString() + "/" + 100; 
        Managers.windowManager.windowGame.questName.text = LanguageScript.questNames[Managers.windowManager.windowSettings.curLanguage, helpImageId];
        StartCoroutine(SatietyState());
    }

    public bool IsSatisfies()
    {
        // Offered when questHelpers[0] is not satisfiable and hunger is at or below 30 percent of
        // its maximum.
        if (!Managers.questManager.questHelpers[0].IsSatisfies() && ((float)Managers.playerManager.curHungry / (float)Managers.playerManager.maxHungry) <= 0.3f)
        {
            return true;
        }
        return false;
    }

    public void EventAction(QuestEvent e, int value1, int value2)
    {
        switch (e)
        {
            case (QuestEvent.EAT):
                {
                    // Reads curHungry from the player manager rather than adding value2, so the
                    // check uses whatever hunger value the manager holds when the event arrives.
                    curQuestProgress = Managers.playerManager.curHungry;
                    this.hungrySatisfies += value2;
                    if (curQuestProgress >= neededQuestProgress)
                    {
                        Managers.windowManager.windowGame.questProgress.text = string.Empty;
                        Managers.playerManager.ExpGain(60);
                        completed = true;
                        Managers.questManager.questSpawner.QuestCompleted(60, true);
                        break;
                    }
                    else
                    {
                        Managers.windowManager.windowGame.questProgress.text = ((int)Mathf.Clamp((float)Managers.playerManager.curHungry / (this.questHungryVal * (float)Managers.playerManager.maxHungry) * 100f, 0, 100)).ToString() + "/" + 100;
                    }
                    break;
                }
        }
    }

    public void Cancel()
    {
        StopAllCoroutines();
        Managers.questManager.questSpawner.curQuest = null;
        Destroy(this.gameObject);
    }

    #endregion

    IEnumerator SatietyState()
    {

        while (true)
        {
            curQuestProgress = Managers.playerManager.curHungry;
            // Same threshold as the EAT path, checked once per second.
            if (curQuestProgress >= neededQuestProgress)
            {
                Managers.windowManager.windowGame.questProgress.text = string.Empty;
                Managers.playerManager.ExpGain(100);
                completed = true;
                Managers.questManager.questSpawner.QuestCompleted(100, true);
                // Ends the coroutine after it reports completion.
                break;
            }
            else
            {
                Managers.windowManager.windowGame.questProgress.text = ((int)Mathf.Clamp((float)Managers.playerManager.curHungry / (this.questHungryVal * (float)Managers.playerManager.maxHungry) * 100f, 0, 100)).ToString() + "/" + 100; 
                yield return new WaitForSeconds(1);
            }
        }
    }
}
