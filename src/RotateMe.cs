/*
 * Spins its object every frame about each enabled local axis, at rotationSpeed degrees per second
 * scaled by frame time.
 */
using UnityEngine;

 
public class RotateMe : MonoBehaviour {
	public float rotationSpeed;
	public bool AxisX = true;
	public bool AxisY =false;
	public bool AxisZ =false;
	void Update () {
		if(AxisX)transform.Rotate (Vector3.right * Time.deltaTime*rotationSpeed);
		if(AxisY)transform.Rotate (Vector3.up * Time.deltaTime*rotationSpeed);
		if(AxisZ)transform.Rotate (Vector3.forward * Time.deltaTime*rotationSpeed);
	}
}
