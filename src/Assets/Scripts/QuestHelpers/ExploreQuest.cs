/*
 * Runs a one-step quest completed by exploring territory. IsSatisfies offers it only when
 * questHelpers[0] is not satisfiable, the player is signed in with achievement data loaded, a
 * specific achievement is below 100 percent, and the player is level 3 or higher. A single
 * TERRITORY_EXPLORED event completes the quest for 40 experience, and Cancel detaches and destroys
 * it.
 */
using UnityEngine;

public class ExploreQuest : MonoBehaviour, IQuest
{
    #region Properties

    public bool completed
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

    public int helpImageId
    {
        get;
        private set;
    }

    #endregion

    #region Fields

    private int requiredLevel = 3;
    /// <summary>
    /// Default element 0 points the prerequisite check at questHelpers[0].
    /// </summary>
    private int[] requireComplete = new int[1];

    #endregion

    #region Public Methods

    public void Init()
    {
        helpImageId = 9;
        completed = false;
        curQuestProgress = 0;
        // Single step, so the counter goes straight from "0/1" to cleared.
        neededQuestProgress = 1;
        Managers.windowManager.windowGame.questProgress.text = curQuestProgress + "/" + neededQuestProgress;
        Managers.windowManager.windowGame.questName.text = LanguageScript.questNames[Managers.windowManager.windowSettings.curLanguage, helpImageId];
    }


    public bool IsSatisfies()
    {
        for (int i = 0; i < requireComplete.Length; i++)
        {
            if (Managers.questManager.questHelpers[requireComplete[i]].IsSatisfies())
            {
                return false;
            }
        }
        // && short-circuits, so the achievements dictionary is indexed only after authenticated is
        // true and achieves is non-null.
        if (Managers.playerManager.gpScript.authenticated && Managers.playerManager.achieveScript.achieves != null && Managers.playerManager.achieveScript.achieves["YOUR_EXPLORE_TERRITORY_ACHIEVEMENT_ID"].percentCompleted != 100)
        {
            if (Managers.playerManager.level >= requiredLevel)
            {
                return true;
            }
        }
        return false;
    }

    public void EventAction(QuestEvent e, int value1, int value2)
    {
        switch (e)
        {
            case (QuestEvent.TERRITORY_EXPLORED):
                {
                    // value1 and value2 are ignored, so any TERRITORY_EXPLORED event finishes the
                    // quest.
                    curQuestProgress = neededQuestProgress;
                    Managers.windowManager.windowGame.questProgress.text = string.Empty;
                    Managers.playerManager.ExpGain(40);
                    // Set before QuestCompleted so the spawner already sees the quest as done.
                    completed = true;
                    Managers.questManager.questSpawner.QuestCompleted(40, true);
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
