/*
 * Runs a one-step quest completed when a gold corn is found, which grants 60 experience. The quest
 * is offered only outside winter, when questHelpers[0] is not satisfiable, the player is signed in
 * with achievement data loaded, and the matching achievement is below 100 percent. Cancel detaches
 * and destroys the quest object.
 */
using UnityEngine;

public class GoldCornQuest : MonoBehaviour, IQuest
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

    private int requiredLevel = 1;
    private int[] requireComplete = new int[1];

    #endregion

    #region Public Methods

    public void Init()
    {
        helpImageId = 8;
        completed = false;
        curQuestProgress = 0;
        neededQuestProgress = 1;
        Managers.windowManager.windowGame.questProgress.text = curQuestProgress + "/" + neededQuestProgress;
        Managers.windowManager.windowGame.questName.text = LanguageScript.questNames[Managers.windowManager.windowSettings.curLanguage, helpImageId];
    }


    public bool IsSatisfies()
    {
        // The order of these checks matters. && short-circuits, so achieves is indexed only after
        // authenticated and the null check both pass.
        if (!Managers.questManager.questHelpers[0].IsSatisfies() && Managers.seasonManager.curSeason != SeasonManager.Season.WINTER && Managers.playerManager.gpScript.authenticated && Managers.playerManager.achieveScript.achieves != null && Managers.playerManager.achieveScript.achieves["YOUR_GOLD_CORN_ACHIEVEMENT_ID"].percentCompleted != 100)
        {
            return true;
        }
        return false;
    }

    public void EventAction(QuestEvent e, int value1, int value2)
    {
        switch (e)
        {
            // The event alone completes the quest, and value1 and value2 are not inspected.
            case (QuestEvent.GOLD_CORN_FINDED):
                {
                    // Fills the single-step counter so the progress pair reads 1 of 1.
                    curQuestProgress = neededQuestProgress;
                    Managers.windowManager.windowGame.questProgress.text = string.Empty;
                    Managers.playerManager.ExpGain(60);
                    // Set before QuestCompleted so the spawner already sees the quest as finished.
                    completed = true;
                    Managers.questManager.questSpawner.QuestCompleted(60, true);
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
