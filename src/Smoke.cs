/*
 * Moves the object toward a target by a third of the start-to-target gap each frame, until it
 * overshoots.
 */
using UnityEngine;

public class Smoke : MonoBehaviour {	
	public Vector3 from = Vector3.zero;
	public Vector3 to = Vector3.zero;
	float lastDistance = 10000;

	void Update () {
		if (from == Vector3.zero)
			return;
		transform.position += (to - from)/3;
		// A growing distance means the step passed the target, so motion stops.
		if (Vector3.Distance(transform.position, to) > lastDistance) {
			from = Vector3.zero;
		}
		lastDistance = Vector3.Distance(transform.position, to);
	}
}
