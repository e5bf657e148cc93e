using UnityEngine;

/// <summary>
/// A live grenade falls; once it lies on the ground its fuse burns down, then it blows up where it
/// lies as a rocket impact does and is removed.
/// </summary>
public class Grenade : MonoBehaviour {
	public bool bCanExplode = false;
	public string owner = string.Empty;
	public float timeToExplode = 2;

	void Update () {
		if (!bCanExplode)
			return;
		if (transform.position.y > 0 || transform.rigidbody.velocity != Vector3.zero)
			return;
		timeToExplode -= Time.deltaTime;
		if (timeToExplode > 0)
			return;
		bCanExplode = false;
		GameObject e = (GameObject) Instantiate(GameObject.Find("Explosion"));
		e.transform.position = transform.position;
		e.transform.FindChild("Detonator").GetComponent<Detonator>().Explode();
		// Only the player throws, and explodeBomb credits MySoldier.
		GameObject.Find("MySoldier").GetComponent<Shooting>().explodeBomb(transform.position);
		Destroy(transform.gameObject);
	}
}
