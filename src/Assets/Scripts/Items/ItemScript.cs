/*
 * Runs each collectible item's life as a small state machine that shows and hides it around the
 * player. Start hides the mesh until the item manager's data has loaded. A buried item is then
 * handed to a snow heap among its parent's children; any other item is activated. Activate starts
 * Disabled, which shrinks the item, hides it and checks each second whether the player is near
 * enough to spawn it. Spawning grows it back at its first position and starts Idle, which returns
 * it to Disabled once the player moves away. Pick, ChildPick, Drop and Respawn reparent and
 * rescale the item while it is carried or used.
 */
using System.Collections;
using UnityEngine;

public class ItemScript : MonoBehaviour, IPickeable {

    public enum ItemState { IDLE, SPAWNING, DISABLED }

    /// <summary>
    /// Disabled compares itemId against BAD_FOOD, and CollectFood counts values below it as food.
    /// Food kinds must stay below 10 and the other kinds at 10 or above.
    /// </summary>
    public enum ItemResource { BERRY = 0, MUSHROOM = 1, CORN = 2, BAD_FOOD = 10, BRANCH = 11 }

    [HideInInspector] public MeshRenderer _mesh;

    BoxCollider _collider;

    /// <summary>
    /// Uniform scale read from localScale.x at Start; the shrink and grow animations and Drop scale
    /// to it.
    /// </summary>
    float baseScale;

    ItemState state;

    /// <summary>
    /// Captured once at Start; Spawning puts the item back here, so a carried or dropped item
    /// reappears where it was first placed.
    /// </summary>
    Vector3 spawnCenter, spawnRot;

    public Vector3 pickRotateOverride = new Vector3(0, 0, 0);

    public float pickScale = 1;

    public ItemResource itemId;

    public float spawnChance = 0.5f;

    public float spawnInterval = 10;

    [HideInInspector] public int maxSpawnDelayed = 5;

    public int quality = 10;

    public int points = 10;

    public bool isFood = true;

    /// <summary>
    /// Once respawned is set, Disabled spawns the item on the player's next approach without a new
    /// chance roll; Idle and Respawn clear it.
    /// </summary>
    public bool respawned, isBurried;

    /// <summary>
    /// Cleared by Respawn; in the winter scene a food item with this false never spawns again.
    /// </summary>
    public bool isExisted = true;

    void Start() {
        baseScale = transform.localScale.x;
        spawnCenter = transform.position;
        spawnRot = transform.eulerAngles;
        _mesh = GetComponentInChildren<MeshRenderer>();
        _collider = GetComponent<BoxCollider>();
        // Falls back to a collider on a child when the root has none.
        if (_collider == null)
            _collider = GetComponentInChildren<BoxCollider>();
        StartCoroutine(WaitForLoad());
    }

    IEnumerator WaitForLoad() {
        _mesh.enabled = false;
        while (!Managers.itemManager.dataLoadComplete) yield return new WaitForSeconds(0.1f);
        _mesh.enabled = true;
        if (isBurried && isExisted) {
            // The heap deactivates item objects until it is dug; with no heap found, the item
            // activates normally.
            SnowHeapScript sh = transform.parent.GetComponentInChildren<SnowHeapScript>();
            if (sh != null) sh.Activate(gameObject);
            else Activate();
        } else {
            Activate();
        }
    }

    public void Activate() {
        // DISABLED has to be set before Disabled starts, or its polling loop would end at once.
        state = ItemState.DISABLED;
        StartCoroutine(Disabled(0));
    }

    /// <summary>
    /// pause adds a wait after the item has shrunk; eating shrinks it from the child's pick scale
    /// in finer steps.
    /// </summary>
    IEnumerator Disabled(float pause = 0, bool eating = false) {
        float scale = baseScale;
        _collider.enabled = false;
        // For example, a base scale of 1 shrinks by 0.05 every 0.01 s, so it reaches 0 after 20
        // steps.
        float delta = 0.05f;
        if (eating) {
            scale = Managers.childManager.childPickScale;
            delta = 0.01f;
        }
        // Skipped when the mesh is already hidden, so an unseen item disappears without animating.
        if (_mesh.enabled)
            while (scale > 0) {
                scale -= delta;
                if (scale < 0) scale = 0;
                // Managers.helpVector3 is a shared scratch vector; assigning it to localScale
                // copies it, because Vector3 is a struct.
                Managers.helpVector3.x = scale;
                Managers.helpVector3.y = scale;
                Managers.helpVector3.z = scale;
                transform.localScale = Managers.helpVector3;
                yield return new WaitForSeconds(0.01f);
            }
        _mesh.enabled = false;

        if (pause != 0) {
            yield return new WaitForSeconds(pause);
        }

        // Distance is measured from the spawn point, not from where the item currently is.
        while (state == ItemState.DISABLED) {
            float distToPlayer = Vector3.Distance(spawnCenter, Managers.playerManager.playerScript.transform.position);
            if (distToPlayer < Managers.playerManager.itemSpawnRadius) {
                // Chance = spawnChance plus the player's branch bonus for BAD_FOOD and BRANCH, or
                // the food bonus otherwise; e.g. 0.5 + 0.1 gives a 60% chance on each roll.
                bool ifExistenceChance = Random.Range(0f, 1f) < (spawnChance + (itemId >= ItemResource.BAD_FOOD ? Managers.playerManager.branchChanceInc : Managers.playerManager.foodChanceInc));
                // In the winter scene, food skips the roll: it spawns if isExisted is still set,
                // and otherwise the loop ends and the item stays hidden.
                if (isFood && Managers.windowManager.levelName == Managers.seasonManager.seasonScenes[(int)SeasonManager.Season.WINTER]) {
                    if (!isExisted) {
                        break;
                    }
                    respawned = true;
                    state = ItemState.SPAWNING;
                    StartCoroutine(Spawning());
                    break;
                }
                if (respawned || ifExistenceChance) {
                    respawned = true;
                    state = ItemState.SPAWNING;
                    StartCoroutine(Spawning());
                    break;
                } else {
                    // A failed roll waits spawnInterval plus the 1 s at the end of the loop before
                    // it tries again.
                    yield return new WaitForSeconds(spawnInterval);
                }
            }
            yield return new WaitForSeconds(1);
        }
    }

