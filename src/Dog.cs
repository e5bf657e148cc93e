using UnityEngine;

/// <summary>
/// An unlocked live dog runs at the nearest living soldier tagged biteToTag and bites it within
/// 1.5 units; with none left it goes back to basePosition.
/// </summary>
public class Dog : MonoBehaviour {
	public bool bDie = false;
	public bool bLocked = false;
	public string biteToTag = "Swat";
	public Vector3 basePosition = Vector3.zero;

	void Update () {
		if (bDie || bLocked)
			return;
		GameObject target = null;
		float nearest = float.MaxValue;
		foreach (GameObject soldier in GameObject.FindGameObjectsWithTag(biteToTag)) {
			if (soldier.GetComponent<Health>() == null || soldier.GetComponent<Health>().health < 0.1f)
				continue;
			if (Vector3.Distance(transform.position, soldier.transform.position) < nearest) {
				nearest = Vector3.Distance(transform.position, soldier.transform.position);
				target = soldier;
			}
		}
		if (target == null) {
			GetComponent<NavMeshAgent>().SetDestination(basePosition);
			return;
		}
		GetComponent<NavMeshAgent>().SetDestination(target.transform.position);
		// 20 health a second.
		if (nearest < 1.5f) {
			target.GetComponent<Health>().health = target.GetComponent<Health>().health - 20 * Time.deltaTime;
			target.GetComponent<Health>().lastTimeHit = Time.fixedTime;
		}
	}

	public void stopNavigation () {
		if (GetComponent<NavMeshAgent>() != null)
			GetComponent<NavMeshAgent>().Stop(true);
	}
}
