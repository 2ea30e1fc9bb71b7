/*
 * Offers a one-step quest that ends as soon as an ICE_CORN_FINDED event arrives, granting 100 XP.
 * It is eligible only outside summer, only while curIceCorns is below maxIceCorns, and only while
 * gpScript reports authenticated. The achievement map must also be loaded, with a fixed entry
 * below 100 percent.
 */
using UnityEngine;
using UnityEngine.UI;

public class IceCornQuest : MonoBehaviour, IQuest
{
    public bool completed {get; private set;}
    private int requiredLevel = 1;
    private int[] requireComplete = {0};

    public int curQuestProgress {get; set;}
    public int neededQuestProgress {get; set;}
    public int helpImageId {get; private set;}

    public void Init()
    {
        helpImageId = 22;
        completed = false;
        curQuestProgress = 0;
        neededQuestProgress = 1;
        Managers.windowManager.windowGame.questProgress.text = curQuestProgress + "/" + neededQuestProgress;
        Managers.windowManager.windowGame.questName.text = LanguageScript.questNames[Managers.windowManager.windowSettings.curLanguage, helpImageId];
    }
    public bool IsSatisfies()
    {
        // The && chain is evaluated left to right and stops at the first false, so achieves is
        // tested for null before it is indexed; this order has to be kept.
        if(Managers.questManager.questHelpers[requireComplete[0]].IsSatisfies() == false &&
            Managers.seasonManager.curSeason != SeasonManager.Season.SUMMER && 
            Managers.itemManager.curIceCorns < Managers.itemManager.maxIceCorns &&
            Managers.playerManager.gpScript.authenticated &&
            Managers.playerManager.achieveScript.achieves != null && 
            Managers.playerManager.achieveScript.achieves["ACHIEVEMENT_ID_PLACEHOLDER"].percentCompleted != 100)
        {
            return true;
        }
        return false;
    }
    public void EventAction(QuestEvent e, int value1, int value2)
    {
        if(e == QuestEvent.ICE_CORN_FINDED)
        {
            // Progress jumps to the target so that curQuestProgress equals neededQuestProgress
            // once the quest is done.
            curQuestProgress = neededQuestProgress;
            Managers.windowManager.windowGame.questProgress.text = string.Empty;
            Managers.playerManager.ExpGain(100);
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
