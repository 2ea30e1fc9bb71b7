/*
 * Shows a snow particle effect that turns on and off at intervals while the player is outside, and
 * stops it while inside a house. The coroutine started in Start toggles snowFlakesEnabled and the
 * particle system every snowFlakesInterval_secs. Update also flips the flag on frames where
 * Time.time is an exact multiple of that interval, then syncs the particle state to the flag.
 * Outside, Update keeps the emitter offsetForward ahead of the target and offsetY above it. For
 * example, a target at the origin facing +z gives (0, 5, 10).
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SnowflakesScript : MonoBehaviour
{
    [SerializeField]
    private GameObject target;
    [SerializeField]
    private ParticleSystem snowflakesParticle;

    private float snowFlakesCooldown;

    private bool snowFlakesEnabled;

    public float offsetForward = 10;
    public float offsetY = 5;

    void Update()
    {
        if (Managers.playerManager.insideHouse)
        {
            if (snowflakesParticle.isPlaying)
            {
                snowflakesParticle.Stop();
            }
        }
        else
        {
            if (Time.time % Managers.seasonManager.snowFlakesInterval_secs == 0)
            {
                if (!snowFlakesEnabled)
                {
                    snowFlakesEnabled = true;
                }
                else
                {
                    snowFlakesEnabled = false;
                }
            }
            if (snowFlakesEnabled)
            {
                if (!snowflakesParticle.isPlaying)
                {
                    snowflakesParticle.Play();
                }
            }
            else
            {
                if (snowflakesParticle.isPlaying)
                {
                    snowflakesParticle.Stop();
                }
            }

            transform.position = target.transform.position + target.transform.forward * offsetForward + Vector3.up * offsetY;
        }
    }

    void Start()
    {
        StartCoroutine(SnowFlakesCor());
    }

    /// <summary>
    /// While the player is inside, the loop only stops the particles and waits one frame. When the
    /// player steps out, the next pass toggles the flag again before waiting.
    /// </summary>
    IEnumerator SnowFlakesCor()
    {
        while (true)
        {
            if (!Managers.playerManager.insideHouse)
            {
                if (!snowFlakesEnabled)
                {
                    snowFlakesEnabled = true;
                    snowflakesParticle.Play();
                }
                else
                {
                    snowFlakesEnabled = false;
                    snowflakesParticle.Stop();
                }

                yield return new WaitForSeconds(Managers.seasonManager.snowFlakesInterval_secs);
            }
            else
            {
                if (snowflakesParticle.isPlaying)
                {
                    snowflakesParticle.Stop();
                }

                yield return null;
            }
        }
    }
}
