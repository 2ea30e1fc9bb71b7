/*
 * Defines a hunting quest that counts snake kills reported through EventAction and finishes after
 * one or two of them. The spawner polls IsSatisfies to decide whether the quest may be offered,
 * then instantiates it and calls Init, which rolls the target and writes the quest name and
 * counter to the game window. Completion grants XP and hands control back to
 * QuestSpawner.QuestCompleted, which calls Cancel to detach and destroy the quest.
 */
using UnityEngine;

public class HuntSnakeQuest : MonoBehaviour, IQuest
{
    public bool completed {get; private set;}
    private int AIKilledId;
    private int[] AITarget = {0};
    private int[] requireComplete = {0};
    private int requiredLevel = 3;
    public int helpImageId {get; private set;}
    public int curQuestProgress {get; set;}
    public int neededQuestProgress {get; set;}

    public void Init()
    {
        helpImageId = 12;
        completed = false;
        curQuestProgress = 0;
        // Unity's integer Random.Range excludes the upper bound, so the target is 1 or 2.
        neededQuestProgress = Random.Range(1, 3);
        Managers.windowManager.windowGame.questProgress.text = curQuestProgress + "/" + neededQuestProgress;
        Managers.windowManager.windowGame.questName.text = LanguageScript.questNames[Managers.windowManager.windowSettings.curLanguage, helpImageId];
    }
    public bool IsSatisfies()
    {
        // Any listed helper that can itself be satisfied blocks this quest; with {0}, only helper
        // 0 is checked.
        for(int i=0;i<requireComplete.Length;i++)
        {
            if(Managers.questManager.questHelpers[requireComplete[i]].IsSatisfies())
            {
                return false;
            }
        }
        if(Managers.seasonManager.curSeason == SeasonManager.Season.WINTER)
        {
            return false;
        }
        if(Managers.playerManager.level >= requiredLevel)
        {
            return true;
        }
        return false;
    }
    public void EventAction(QuestEvent e, int value1, int value2)
    {
        // value1 carries the killed AI's id, so other events and other kills are ignored.
        if(e == QuestEvent.AI_KILLED && value1 == (int)AIid.SNAKE)
        {
            curQuestProgress++;
            Managers.windowManager.windowGame.questProgress.text = curQuestProgress + "/" + neededQuestProgress;
            if(curQuestProgress == neededQuestProgress)
            {
                Managers.windowManager.windowGame.questProgress.text = string.Empty;
                // The reward scales with kills: a target of 2 gives 2 * 50 = 100 XP.
                Managers.playerManager.ExpGain(curQuestProgress * 50);
                // completed must be set before QuestCompleted, because that call runs Cancel and
                // destroys this object.
                completed = true;
                Managers.questManager.questSpawner.QuestCompleted(curQuestProgress * 50);
            }
        }
    }
    public void Cancel()
    {
        Managers.questManager.questSpawner.curQuest = null;
        Destroy(this.gameObject);
    }
}
