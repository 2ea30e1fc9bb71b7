/*
 * Collectible ice corn. It starts invisible and untouchable until the item manager reports that
 * its data has loaded. Then it deactivates itself if already picked, or hands itself to a sibling
 * snow heap if it is buried, or enables its collider. Two one-second coroutines share the distance
 * field: IdleHalo measures and toggles the halo, and Idle uses that value to toggle the mesh.
 * Touching it collects it and deactivates the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IceCornScript : MonoBehaviour
{
    private MeshRenderer _mesh;
    private Behaviour _halo;
    private new Collider _collider;

    public bool isPicked;

    public bool isBurried;

    /// <summary>
    /// IdleHalo is the only writer. The starting value of float.MaxValue keeps the mesh hidden
    /// until the first real distance arrives.
    /// </summary>
    private float distance = float.MaxValue;

    public int spawnRadius = 120;

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject == Managers.playerManager.playerScript.gameObject)
        {
            // Collection plays a sound and particles, increments the ice corn count, and sends
            // quest, achievement and experience events.
            Managers.soundManager.PlayAudioClip(SoundIndex.COLLECT_GOLDCORN);
            Managers.playerManager.playerScript.iceCornParticle.Play();
            Managers.itemManager.curIceCorns++;
            Managers.questManager.questSpawner.SendQuestEvent(QuestEvent.ICE_CORN_FINDED, 0, 0);
            Managers.playerManager.achieveScript.EventAction(AchievementsEvent.ICE_CORN);
            Managers.playerManager.ExpGain(Managers.playerManager.expForGoldCorn);
            isPicked = true;
            gameObject.SetActive(false);
        }

    }

    void Start()
    {
        _mesh = GetComponent<MeshRenderer>();
        // Halo has no public component class, so it is fetched by name and toggled through
        // Behaviour.enabled.
        _halo = (Behaviour)GetComponent("Halo");
        _mesh.enabled = false;
        _collider = GetComponent<Collider>();
        _collider.enabled = false;

        StartCoroutine(WaitForLoad());
    }

    IEnumerator WaitForLoad()
    {
        // Polls every 0.1 seconds until the item manager has finished loading, because isPicked
        // and isBurried are only checked after that.
        while (!Managers.itemManager.dataLoadComplete)
            yield return new WaitForSeconds(0.1f);

        if (isBurried && !isPicked)
        {
            // A buried corn without a sibling snow heap falls back to activating itself directly.
            SnowHeapScript snowHeap = transform.parent.GetComponentInChildren<SnowHeapScript>();
            if(snowHeap != null)
            {
                StartCoroutine(IdleHalo());
                snowHeap.Activate(gameObject);
            }
            else
            {
                StartCoroutine(IdleHalo());
                Activate();
            }
        }
        else if (!isPicked)
        {
            StartCoroutine(IdleHalo());
            Activate();
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    public void Activate()
    {
        _collider.enabled = true;

        StartCoroutine(Idle());
    }

    IEnumerator Idle()
    {
        while (true)
        {
            // The mesh is shown only within spawnRadius; the default is 120.
            if (distance > spawnRadius)
            {
                _mesh.enabled = false;
            }
            else if (_mesh.enabled == false)
            {
                _mesh.enabled = true;
            }
            yield return new WaitForSeconds(1.0f);
        }
    }

    IEnumerator IdleHalo()
    {
        while (true)
        {
            distance = Vector3.Distance(transform.position, Managers.playerManager.playerScript.transform.position);
            if (distance > spawnRadius)
            {
                _halo.enabled = false;
            }
            else if (_halo.enabled == false)
            {
                _halo.enabled = true;
            }
            yield return new WaitForSeconds(1.0f);
        }
    }
}
