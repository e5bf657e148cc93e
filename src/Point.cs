using UnityEngine;

/// <summary>
/// A waypoint: how long a bot stays on it and whether it may lie or crouch there.
/// </summary>
public class Point : MonoBehaviour {
	public float stayHereFor;
	public bool bCanLie;
	public bool bCanCrouch;
}
