/*
 * Holds a shot's owner, damage, range and target tag for bulletCollider to read on hit, and keeps
 * the shot from sinking below ground.
 */
using UnityEngine;

public class bullet : MonoBehaviour {
	public GameObject bulletOwner;
	public float strenght = 25.0f;
	public int clipSize = 30;
	public int bulletInClip = 30;
	public int totalBullets = 300;
	public int efficientDistance = 50;
	public float fireRate = 1.0f;
	public string shootToTag = string.Empty;
		
	void Update () {
		if (transform.position.y < 0)
			transform.position += new Vector3(0, -transform.position.y, 0);
	}
}
