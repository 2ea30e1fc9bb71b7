/*
 * Hides a buried object under a snow mound that the player digs away. Awake hides the mound and
 * turns off its colliders; Activate stores the object, deactivates it when it is an item, and
 * shows the mound. The trigger handlers show or hide the special button while the player stands at
 * the heap. Deactivate runs Disable, which frees the object, sinks the mound over the digging time
 * and destroys it.
 */
using System.Collections;
using UnityEngine;

public class SnowHeapScript : MonoBehaviour {
    Collider[] _colliders;
    MeshRenderer _mesh;

    /// <summary>
    /// Set by Activate and used by Disable, so Deactivate must only follow Activate.
    /// </summary>
    GameObject diggedObj;

    void Awake() {
        _colliders = GetComponentsInChildren<Collider>();
        _mesh = GetComponentInChildren<MeshRenderer>();
        // Colliders start off, so a heap with nothing buried in it never fires triggers.
        foreach (Collider c in _colliders)
            c.enabled = false;
        _mesh.enabled = false;
    }

    void OnTriggerEnter(Collider other) {
        if (other.gameObject == Managers.playerManager.playerScript.gameObject) {
            // Records this heap on the player. OnTriggerExit checks that record, so leaving an
            // older heap does not hide the button shown for this one.
            Managers.playerManager.playerScript.snowHeap = this;
            Managers.windowManager.windowGame.curSpecialImage.sprite = Managers.windowManager.windowGame.specialImages[7];
            Managers.windowManager.specialButtonState = WindowManager.SpecialButtonState.SNOW_HEAP;
            Managers.windowManager.specialButton.SetActive(true);
        }
    }

    void OnTriggerExit(Collider other) {
        if (other.gameObject == Managers.playerManager.playerScript.gameObject &&
            Managers.playerManager.playerScript.snowHeap != null
            && Managers.playerManager.playerScript.snowHeap == this) {
            Managers.windowManager.specialButtonState = WindowManager.SpecialButtonState.DISABLE;
            Managers.windowManager.specialButton.SetActive(false);
        }
    }

    IEnumerator Disable() {
        float scale = transform.localScale.x;
        foreach (Collider c in _colliders)
            c.enabled = true;
        Managers.windowManager.specialButtonState = WindowManager.SpecialButtonState.DISABLE;
        Managers.windowManager.specialButton.SetActive(false);
        float delta = 0.01f;
        // Items that Activate deactivated are turned back on; IceCorn objects get their own
        // Activate call.
        if (diggedObj.GetComponent<ItemScript>() != null) {
            diggedObj.SetActive(true);
        }
        IceCornScript ic = diggedObj.GetComponent<IceCornScript>();
        if (ic != null) ic.Activate();
        // Spreads a drop of twice the scale over diggingSpeed/deltaTime frames; scale 1, speed 2 s
        // and deltaTime 0.02 give 100 steps of 0.02.
        delta = transform.localScale.x * 2 / (Managers.playerManager.diggingSpeed / Time.deltaTime);
        Vector3 downDelta = Vector3.up * delta;
        float timer = 0;
        // With the mesh hidden the sinking is skipped, but the heap is still destroyed.
        if (_mesh.enabled)
            while (timer < Managers.playerManager.diggingSpeed) {
                transform.position -= downDelta;
                timer += Time.deltaTime;
                yield return new WaitForSeconds(Time.deltaTime);
            }

        _mesh.enabled = false;
        foreach (Collider c in _colliders)
            c.enabled = false;
        enabled = false;
        Destroy(gameObject);
    }

    public void Deactivate() {
        StartCoroutine(Disable());
    }

    public void Activate(GameObject obj) {
        diggedObj = obj;
        if (diggedObj.GetComponent<ItemScript>() != null) {
            diggedObj.SetActive(false);
        }
        foreach (Collider c in _colliders)
            c.enabled = true;
        _mesh.enabled = true;
    }
}
