/*
 * Chooses, creates and retires the single active quest. Prepare waits a few seconds, then rolls a
 * random quest slot every frame and spawns that slot's prefab when its helper reports IsSatisfies
 * and a per-slot chance roll passes. LoadQuest instead restores a quest by index with saved
 * progress. Either path then waits for the block screen to clear before parenting the quest and
 * starting a cancel cooldown. Quests receive game events through SendQuestEvent and finish by
 * calling QuestCompleted, which cancels the quest and, by default, starts Prepare again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class QuestSpawner : MonoBehaviour
{
    /// <summary>
    /// Set by Prepare or LoadQuest and cleared by each quest's Cancel; null means no quest is
    /// running.
    /// </summary>
    public IQuest curQuest;
    [SerializeField]
    private float[] questSpawnChances;
    /// <summary>
    /// Stays at -1 until a quest has been spawned or loaded.
    /// </summary>
    public int curQuestIndex = -1;
    public bool questLoaded;
    private float questInterval = 3f;
    private float questCancelInterval = 5f;
    private float questCancelCooldown;

    public void Init()
    {

    }
    public IEnumerator Prepare()
    {
        yield return new WaitForSeconds(questInterval);
        if(Managers.windowManager.windowGame.questReward.gameObject.activeSelf)
        {
            Managers.windowManager.windowGame.questReward.gameObject.SetActive(false);
        }
        while(true)
        {
            // Integer Random.Range excludes the upper bound, so the index is always in
            // 0..Length-1.
            int index = Random.Range(0, Managers.questManager.questHelpers.Length);
            bool spawn = Random.Range(0.0f, 1.0f) < questSpawnChances[index];
            // If no slot qualifies, the loop keeps polling once per frame until one does.
            if(Managers.questManager.questHelpers[index].IsSatisfies() && spawn)
            {
                GameObject questObj = Instantiate(Managers.questManager.questPrefabs[index]);
                curQuest = questObj.GetComponent<IQuest>();
                curQuestIndex = index;
                Managers.soundManager.PlayAudioClip(SoundIndex.QUEST_NEW);
                curQuest.Init();
                Managers.windowManager.windowGame.questHelpOpen.interactable = true;
                // Only the parenting and the help animation wait for the block screen; the quest
                // is already current and receives events.
                StartCoroutine(waitBlockScreen(questObj));
                break;
            }
            yield return null;
        }
    }
    private IEnumerator waitBlockScreen(GameObject questObj)
    {
        while(Managers.windowManager.windowGame.blockScreenOn == true)
        {
            yield return null;
        }
        // The quest may have been completed or cancelled, and so destroyed, while waiting; Unity's
        // overloaded null check treats a destroyed object as null.
        if(questObj != null)
        {
            questObj.transform.SetParent(Managers.questManager.transform);
            if(Managers.windowManager.windowGame.gameObject.activeSelf == true)
            {
                Managers.windowManager.windowGame.questHelpOpenAnimation.Play();
            }
            // The cancel button becomes usable only after this delayed cooldown.
            StartCoroutine(questCancel());
        }
    }
    /// <summary>
    /// A questXP of -1 means no reward: the reward label is cleared instead of showing "+XP".
    /// Passing nextQuest as false leaves no quest running afterwards.
    /// </summary>
    public void QuestCompleted(int questXP = -1, bool nextQuest = true)
    {
        Managers.windowManager.windowGame.questHelpOpen.interactable = false;
        Managers.windowManager.questCancelButton.interactable = false;
        if(curQuest != null)
        {
            if(questXP != -1)
            {
                Managers.playerManager.analyticsScript.questsCompleted++;
                Managers.soundManager.PlayAudioClip(SoundIndex.QUEST_COMPLETE);
                Managers.windowManager.windowGame.questReward.gameObject.SetActive(true);
                // Only the displayed number is scaled here: for example, 100 XP at a multiplier of
                // 1.5 reads "+150".
                questXP = (int)(questXP * Managers.playerManager.expMultiplier);
                Managers.windowManager.windowGame.questReward.text = "+" + questXP;
                Managers.playerManager.playerScript.questParticle.Play();
            }
            else
            {
                Managers.windowManager.windowGame.questReward.text = string.Empty;
            }
            // Cancel nulls curQuest and destroys the quest object, so later steps must not rely on
            // curQuest.
            curQuest.Cancel();
            // Sampling frame 0 before stopping resets the help button to its starting pose.
            Managers.windowManager.windowGame.questHelpOpenAnimation.clip.SampleAnimation(Managers.windowManager.windowGame.questHelpOpenAnimation.gameObject, 0);
            Managers.windowManager.windowGame.questHelpOpenAnimation.Stop();
        }
        if(nextQuest)
        {
            // Prepare's initial wait also hides the reward label again.
            StartCoroutine(Prepare());
        }
    }
    public void SendQuestEvent(QuestEvent e, int value1 = 0, int value2 = 0)
    {
        // Events that arrive between quests are dropped.
        if(curQuest != null)
        {
            curQuest.EventAction(e, value1, value2);
        }
    }
    /// <summary>
    /// Counts up in 0.1 s steps until questCancelInterval is reached, which takes about 50 waits
    /// for 5 s. It then enables the cancel button only if a quest is still active.
    /// </summary>
    private IEnumerator questCancel()
    {
        questCancelCooldown = 0f;
        while(true)
        {
            if(questCancelCooldown >= questCancelInterval)
            {
                if(curQuest != null)
                {
                    Managers.windowManager.questCancelButton.interactable = true;
                    break;
                }
                else
                {
                    break;
                }
            }
            else
            {
                questCancelCooldown += 0.1f;
                yield return new WaitForSeconds(0.1f);
            }
        }
    }
    /// <summary>
    /// Init runs first and may roll or read its own values, which are then overwritten by the saved
    /// progress; the labels are rewritten for the same reason. If the saved quest no longer
    /// qualifies, Prepare starts a fresh search instead.
    /// </summary>
    public void LoadQuest(int index, int curProgress, int neededProgress)
    {
        if(Managers.questManager.questHelpers[index].IsSatisfies())
        {
            GameObject questObj =  Instantiate(Managers.questManager.questPrefabs[index]);
            curQuest = questObj.GetComponent<IQuest>();
            curQuest.Init();
            curQuest.curQuestProgress = curProgress;
            curQuest.neededQuestProgress = neededProgress;
            curQuestIndex = index;
            Managers.windowManager.windowGame.questProgress.text = curProgress + "/" + neededProgress;
            Managers.windowManager.windowGame.questName.text = LanguageScript.questNames[Managers.windowManager.windowSettings.curLanguage, curQuest.helpImageId];
            Managers.windowManager.windowGame.questHelpOpen.interactable = true;
            StartCoroutine(waitBlockScreen(questObj));
        }
        else
        {
            StartCoroutine(Prepare());
        }
    }
}
