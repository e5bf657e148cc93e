using UnityEngine;

public class bulletColliderCopter : MonoBehaviour {
	GameObject spark;

	void Start() {
		spark = (GameObject) Object.Instantiate(GameObject.Find("SparksCopter"));
	}

	void OnTriggerEnter(Collider other) {
		float strenght = 45;
		// Only objects with Health take the fixed 45 damage; sparks and the bullet are removed
		// either way.
		if (other.transform.root.GetComponent<Health>() != null)
			other.transform.root.GetComponent<Health>().health = other.transform.root.GetComponent<Health>().health - strenght;
		
		spark.transform.position = transform.position;
		Destroy(spark, 0.5f);
		Destroy(transform.gameObject, 0.8f);
	}

}
