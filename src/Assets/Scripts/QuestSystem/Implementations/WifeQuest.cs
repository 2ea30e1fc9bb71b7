/*
 * Offers a one-step quest outside winter to a player at or above levelRequiredForWife who has no
 * wife yet, unless quest helper 0 can be satisfied. A HAVE_WIFE event marks it done, awards 100 XP
 * and reports completion to the spawner, which then destroys it.
 */
using UnityEngine;

public class WifeQuest : MonoBehaviour, IQuest
{
    public bool completed {get; private set;}
    
    public int helpImageId {get; private set;}
    public int curQuestProgress {get; set;}
    public int neededQuestProgress {get; set;}

    public void Init()
    {
        helpImageId = 6;
        completed = false;
        curQuestProgress = 0;
        neededQuestProgress = 1;
        Managers.windowManager.windowGame.questProgress.text = curQuestProgress + "/" + neededQuestProgress;
        Managers.windowManager.windowGame.questName.text = LanguageScript.questNames[Managers.windowManager.windowSettings.curLanguage, helpImageId];
    }
    public bool IsSatisfies()
    {
        if(
            Managers.seasonManager.curSeason != SeasonManager.Season.WINTER && 
            Managers.playerManager.level >= Managers.playerManager.levelRequiredForWife && 
            Managers.questManager.questHelpers[0].IsSatisfies() == false &&
            Managers.playerManager.haveWife == false)
        {
            return true;
        }
        return false;
    }
    public void EventAction(QuestEvent e, int value1, int value2)
    {
        if(e == QuestEvent.HAVE_WIFE)
        {
            // Progress jumps straight to the target, so a finished quest reads as 1 of 1.
            curQuestProgress = neededQuestProgress;
            Managers.playerManager.ExpGain(100);
            Managers.windowManager.windowGame.questProgress.text = string.Empty;
            completed = true;
            Managers.questManager.questSpawner.QuestCompleted(100);
        }
    }
    public void Cancel()
    {
        Managers.questManager.questSpawner.curQuest = null;
        Destroy(this.gameObject);
    }
}
