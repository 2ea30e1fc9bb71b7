/*
 * Runs a quest to finish the nest in the player's house, mirroring the house's own nest counters
 * instead of keeping a separate count. Init copies curNest and completeNest into the progress
 * pair. IsSatisfies offers the quest only while a house exists without a nest. EventAction
 * refreshes or completes the quest when the player enters the house or drops a branch into it.
 * Cancel detaches and destroys the quest object.
 */
using UnityEngine;

public class CraftNest : MonoBehaviour, IQuest
{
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
        helpImageId = 1;
        completed = false;
        // Reads house without a null check. IsSatisfies has already required a house before the
        // quest is offered.
        curQuestProgress = Managers.playerManager.house.curNest;
        neededQuestProgress = Managers.playerManager.house.completeNest;
        Managers.windowManager.windowGame.questProgress.text = curQuestProgress + "/" + neededQuestProgress;
        Managers.windowManager.windowGame.questName.text = LanguageScript.questNames[Managers.windowManager.windowSettings.curLanguage, helpImageId];
    }

    public bool IsSatisfies()
    {
        // The null test comes first, so haveNest is read only when a house exists.
        if (Managers.playerManager.house != null && !Managers.playerManager.house.haveNest)
        {
            return true;
        }
        return false;
    }

    public void EventAction(QuestEvent e, int value1, int value2)
    {
        switch (e)
        {
            // Entering a house whose nest is already built completes the quest with 20 experience,
            // less than the 60 paid on the branch-drop path.
            case (QuestEvent.HOUSE_ENTER):
                {
                    if (Managers.playerManager.house.haveNest)
                    {
                        // Forces the counter to full, since the house, not this quest, decides
                        // when the nest is done.
                        curQuestProgress = neededQuestProgress;
                        Managers.windowManager.windowGame.questProgress.text = string.Empty;
                        Managers.playerManager.ExpGain(20);
                        completed = true;
                        Managers.questManager.questSpawner.QuestCompleted(20, true);
                    }
                    else
                    {
                        // While the nest is unfinished, entering just re-syncs the displayed
                        // counts from the house.
                        curQuestProgress = Managers.playerManager.house.curNest;
                        neededQuestProgress = Managers.playerManager.house.completeNest;
                        Managers.windowManager.windowGame.questProgress.text = curQuestProgress + "/" + neededQuestProgress;
                    }
                    break;
                }
            case (QuestEvent.DROP_IN_HOUSE):
                {
                    // Only branch drops affect nest progress.
                    if (value1 == (int)ItemScript.ItemResource.BRANCH)
                    {
                        // Re-read after the drop so the counter reflects the house's updated
                        // totals, for example "3/5".
                        curQuestProgress = Managers.playerManager.house.curNest;
                        neededQuestProgress = Managers.playerManager.house.completeNest;
                        // Completion follows house.haveNest rather than a comparison of
                        // curQuestProgress with neededQuestProgress.
                        if (Managers.playerManager.house.haveNest)
                        {
                            Managers.windowManager.windowGame.questProgress.text = string.Empty;
                            Managers.playerManager.ExpGain(60);
                            completed = true;
                            Managers.questManager.questSpawner.QuestCompleted(60, true);
                        }
                        else
                        {
                            Managers.windowManager.windowGame.questProgress.text = curQuestProgress + "/" + neededQuestProgress;
                        }
                    }
                    break;
                }
        }
    }

    public void Cancel()
    {
        Managers.questManager.questSpawner.curQuest = null;
        Destroy(this.gameObject);
    }
    #endregion

}
