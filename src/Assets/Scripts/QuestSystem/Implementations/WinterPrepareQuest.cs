/*
 * Asks the player to fill the house food store late in summer. The quest is eligible in summer
 * once the season's cooldown-to-interval ratio is at least 0.8, while food is below half of
 * maxFood and helper 0 cannot be satisfied. After each food drop, progress mirrors house.curFood
 * against house.maxFood. The quest ends with 100 XP once the store is full.
 */
using UnityEngine;

public class WinterPrepareQuest : MonoBehaviour, IQuest
{
    public int curQuestProgress {get; set;}
    public int neededQuestProgress {get; set;}
    public bool completed {get; private set;}
    public int helpImageId {get; private set;}

    public void Init()
    {
        helpImageId = 19;
        completed = false;
        curQuestProgress = Managers.playerManager.house.curFood;
        neededQuestProgress = Managers.playerManager.house.maxFood;
        Managers.windowManager.windowGame.questProgress.text = curQuestProgress + "/" + neededQuestProgress;
        Managers.windowManager.windowGame.questName.text = LanguageScript.questNames[Managers.windowManager.windowSettings.curLanguage, helpImageId];
    }
    public bool IsSatisfies()
    {
        // Example: with maxFood 10, curFood must be below 5. The ratio term needs
        // curSeason_Cooldown_Mins to be at least 80 percent of the current season's interval.
        if(Managers.questManager.questHelpers[0].IsSatisfies() == false && 
            Managers.seasonManager.curSeason_Cooldown_Mins / Managers.seasonManager.season_Interval_Min[(int)Managers.seasonManager.curSeason] >= 0.8f && Managers.seasonManager.curSeason == SeasonManager.Season.SUMMER &&
            Managers.playerManager.house.curFood < (Managers.playerManager.house.maxFood / 2))
        {
            return true;
        }
        return false;
    }
    public void EventAction(QuestEvent e, int value1, int value2)
    {
        // Only resource ids below BAD_FOOD count as food drops; any other drop is ignored.
        if(e == QuestEvent.DROP_IN_HOUSE && value1 < (int)ItemScript.ItemResource.BAD_FOOD)
        {
            // Both values are reread from the house, so a changed maxFood is also picked up.
            if(Managers.playerManager.house.curFood < Managers.playerManager.house.maxFood)
            {
                curQuestProgress = Managers.playerManager.house.curFood;
                neededQuestProgress = Managers.playerManager.house.maxFood;
                Managers.windowManager.windowGame.questProgress.text = curQuestProgress + "/" + neededQuestProgress;
            }
            else
            {
                // This branch runs when curFood is at or above maxFood after the drop.
                curQuestProgress = neededQuestProgress;
                Managers.playerManager.ExpGain(100);
                Managers.windowManager.windowGame.questProgress.text = string.Empty;
                completed = true;
                Managers.questManager.questSpawner.QuestCompleted(100);
            }
        }
    }
    public void Cancel()
    {
        // Stops coroutines started on this component before it is destroyed.
        StopAllCoroutines();
        Managers.questManager.questSpawner.curQuest = null;
        Destroy(this.gameObject);
    }
}
