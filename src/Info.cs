using UnityEngine;

/// <summary>
/// A soldier's match record. Its name is the soldier's own name.
/// </summary>
public class Info : MonoBehaviour {
	public float points;
	public int kills;
	public int deaths;
}