    IEnumerator Spawning() {
        transform.localScale = Vector3.zero;
        _mesh.enabled = true;
        transform.position = spawnCenter;
        transform.eulerAngles = spawnRot;
        float growth = 0;

        // Grows by 0.05 each step with no clamp, so the last step can pass baseScale; a base scale
        // of 0.12 ends at 0.15.
        while (growth < baseScale) {
            growth += 0.05f;
            Managers.helpVector3.x = growth;
            Managers.helpVector3.y = growth;
            Managers.helpVector3.z = growth;
            transform.localScale = Managers.helpVector3;
            yield return new WaitForSeconds(0.01f);
        }
        // The collider is turned on only once the item is fully grown, which puts picking in the
        // IDLE state.
        _collider.enabled = true;
        state = ItemState.IDLE;
        StartCoroutine("Idle");
    }

    IEnumerator Idle() {
        while (state == ItemState.IDLE) {
            // Unlike Disabled, this measures from the item's current position.
            float distToPlayer = Vector3.Distance(transform.position, Managers.playerManager.playerScript.transform.position);
            // Leaving the radius clears respawned, so a new chance roll is needed when the player
            // comes back.
            if (distToPlayer > Managers.playerManager.itemSpawnRadius) {
                if (transform.position != spawnCenter) {
                    respawned = false;
                }
                respawned = false;
                state = ItemState.DISABLED;
                StartCoroutine(Disabled());
                break;
            }
            yield return new WaitForSeconds(1);
        }
    }

    /// <summary>
    /// Moves the item under the drop slot and clears both flags, so after spawnInterval it waits
    /// for a successful roll; in the winter scene food never returns.
    /// </summary>
    public void Respawn(bool eating = false) {
        isExisted = false;
        respawned = false;
        transform.SetParent(Managers.playerManager.slotToDrop.transform);
        state = ItemState.DISABLED;
        StartCoroutine(Disabled(spawnInterval, eating));
    }


    /// <summary>
    /// Pick and Drop leave state unchanged. The collider is turned off while the item is carried,
    /// and its rotation is set absolutely to pickRotateOverride.
    /// </summary>
    public void Pick() {
        _collider.enabled = false;
        transform.SetParent(Managers.playerManager.slotToPick.transform);
        transform.position = Managers.playerManager.slotToPick.transform.position;
        transform.eulerAngles = pickRotateOverride;
        Managers.helpVector3.x = pickScale;
        Managers.helpVector3.y = pickScale;
        Managers.helpVector3.z = pickScale;
        transform.localScale = Managers.helpVector3;
    }

    /// <summary>
    /// Disabled with eating set starts shrinking from this same childPickScale.
    /// </summary>
    public void ChildPick() {
        _collider.enabled = false;
        transform.SetParent(Managers.childManager.slotToPick.transform);
        transform.position = Managers.childManager.slotToPick.transform.position;
        transform.eulerAngles = pickRotateOverride;
        Managers.helpVector3.x = Managers.childManager.childPickScale;
        Managers.helpVector3.y = Managers.childManager.childPickScale;
        Managers.helpVector3.z = Managers.childManager.childPickScale;
        transform.localScale = Managers.helpVector3;
    }

    /// <summary>
    /// Places the item 0.1 units along the player's up direction and restores its base scale.
    /// </summary>
    public void Drop() {
        _collider.enabled = true;
        transform.SetParent(Managers.playerManager.slotToDrop.transform);
        transform.position = Managers.playerManager.playerScript.transform.position + Managers.playerManager.playerScript.transform.up * 0.1f;
        transform.localScale = Vector3.one * baseScale;
    }
}
