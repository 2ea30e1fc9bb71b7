/*
 * Runs a one-step quest that the first SLEEPED event completes, worth 40 XP. It is offered only
 * when quest helper 0 cannot be satisfied, the house nest has durability above zero, and the
 * player's curSleep is below sleepEnableValue.
 */
using UnityEngine;

public class Sleep : MonoBehaviour, IQuest
{
    public bool completed {get; private set;}

    public int helpImageId {get; private set;}
    public int curQuestProgress {get; set;}
    public int neededQuestProgress {get; set;}

    public void Init()
    {
        helpImageId = 2;
        completed = false;
        curQuestProgress = 0;
        neededQuestProgress = 1;
        Managers.windowManager.windowGame.questProgress.text = curQuestProgress + "/" + neededQuestProgress;
        Managers.windowManager.windowGame.questName.text = LanguageScript.questNames[Managers.windowManager.windowSettings.curLanguage, helpImageId];
    }
    public bool IsSatisfies()
    {
        // All three checks must pass; a satisfiable helper 0 blocks this quest.
        if(
            Managers.questManager.questHelpers[0].IsSatisfies() == false && 
            Managers.playerManager.house.nestDurability > 0 && 
            Managers.playerManager.curSleep < Managers.playerManager.sleepEnableValue)
        {
            return true;
        }
        return false;
    }
    public void EventAction(QuestEvent e, int value1, int value2)
    {
        if(e == QuestEvent.SLEEPED)
        {
            // Setting progress to 1 always matches the target of 1, so any SLEEPED event finishes
            // the quest.
            curQuestProgress = 1;
            if(curQuestProgress == neededQuestProgress)
            {
                Managers.playerManager.ExpGain(40);
                Managers.windowManager.windowGame.questProgress.text = string.Empty;
                completed = true;
                Managers.questManager.questSpawner.QuestCompleted(40);
            }
        }
    }
    public void Cancel()
    {
        Managers.questManager.questSpawner.curQuest = null;
        Destroy(this.gameObject);
    }
}
