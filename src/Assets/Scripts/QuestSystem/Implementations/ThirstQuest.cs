/*
 * Offers a one-step quest while the player is thirsty and quest helper 0 cannot be satisfied. The
 * first WATER_DRINKED event finishes it with 30 XP.
 */
using UnityEngine;

public class ThirstQuest : MonoBehaviour, IQuest
{
    public bool completed {get; private set;}

    public int helpImageId {get; private set;}
    public int curQuestProgress {get; set;}
    public int neededQuestProgress {get; set;}

    public void Init()
    {
        helpImageId = 16;
        completed = false;
        curQuestProgress = 0;
        neededQuestProgress = 1;
        Managers.windowManager.windowGame.questProgress.text = curQuestProgress + "/" + neededQuestProgress;
        Managers.windowManager.windowGame.questName.text = LanguageScript.questNames[Managers.windowManager.windowSettings.curLanguage, helpImageId];
    }
    public bool IsSatisfies()
    {
        if(Managers.questManager.questHelpers[0].IsSatisfies() == false && Managers.playerManager.thirsty == true)
        {
            return true;
        }
        return false;
    }
    public void EventAction(QuestEvent e, int value1, int value2)
    {
        // Progress is never advanced; the label is cleared and the quest ends directly.
        if(e == QuestEvent.WATER_DRINKED)
        {
            // The same 30 is passed to QuestCompleted, which shows it, scaled, as the reward
            // label.
            Managers.playerManager.ExpGain(30);
            Managers.windowManager.windowGame.questProgress.text = string.Empty;
            completed = true;
            Managers.questManager.questSpawner.QuestCompleted(30);
        }
    }
    public void Cancel()
    {
        Managers.questManager.questSpawner.curQuest = null;
        Destroy(this.gameObject);
    }
}
