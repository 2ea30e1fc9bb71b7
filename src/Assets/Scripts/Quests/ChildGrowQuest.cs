/*
 * Quest to perform two child-grow actions while the child is at stage 1 or 2. It is offered in
 * summer, when the player has a wife and quest helper 0 is not satisfied. Init sets the UI and
 * starts QuestState. Each CHILD_GROW_ACTION event advances progress, and reaching 2 grants 100
 * experience and completes the quest. QuestState checks every 0.3 s: it completes the quest with
 * the same reward once the stage leaves 1–2, and at stage 2 it switches the title to image 18.
 */
using System.Collections;
using UnityEngine;

public class ChildGrowQuest : MonoBehaviour, IQuest {
    private int requiredLevel = 10;

    public bool completed { get; private set; }

    public int helpImageId { get; private set; }

    public int curQuestProgress { get; set; }

    public int neededQuestProgress { get; set; }

    public void Init() {
        // helpImageId also indexes the quest-name table for the current language.
        if (Managers.childManager.childStage == 1)
            helpImageId = 17;
        else
            helpImageId = 18;
        completed = false;
        curQuestProgress = 0;
        neededQuestProgress = 2;
        Managers.windowManager.windowGame.questProgress.text = curQuestProgress + "/" + neededQuestProgress;
        StartCoroutine(QuestState());
        Managers.windowManager.windowGame.questName.text = LanguageScript.questNames[Managers.windowManager.windowSettings.curLanguage, helpImageId];
    }

    public bool IsSatisfies() {
        // Offered only while quest helper 0 reports itself unsatisfied.
        if (!Managers.questManager.questHelpers[0].IsSatisfies() &&
            Managers.playerManager.haveWife && Managers.seasonManager.curSeason == SeasonManager.Season.SUMMER
            && Managers.childManager.childStage > 0 && Managers.childManager.childStage < 3)
            return true;
        return false;
    }

    public void EventAction(QuestEvent e, int value1, int value2) {
        if (e == QuestEvent.CHILD_GROW_ACTION) {
            curQuestProgress++;
            if (curQuestProgress >= neededQuestProgress) {
                Managers.playerManager.ExpGain(100);
                Managers.windowManager.windowGame.questProgress.text = string.Empty;
                completed = true;
                Managers.questManager.questSpawner.QuestCompleted(100, true);
            } else {
                Managers.windowManager.windowGame.questProgress.text = curQuestProgress + "/" + neededQuestProgress;
                Managers.windowManager.windowGame.questName.text = LanguageScript.questNames[Managers.windowManager.windowSettings.curLanguage, helpImageId];
            }
        }
    }

    IEnumerator QuestState() {
        while (true) {
            // If the child's stage leaves 1–2, for example by growing to stage 3, the quest
            // completes on its own with the full reward.
            if (Managers.childManager.childStage < 1 || Managers.childManager.childStage > 2) {
                Managers.playerManager.ExpGain(100);
                Managers.windowManager.windowGame.questProgress.text = string.Empty;
                completed = true;
                Managers.questManager.questSpawner.QuestCompleted(100, true);
                yield break;
            } else {
                if (Managers.childManager.childStage == 2 && helpImageId != 18) {
                    helpImageId = 18;
                    Managers.windowManager.windowGame.questName.text = LanguageScript.questNames[Managers.windowManager.windowSettings.curLanguage, helpImageId];
                }
            }
            yield return new WaitForSeconds(0.3f);
        }
    }

    public void Cancel() {
        // Stops the polling loop before the quest object is destroyed.
        StopAllCoroutines();
        Managers.questManager.questSpawner.curQuest = null;
        Destroy(gameObject);
    }
}
