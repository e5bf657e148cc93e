/*
 * Flies the object toward its target at 100 units per second and destroys it on arrival, along
 * with its spawned sparks copy.
 */
using UnityEngine;

public class bulletCopter : MonoBehaviour {

	GameObject spark;
	
	void Start() {
		spark = (GameObject) Object.Instantiate(GameObject.Find("SparksCopter"));
	}
	void OnDestroy() {
		Destroy(spark);
	}
	public Vector3 to = Vector3.zero;

	void Update () {
		// A zero target means no flight yet.
		if (to != Vector3.zero) {
			transform.position = Vector3.MoveTowards(transform.position, to, Time.deltaTime * 100);
			if (Vector3.Distance(transform.position, to) < 0.005f) {
				print ("destroy in position " + transform.position	+ " to " + to);
				Destroy(transform.gameObject);
			}
		}
	}
}
