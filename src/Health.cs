using UnityEngine;

/// <summary>
/// A soldier's health. Under 0.1 the soldier dies in its stance and comes back 5 seconds later at
/// its team's start point.
/// </summary>
public class Health : MonoBehaviour {
	public float health = 100;
	public bool bDeath = false;
	public float lastTimeHit;
	float timeToComeBack;

	void Update () {
		if (health < 0.1f && !bDeath) {
			bDeath = true;
			timeToComeBack = 5;
			// Dying, crouching_dying or lying_dying.
			if (GetComponent<controller>().isLying)
				GetComponent<Animator>().SetInteger("Status", 19);
			else if (GetComponent<controller>().isCrouching)
				GetComponent<Animator>().SetInteger("Status", 9);
			else
				GetComponent<Animator>().SetInteger("Status", 4);
			if (GetComponent<computerController>() != null)
				GetComponent<computerController>().stopNavigation();
		}
		if (bDeath) {
			timeToComeBack -= Time.deltaTime;
			if (timeToComeBack < 0) {
				transform.position = GameObject.Find("Main Camera").GetComponent<NavigationPoints>().getStartPoint(tag);
				health = 100;
				bDeath = false;
				GetComponent<Animator>().SetInteger("Status", 1);
			}
		}
	}
}
