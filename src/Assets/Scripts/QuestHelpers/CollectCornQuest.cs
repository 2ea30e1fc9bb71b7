/*
 * Runs a quest to bring a random number of corn cobs into the house. Init sets the target and
 * shows the counter and localized title. IsSatisfies offers the quest from level 3 when
 * questHelpers[0] is not satisfiable, with no season restriction. EventAction counts corn drops
 * and completes with 60 experience. Cancel detaches and destroys the quest object.
 */
using UnityEngine;

public class CollectCornQuest : MonoBehaviour, IQuest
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

    #region Fields

    private int requiredLevel = 3;
    /// <summary>
    /// Holds one default 0, so the prerequisite is questHelpers[0].
    /// </summary>
    private int[] requireComplete = new int[1];

    #endregion

    #region Public Methods

    public void Init()
    {
        // Doubles as the title column in LanguageScript.questNames.
        helpImageId = 14;
        completed = false;
        curQuestProgress = 0;
        // Upper bound excluded: 3, 4 or 5 cobs.
        neededQuestProgress = Random.Range(3, 6);
        if (neededQuestProgress == 0)
        {
            neededQuestProgress = 1;
        }
        Managers.windowManager.windowGame.questProgress.text = curQuestProgress + "/" + neededQuestProgress;
        Managers.windowManager.windowGame.questName.text = LanguageScript.questNames[Managers.windowManager.windowSettings.curLanguage, helpImageId];
    }

    public bool IsSatisfies()
    {
        for (int i = 0; i < requireComplete.Length; i++)
        {
            // Any prerequisite that is still satisfiable makes this quest unavailable.
            if (Managers.questManager.questHelpers[requireComplete[i]].IsSatisfies())
            {
                return false;
            }
        }
        if (Managers.playerManager.level >= requiredLevel)
        {
            return true;
        }
        return false;
    }

    public void EventAction(QuestEvent e, int value1, int value2)
    {
        switch (e)
        {
            case (QuestEvent.DROP_IN_HOUSE):
                {
                    // Drops of any other item type leave the count unchanged.
                    if (value1 == (int)ItemScript.ItemResource.CORN)
                    {
                        curQuestProgress++;
                        // With a target of 3, the third corn drop gives 3 >= 3 and completes.
                        // Earlier drops only rewrite "n/3".
                        if (curQuestProgress >= neededQuestProgress)
                        {
                            Managers.windowManager.windowGame.questProgress.text = string.Empty;
                            Managers.playerManager.ExpGain(60);
                            // The flag is set before the spawner hears of completion, so it is
                            // already true when QuestCompleted runs.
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
