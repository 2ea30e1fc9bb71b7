/*
 * Quest to deliver 3–5 food items into the house. It is offered only while the player's level is
 * within requiredLevel..maxLevel (levels 0–2) and none of the quest helpers listed in
 * requireComplete is satisfied. Each DROP_IN_HOUSE event for a food item raises progress; reaching
 * the target grants 60 experience and completes the quest.
 */
using UnityEngine;

public class CollectFood : MonoBehaviour, IQuest {
    private int requiredLevel;

    private int maxLevel = 2;

    /// <summary>
    /// Indices into questHelpers; if any of them is satisfied, this quest is not offered.
    /// </summary>
    private int[] requireComplete = new int[1] { 0 };

    public bool completed { get; private set; }

    public int helpImageId { get; private set; }

    public int curQuestProgress { get; set; }

    public int neededQuestProgress { get; set; }

    public void Init() {
        helpImageId = 5;
        completed = false;
        curQuestProgress = 0;
        // The integer Random.Range excludes its upper bound, so the target is 3, 4 or 5.
        neededQuestProgress = Random.Range(3, 6);
        if (neededQuestProgress == 0)
            neededQuestProgress = 1;
        Managers.windowManager.windowGame.questProgress.text = curQuestProgress + "/" + neededQuestProgress;
        Managers.windowManager.windowGame.questName.text = LanguageScript.questNames[Managers.windowManager.windowSettings.curLanguage, helpImageId];
    }

    public bool IsSatisfies() {
        for (int i = 0; i < requireComplete.Length; i++) {
            if (Managers.questManager.questHelpers[requireComplete[i]].IsSatisfies())
                return false;
        }
        if (Managers.playerManager.level <= maxLevel && Managers.playerManager.level >= requiredLevel)
            return true;
        return false;
    }

    public void EventAction(QuestEvent e, int value1, int value2) {
        // value1 is read as an ItemResource; BERRY, MUSHROOM and CORN count, while BAD_FOOD and
        // BRANCH do not.
        if (e == QuestEvent.DROP_IN_HOUSE && value1 < (int)ItemScript.ItemResource.BAD_FOOD) {
            curQuestProgress++;
            if (curQuestProgress >= neededQuestProgress) {
                Managers.windowManager.windowGame.questProgress.text = string.Empty;
                Managers.playerManager.ExpGain(60);
                completed = true;
                Managers.questManager.questSpawner.QuestCompleted(60, true);
            } else {
                Managers.windowManager.windowGame.questProgress.text = curQuestProgress + "/" + neededQuestProgress;
            }
        }
    }

    /// <summary>
    /// No coroutine runs here, so clearing the spawner's reference and destroying the object is
    /// enough.
    /// </summary>
    public void Cancel() {
        Managers.questManager.questSpawner.curQuest = null;
        Destroy(gameObject);
    }
}
