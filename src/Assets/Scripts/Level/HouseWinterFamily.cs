/*
 * Hides a winter family model while the player is out of range. A coroutine started in Start
 * measures the distance to the player once a second. Beyond the item spawn radius it disables the
 * skinned mesh, the animator and the first child MeshRenderer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HouseWinterFamily : MonoBehaviour
{
    private SkinnedMeshRenderer _mesh;
    private Animator _animator;
    private MeshRenderer iconMesh;

    void Start()
    {
        _mesh = GetComponentInChildren<SkinnedMeshRenderer>();
        _animator = GetComponent<Animator>();
        iconMesh = GetComponentInChildren<MeshRenderer>();
        StartCoroutine(Idle());
    }

    IEnumerator Idle()
    {
        float distance;
        while (true)
        {
            distance = Vector3.Distance(transform.position, Managers.playerManager.playerScript.transform.position);
            if (distance > Managers.playerManager.itemSpawnRadius)
            {
                _mesh.enabled = false;
                _animator.enabled = false;
                iconMesh.enabled = false;
            }
            else if (_mesh.enabled == false)
            {
                _mesh.enabled = true;
                _animator.enabled = true;
                iconMesh.enabled = true;
            }
            yield return new WaitForSeconds(1.0f);
        }
    }
}
