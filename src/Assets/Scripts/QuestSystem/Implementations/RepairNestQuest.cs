/*
 * Asks the player to restore the nest of their current house to full durability. The quest becomes
 * eligible when the house has a nest with durability below minDurabilityForQuest, and Init records
 * that house's id. After that, each branch dropped into the same house updates progress from the
 * live nestDurability. The quest finishes with 60 XP when durability reaches 100.
 */
using UnityEngine;

public class RepairNestQuest : MonoBehaviour, IQuest
{
    /// <summary>
    /// Public fields are serialized by Unity, so a prefab or scene value can replace the default of
    /// 70.
    /// </summary>
    public int minDurabilityForQuest = 70;
    /// <summary>
    /// Stays at -1 until Init copies the player's house id.
    /// </summary>
    public int houseId = -1;
    public bool completed {get; private set;}

    public int helpImageId {get; private set;}
    public int curQuestProgress {get; set;}
    public int neededQuestProgress {get; set;}

    public void Init()
    {
        helpImageId = 10;
        completed = false;
        // Progress starts at the current durability: for example, 45 shows "45/100".
        curQuestProgress = Managers.playerManager.house.nestDurability;
        neededQuestProgress = 100;
        houseId = Managers.playerManager.house.houseId;
        Managers.windowManager.windowGame.questProgress.text = curQuestProgress + "/" + neededQuestProgress;
        Managers.windowManager.windowGame.questName.text = LanguageScript.questNames[Managers.windowManager.windowSettings.curLanguage, helpImageId];
    }
    public bool IsSatisfies()
    {
        if(Managers.playerManager.house != null && Managers.playerManager.house.haveNest && Managers.playerManager.house.nestDurability < minDurabilityForQuest)
        {
            return true;
        }
        return false;
    }
    public void EventAction(QuestEvent e, int value1, int value2)
    {
        // Drops into any other house are ignored, even if the player has since moved.
        if(Managers.playerManager.house.houseId == houseId)
        {
            if(e == QuestEvent.DROP_IN_HOUSE && value1 == (int)ItemScript.ItemResource.BRANCH)
            {
                // Progress is read back from the house rather than counted, so the house code
                // decides how much each branch restores.
                curQuestProgress = Managers.playerManager.house.nestDurability;
                // Completion needs the durability to equal neededQuestProgress exactly.
                if(curQuestProgress == neededQuestProgress)
                {
                    Managers.windowManager.windowGame.questProgress.text = string.Empty;
                    Managers.playerManager.ExpGain(60);
                    completed = true;
                    Managers.questManager.questSpawner.QuestCompleted(60);
                }
                else
                {
                    Managers.windowManager.windowGame.questProgress.text = curQuestProgress + "/" + neededQuestProgress;
                }
            }
        }
    }
    public void Cancel()
    {
        Managers.questManager.questSpawner.curQuest = null;
        Destroy(this.gameObject);
    }
}
