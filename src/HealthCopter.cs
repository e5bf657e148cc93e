using UnityEngine;

public class HealthCopter : MonoBehaviour {
	// The copter goes down once this falls under 1.
	public float health = 100;
}
