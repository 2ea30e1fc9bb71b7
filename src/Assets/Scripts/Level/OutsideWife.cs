/*
 * Hides the outdoor wife model while the player is far away. A coroutine started in Start checks
 * the distance once a second. It turns the skinned mesh and animator off beyond the item spawn
 * radius, and back on once the player returns within it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OutsideWife : MonoBehaviour
{
    private SkinnedMeshRenderer _mesh;
    private Animator _animator;

    void Start()
    {
        _mesh = GetComponentInChildren<SkinnedMeshRenderer>();
        _animator = GetComponent<Animator>();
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
            }
            else if (_mesh.enabled == false)
            {
                _mesh.enabled = true;
                _animator.enabled = true;
            }
            yield return new WaitForSeconds(1.0f);
        }
    }
}
