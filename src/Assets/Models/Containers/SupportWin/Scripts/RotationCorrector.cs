/*
 * Tilts this object so its up axis follows the surface around it. Start records how far each step
 * marker is from the center. Correction then casts a ray from the center toward each marker and
 * sums the normals of the first hits on layers 8 or 14, plus a short downward ray that only checks
 * whether ground is there. Each call makes at most one small pitch nudge and one small roll nudge,
 * keeping a nudge only when it brings up closer to the summed normal, so the object converges over
 * repeated calls.
 */
using UnityEngine;

public class RotationCorrector : MonoBehaviour {

	[SerializeField]
	private GameObject[] steps;
	private float[]	magnitudes;
	private Vector3 calcNormal;
	[SerializeField]
	private Transform center;
	public bool correctionPause;

	private float rotateLimit = 360;

	private void Start ()	{
		// magnitudes[i] is the fixed ray length toward step i, measured once here; steps and
		// center must be assigned before Start runs.
		magnitudes = new float[steps.Length];
		for(int i = 0; i < steps.Length; i++){
			magnitudes[i] = Vector3.Distance(steps[i].transform.position, center.position);
		}
	}

	public void Correction() {
		calcNormal = Vector3.zero;
		bool groundFound = false;
		RaycastHit[] downHits = Physics.RaycastAll(center.position, -transform.up, 2);
		for(int j = 0; j < downHits.Length; j++){
			if(downHits[j].transform.gameObject.layer == 8 || downHits[j].transform.gameObject.layer == 14){
				groundFound = true;
				break;
			}
		}


		for(int i = 0; i < steps.Length; i++){
			RaycastHit[] hits = Physics.RaycastAll(center.position, steps[i].transform.position - center.position, magnitudes[i]);
			for(int j = 0; j < hits.Length; j++){
				if(hits[j].transform.gameObject.layer == 8 || hits[j].transform.gameObject.layer == 14){
					calcNormal += hits[j].normal;
					break;
				}
			}
		}
		// With no step hit and no ground below, the object aims for world up and rights itself in
		// the air.
		if(calcNormal == Vector3.zero && !groundFound){
			calcNormal = Vector3.up;
		}
		float startAngle = Vector3.Angle(calcNormal, transform.up);
		Quaternion maxRotation = transform.rotation;
		// The step size scales with the error: 8° off gives 0.5° per nudge, and 3.2° off gives
		// 0.2, which is raised to the 0.3° floor so small errors still close.
		float mFactor = startAngle / 16;
		if(mFactor < 0.3f){
			mFactor = 0.3f;
		}
		float maxDifference = 1;

		if(calcNormal != Vector3.up){
			correctionPause = false;
		}

		// Each axis tries +mFactor first, restores maxRotation and tries -mFactor if that is not
		// better, and stays put if neither is; roll is tried after pitch, starting from the best
		// pitch.
		if(startAngle > maxDifference && !correctionPause){
			transform.Rotate(mFactor, 0, 0);
			float calcAngle1 = Vector3.Angle(calcNormal, transform.up);
			if(calcAngle1 < startAngle && Vector3.Angle(transform.up, Vector3.up)< rotateLimit){
				startAngle = calcAngle1;
				maxRotation = transform.rotation;
			} else {
				transform.rotation = maxRotation;
				transform.Rotate(-mFactor, 0, 0);
				calcAngle1 = Vector3.Angle(calcNormal, transform.up);
				if(calcAngle1 < startAngle && Vector3.Angle(transform.up, Vector3.up)< rotateLimit){
					startAngle = calcAngle1;
					maxRotation = transform.rotation;
				} else {
					transform.rotation = maxRotation;
				}
			}

			transform.Rotate(0, 0, mFactor);
			calcAngle1 = Vector3.Angle(calcNormal, transform.up);
			if(calcAngle1 < startAngle && Vector3.Angle(transform.up, Vector3.up)< rotateLimit){
				startAngle = calcAngle1;
				maxRotation = transform.rotation;
			} else {
				transform.rotation = maxRotation;
				transform.Rotate(0, 0, -mFactor);
				calcAngle1 = Vector3.Angle(calcNormal, transform.up);
				if(calcAngle1 < startAngle && Vector3.Angle(transform.up, Vector3.up)< rotateLimit){
					startAngle = calcAngle1;
					maxRotation = transform.rotation;

				} else {
					transform.rotation = maxRotation;
				}

			}

		}

		// Pausing needs a world-up target within 1°; any other normal clears the pause earlier in
		// the next call.
		if(calcNormal == Vector3.up && startAngle <= maxDifference){
			correctionPause = true;
		}
	}

}
