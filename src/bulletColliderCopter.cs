using UnityEngine;

public class bulletColliderCopter : MonoBehaviour {
	GameObject spark;
	bool bHit;

	void Start() {
		spark = (GameObject) Object.Instantiate(GameObject.Find("SparksCopter"));
	}
	void OnDestroy() {
		Destroy(spark, 0.5f);
	}

	void OnTriggerEnter(Collider other) {
		float strenght = 45;
		// Only the first object with Health that the bullet enters takes the fixed 45 damage;
		// sparks and the bullet are removed either way.
		if (other.transform.root.GetComponent<Health>() != null && !bHit) {
			other.transform.root.GetComponent<Health>().health = other.transform.root.GetComponent<Health>().health - strenght;
			bHit = true;
		}
		
		spark.transform.position = transform.position;
		Destroy(spark, 0.5f);
		Destroy(transform.gameObject, 0.8f);
	}

}
