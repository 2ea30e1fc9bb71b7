/*
 * Toggles a second camera that glides between two transforms while facing a target. Update reads
 * four keys: one to toggle, two to set the direction and one to pause. Play swaps which camera is
 * enabled, hides or shows the window canvas, and starts or stops the LerpingCamera coroutine. That
 * coroutine steps curLerp at a fixed rate and places the camera on the start–end segment.
 */
using System.Collections;
using UnityEngine;

public class LerpCamera : MonoBehaviour
{
	Camera lerpCamera;
	Camera playerCamera;

	public Transform startPos;
	public Transform endPos;
	public Transform lookAtObj;

	public float lerpInterval = 3;
	public float framesPerSec = 30;
	
	[HideInInspector]
	public float lerpCooldown;
	[HideInInspector]
	public bool isActive;
	[HideInInspector]
	public float curLerp;

	CanvasGroup canvasGroup;
	public KeyCode keyToEnable = KeyCode.C;
	public KeyCode keyToForward = KeyCode.B;
	public KeyCode keyToBackward = KeyCode.N;
	public KeyCode keyToPause = KeyCode.M;
	public bool isPaused = false;
	public bool isForward = true;

	void Start()
	{
		lerpCamera = GetComponent<Camera>();
		playerCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
		canvasGroup = Managers.windowManager.canvas.gameObject.GetComponent<CanvasGroup>();
	}


	void Update()
	{
		if (Input.GetKeyDown(keyToEnable))
		{
			Play();
		}
		if (Input.GetKeyDown(keyToForward))
		{
			isForward = true;
		}
		if (Input.GetKeyDown(keyToBackward))
		{
			isForward = false;
		}
		if (Input.GetKeyDown(keyToPause))
		{
			isPaused = !isPaused;
		}
	}

	public void Play()
	{
		if (!isActive)
		{
			canvasGroup.alpha = 0;
			lerpCamera.enabled = true;
			playerCamera.enabled = false;
			StartCoroutine(LerpingCamera());
			isActive = true;
		}
		else
		{
			// Stopping the coroutine leaves curLerp as it is, so the next Play resumes from the
			// same point on the segment.
			StopAllCoroutines();
			canvasGroup.alpha = 1;
			lerpCamera.enabled = false;
			playerCamera.enabled = true;
			isActive = false;
		}
	}


	IEnumerator LerpingCamera()
	{
		float wt = 1f / framesPerSec;
		// One step every wt seconds, each moving curLerp by wt / lerpInterval, gives a full pass
		// of about lerpInterval seconds: at 30 steps per second over 3 seconds each step adds
		// 1/90.
		float change = wt / lerpInterval;

		while (true)
		{
			if (!isPaused)
			{
				if (isForward)
				{
					// Stepping halts once the camera sits on the end point, and the clamp keeps
					// curLerp within 0..1 either way.
					if (lerpCamera.transform.position != endPos.position)
					{
						curLerp = Mathf.Clamp(curLerp + change, 0, 1);
					}
				}
				else
				{
					if (lerpCamera.transform.position != startPos.position)
					{
						curLerp = Mathf.Clamp(curLerp - change, 0, 1);
					}
				}

				lerpCamera.transform.position = Vector3.Lerp(startPos.position, endPos.position, curLerp);
				lerpCamera.transform.LookAt(lookAtObj);

			}

			yield return new WaitForSeconds(wt);
		}
	}
}
