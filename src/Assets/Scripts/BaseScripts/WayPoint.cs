/*
 * Holds one per-object flag, stopHere, which is true unless set otherwise.
 */
using UnityEngine;

public class WayPoint : MonoBehaviour
{
	public bool stopHere = true;
}
