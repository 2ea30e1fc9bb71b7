using UnityEngine;

// A gold acorn of the summer scene (under "GoldCorns"): the player picks it up by walking into it.
// PlayerManager numbers it (cornId) and saves isPiked.
public class GoldCorn : MonoBehaviour
{
    public int cornId;

    public bool isPiked;

    private void OnTriggerEnter(Collider other)
    {
        if (!isPiked && other.gameObject == Managers.playerManager.playerScript.gameObject)
        {
            Managers.soundManager.PlayAudioClip(SoundIndex.COLLECT_GOLDCORN);
            Managers.playerManager.playerScript.goldCornParticle.Play();
            Managers.playerManager.curGoldCorns++;
            Managers.questManager.questSpawner.SendQuestEvent(QuestEvent.GOLD_CORN_FINDED, 0, 0);
            Managers.playerManager.achieveScript.EventAction(AchievementsEvent.GOLD_CORN);
            Managers.playerManager.ExpGain(Managers.playerManager.expForGoldCorn);
            isPiked = true;
            gameObject.SetActive(false);
        }
    }
}
