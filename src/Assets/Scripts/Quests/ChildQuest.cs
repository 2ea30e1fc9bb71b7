/*
 * Quest to have a child. It is offered when the player has a wife, there is no child yet, it is
 * not winter and quest helper 0 is unsatisfied. Until house food reaches the foodForChild fraction
 * of capacity, progress shows the food count against that target; after that it shows 0/1. Only a
 * HAVE_CHILD event completes it, granting 200 experience.
 */
using System.Collections;
using UnityEngine;

public class ChildQuest : MonoBehaviour, IQuest {
    private int requiredLevel = 5;

    public bool completed { get; private set; }

    public int helpImageId { get; private set; }

    public int curQuestProgress { get; set; }

    public int neededQuestProgress { get; set; }

    public void Init() {
        helpImageId = 7;
        completed = false;
        curQuestProgress = 0;
        // Divides in float; curFood 6, maxFood 10 and foodForChild 0.5 give 0.6 ≥ 0.5, so progress
        // shows 0/1.
        if (((float)Managers.playerManager.house.curFood / (float)Managers.playerManager.house.maxFood) >= Managers.playerManager.foodForChild)
            neededQuestProgress = 1;
        else {
            curQuestProgress = Managers.playerManager.house.curFood;
            // Target = floor(maxFood × foodForChild) + 1; maxFood 10 and factor 0.5 give 6, so
            // curFood 3 shows "3/6".
            neededQuestProgress = (int)(Managers.playerManager.house.maxFood * Managers.playerManager.foodForChild) + 1;
            if (neededQuestProgress == 0) neededQuestProgress = 1;
        }
        Managers.windowManager.windowGame.questProgress.text = curQuestProgress + "/" + neededQuestProgress;
        StartCoroutine(QuestState());
        Managers.windowManager.windowGame.questName.text = LanguageScript.questNames[Managers.windowManager.windowSettings.curLanguage, helpImageId];
    }

    public bool IsSatisfies() {
        if (!Managers.questManager.questHelpers[0].IsSatisfies() &&
            Managers.playerManager.haveWife
            && Managers.childManager.childStage == 0 && Managers.seasonManager.curSeason != SeasonManager.Season.WINTER)
            return true;
        return false;
    }

    public void EventAction(QuestEvent e, int value1, int value2) {
        if (e == QuestEvent.HAVE_CHILD) {
            // A single event completes the quest, whatever the food progress.
            curQuestProgress = neededQuestProgress;
            Managers.playerManager.ExpGain(200);
            Managers.windowManager.windowGame.questProgress.text = string.Empty;
            completed = true;
            Managers.questManager.questSpawner.QuestCompleted(200, true);
        }
    }

    IEnumerator QuestState() {
        while (true) {
            if ((float)Managers.playerManager.house.curFood / (float)Managers.playerManager.house.maxFood < Managers.playerManager.foodForChild) {
                // Counts are refreshed only while the current house is the family house; otherwise
                // the last values stay on screen.
                if (Managers.playerManager.house.houseId == Managers.playerManager.familyHouseId) {
                    curQuestProgress = Managers.playerManager.house.curFood;
                    neededQuestProgress = (int)(Managers.playerManager.house.maxFood * Managers.playerManager.foodForChild) + 1;
                }
            } else {
                curQuestProgress = 0;
                neededQuestProgress = 1;
            }
            Managers.windowManager.windowGame.questProgress.text = curQuestProgress + "/" + neededQuestProgress;
            yield return new WaitForSeconds(0.3f);
        }
    }

    public void Cancel() {
        StopAllCoroutines();
        Managers.questManager.questSpawner.curQuest = null;
        Destroy(gameObject);
    }
}
