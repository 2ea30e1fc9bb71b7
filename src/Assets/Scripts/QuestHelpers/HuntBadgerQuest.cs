/*
 * Runs a quest to kill one or two badgers. Init picks the target and shows the counter.
 * IsSatisfies offers the quest from level 3 when questHelpers[0] is not satisfiable. Each
 * AI_KILLED event for a badger advances the count, and reaching the target exactly pays 60
 * experience per kill to the player and to the quest spawner. Cancel detaches and destroys the
 * quest object.
 */
using UnityEngine;

public class HuntBadgerQuest : MonoBehaviour, IQuest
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

    private int[] AITarget = new int[1];
    private int AIKilledId = 0;
    /// <summary>
    /// Its single default element makes questHelpers[0] the prerequisite.
    /// </summary>
    private int[] requireComplete = new int[1];
    private int requiredLevel = 3;

    #endregion

    #region Public Methods

    public void Init()
    {
        helpImageId = 21;
        completed = false;
        curQuestProgress = 0;
        // The upper bound is excluded, so the target is 1 or 2.
        neededQuestProgress = Random.Range(1, 3);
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
            case (QuestEvent.AI_KILLED):
                {
                    // Kills of any other AI id are ignored.
                    if (value1 == (int)AIid.BADGER)
                    {
                        curQuestProgress++;
                        // The new count is written first. On the final kill the text is cleared
                        // immediately afterward.
                        Managers.windowManager.windowGame.questProgress.text = curQuestProgress + "/" + neededQuestProgress;
                        // Uses an equality test. With a target of 2, the second badger completes
                        // the quest and pays 2 * 60 = 120.
                        if (curQuestProgress == neededQuestProgress)
                        {
                            Managers.windowManager.windowGame.questProgress.text = string.Empty;
                            Managers.playerManager.ExpGain(curQuestProgress * 60);
                            completed = true;
                            Managers.questManager.questSpawner.QuestCompleted(curQuestProgress * 60, true);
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
