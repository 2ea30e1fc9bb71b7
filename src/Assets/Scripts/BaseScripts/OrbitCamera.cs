/*
 * Eases this camera's position and rotation toward the target transform each physics step, pulling
 * it toward anything in between. Start also launches two coroutines, the tree fading only when the
 * season is not winter. TransparentTree casts along the view every second and gives layer-10
 * objects per-object materials with a distance-based cutout. It restores treeMaterial on objects
 * that leave the ray, using lastHitted to compare passes. Home keeps a home marker on screen while
 * the house is roughly ahead of the player.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OrbitCamera : MonoBehaviour
{

	public Transform target;

	[SerializeField]
	Material treeMaterial;
	/// <summary>
	/// Objects faded in the previous pass; anything here but not in the new pass gets its shared
	/// material back.
	/// </summary>
	List<GameObject> lastHitted;

    public float minCroneAlpha = 0.3f;
    public float maxCroneAlpha = 0.4f;
    public float treeHitDistance = 60;

    void Start()
    {
		lastHitted = new List<GameObject>();
        if (Managers.seasonManager.curSeason != SeasonManager.Season.WINTER)
        {
            StartCoroutine("TransparentTree");
        }
		StartCoroutine(Home());
    }
	
	void FixedUpdate()
	{
        if (!Managers.playerManager.playerMove.cameraClip)
        {
            CameraClip();
        }
        else
        {
            CameraClip();
        }
		// The rotation moves 30% of the remaining way each step instead of snapping.
		transform.rotation = Quaternion.Lerp(transform.rotation, target.rotation, 0.3f);
    }

    IEnumerator TransparentTree()
    {
        while (true)
        {
            RaycastHit[] hits;
			hits = Physics.RaycastAll(transform.position, transform.forward, treeHitDistance);
			List<GameObject> curHitted = new List<GameObject>();

			foreach (var h in hits)
			{
				if (h.transform.gameObject.layer == 10 && 
					!curHitted.Contains(h.transform.gameObject))
				{
					// Nearer hits get a larger cutout: a hit 15 of 60 units away gives 0.75, which
					// the clamp then brings into the 0.3–0.4 range with the default fields.
					float cutoutValue = 1 - (h.distance / treeHitDistance);

					cutoutValue = Mathf.Clamp(cutoutValue, minCroneAlpha, maxCroneAlpha);
					h.transform.gameObject.GetComponent<Renderer>().material.SetFloat("_Cutout", cutoutValue);
					curHitted.Add(h.transform.gameObject);
                }
            }

            // The reverse ray from the far end can catch colliders the forward ray started inside.
            // Its distance is measured from the far end, so the plain ratio also grows toward the
            // camera.
            hits = Physics.RaycastAll(transform.position + transform.forward * treeHitDistance, -transform.forward, treeHitDistance);
            foreach (var h in hits)
            {
                if (h.transform.gameObject.layer == 10 &&
                    !curHitted.Contains(h.transform.gameObject))
                {
                    float cutoutValue = h.distance / treeHitDistance;

                    cutoutValue = Mathf.Clamp(cutoutValue, minCroneAlpha, maxCroneAlpha);
                    h.transform.gameObject.GetComponent<Renderer>().material.SetFloat("_Cutout", cutoutValue);
                    curHitted.Add(h.transform.gameObject);
                }
            }

			foreach (var l in lastHitted)
			{
				if (!curHitted.Contains(l))
				{
					// Reading .material made a per-object copy, so that copy is destroyed before
					// the shared material goes back.
					Destroy(l.GetComponent<Renderer>().material);
					l.GetComponent<Renderer>().sharedMaterial = treeMaterial;
				}
			}
			lastHitted = curHitted;
			yield return new WaitForSeconds(1);
        }
    }

    void CameraClip()
	{
		RaycastHit[] hits;
		// Casts from the player's center toward the target, only as far as the target, to find
		// what lies between them.
		hits = Physics.RaycastAll(Managers.playerManager.playerScript.center.position, target.position - Managers.playerManager.playerScript.center.position,
			Vector3.Distance(target.position, Managers.playerManager.playerScript.center.position));

		if (hits.Length != 0)
		{
			foreach (var hit in hits)
			{
				if (hit.transform.gameObject != Managers.playerManager.playerScript.gameObject &&
					hit.transform.gameObject.layer == 8 || hit.transform.gameObject.layer == 14)
				{
					// On a matching hit the camera moves 30% toward the hit point plus 0.3 units
					// along target.forward, then returns before the usual ease toward the target.
					Vector3 newPos = Vector3.Lerp(transform.position, hit.point, 0.3f);
					transform.position = newPos + target.forward * 0.3f;
					return;
				}
			}
		}

		transform.position = Vector3.Lerp(transform.position, target.position, 0.3f);
	}

    IEnumerator Home()
    {
        while (true)
        {
			// The marker shows only while the window is active, the player is outside and the
			// house is within 90° of the player's facing. Its screen point is clamped so it stays
			// on the screen edge.
			if (Managers.windowManager.windowGameObject.gameObject.activeSelf && !Managers.playerManager.insideHouse)
			{
				var h = Managers.playerManager.house;
				if (h != null &&
					Vector3.Angle(Managers.playerManager.playerScript.gameObject.transform.forward,
					h.gameObject.transform.position - Managers.playerManager.playerScript.gameObject.transform.position) < 90)
				{
					Managers.windowManager.homeImage.gameObject.SetActive(true);
					Managers.helpVector2 = Camera.main.WorldToScreenPoint(h.gameObject.transform.position);
					Managers.helpVector3.Set(
						Mathf.Clamp(Managers.helpVector2.x, 0, Screen.width),
						Mathf.Clamp(Managers.helpVector2.y, 0, Screen.height),
						0
					);
					Managers.windowManager.homeImage.rectTransform.position = Managers.helpVector3;
				}
				else
				{
					Managers.windowManager.homeImage.gameObject.SetActive(false);
				}
			}
			else
			{
				Managers.windowManager.homeImage.gameObject.SetActive(false);
			}

			yield return null;
		}
	}
}
