/*
 * Plays the shell's sound once after two seconds, and keeps the shell at or above ground level.
 */
using UnityEngine;

public class bulletShell : MonoBehaviour {
	bool bPlay = false;
	float timeToPlay = 2.0f;

	void Update () {
		timeToPlay -= Time.deltaTime;
		if (timeToPlay < 0 && !bPlay) {
			bPlay = true;
			transform.audio.Play();	
		}

		if (transform.position.y < 0)
			transform.position += new Vector3(0, -transform.position.y, 0);
	}
}
