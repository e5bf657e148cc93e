/*
 * Places the camera each frame relative to the object named MySoldier, and stops once its Health
 * reports death. View 1 follows behind and above the soldier through detour. View 2 snaps to named
 * camera slots chosen from the controller's animator state and posture flags, and sets field of
 * view and near clip. The public team counters are raised by bulletCollider on kills.
 */
using UnityEngine;

public class camera : MonoBehaviour {
	GameObject MS;

	GameObject CSS;
	GameObject CSR;
	GameObject CSC;
	GameObject CSL;
	GameObject CSSG;

	float timeToChange = 0.0f;
	
	public int terrorists  = 0;
	public int swat = 0;
	public int level = 1;
	public int cameraView = 1; //up, 1: over man, 2: front
	public int matchForKills = 15;

	void Start () {
		MS = GameObject.Find("MySoldier");		
		CSS = GameObject.Find ("CamSlotStand");
		CSR = GameObject.Find ("CamSlotRun");
		CSC = GameObject.Find ("CamSlotCrouch");
		CSL = GameObject.Find ("CamSlotLie");
		CSSG = GameObject.Find ("CamSlotGrenade");		
	}
	
	void Update () {
		if (MS.GetComponent<Health>().bDeath)
			return;
		timeToChange -= Time.deltaTime;			
		if (cameraView == 1) {
			// Adding 180 puts the point behind the soldier: facing 0° gives a point 2.33 units
			// toward negative z, raised 2.8 units with a 10° downward tilt.
			Vector3 detourPoint = detour(MS.transform.position, 2.33f, MS.transform.rotation.eulerAngles.y + 180);			
			transform.position = new Vector3(detourPoint.x, MS.transform.position.y + 2.8f, detourPoint.z);
			transform.rotation = Quaternion.Euler(new Vector3(10.0f, MS.transform.rotation.eulerAngles.y, 0));		
		} else if (cameraView == 2) {
			// The branches are checked in priority order (Dragunov aiming, reloading, grenade,
			// running, crouching, lying, standing), and the first match wins.
			if (MS.GetComponent<controller>().asf.nameHash == MS.GetComponent<controller>().aiming &&
			    MS.GetComponent<Shooting>().gun == "Dragunov") {
				//snipe view
				camera.fieldOfView = 33;
				camera.nearClipPlane = 1.3f;
				transform.position = CSS.transform.position;
			} else if (MS.GetComponent<controller>().asf.nameHash == MS.GetComponent<controller>().lying_reloading ||
					   MS.GetComponent<controller>().asf.nameHash == MS.GetComponent<controller>().crouching_reloading ||
					   MS.GetComponent<controller>().asf.nameHash == MS.GetComponent<controller>().reloading) {
				// Reloading changes only the near clip, so position and field of view keep
				// whatever the previous frame set.
				camera.nearClipPlane = 0.15f;

			} else if (MS.GetComponent<controller>().asf.nameHash == MS.GetComponent<controller>().lying_grenade ||
			           MS.GetComponent<controller>().asf.nameHash == MS.GetComponent<controller>().crouching_grenade ||
			           MS.GetComponent<controller>().asf.nameHash == MS.GetComponent<controller>().grenade) {
				//aceess to grenade position
				if (MS.GetComponent<controller>().asf.nameHash == MS.GetComponent<controller>().lying_grenade) {
					camera.nearClipPlane = 1.2f;
					transform.position = CSL.transform.position;
				} else if (MS.GetComponent<controller>().asf.nameHash == MS.GetComponent<controller>().crouching_grenade) {
					camera.nearClipPlane = 2;
					transform.position = CSC.transform.position;
				} else if (MS.GetComponent<controller>().asf.nameHash == MS.GetComponent<controller>().grenade) {
					camera.nearClipPlane = 2;
					transform.position = CSS.transform.position;
				}
				camera.fieldOfView = 50;		
				// Standing uses the 0.4 near clip until timeToChange drops below zero, for example
				// up to 0.2 s after a grenade or 0.3 s after running.
				timeToChange = 0.2f; //go down little bit to rotation grenade to 0, now is small before go down
			} else if (MS.GetComponent<controller>().isRunnig) {
				//view to running
				transform.position = CSR.transform.position;
				camera.fieldOfView = 50;
				camera.nearClipPlane = 0.1f;
				timeToChange = 0.3f;
			} else if (MS.GetComponent<controller>().isCrouching) {
				//crounch? 0.3;
				transform.position = CSC.transform.position;
				camera.fieldOfView = 50;
				camera.nearClipPlane = 0.3f;
				timeToChange = 0.3f;
			} else if (MS.GetComponent<controller>().isLying) {
				//lying?	
				transform.position = CSL.transform.position;
				transform.rotation = Quaternion.Euler(new Vector3(0.0f, MS.transform.rotation.eulerAngles.y, 0));
				camera.fieldOfView = 50;
				camera.nearClipPlane = 0.3f;
				timeToChange = 0.3f;
			} else {
				//view to standing?	
				transform.position = CSS.transform.position;
				camera.fieldOfView = 40;
				if (timeToChange < 0) {
					camera.nearClipPlane = 0.15f;
				} else {
					//from grenade
					camera.nearClipPlane = 0.4f;
				}
			}
			transform.rotation = MS.transform.rotation;
		}
	}

	/// <summary>
	/// Returns the point that lies distance away from origin along a heading in degrees, where 0 is
	/// +z and 90 is +x, with y set to 0; for example, angle 90 and distance 2 move x by 2.
	/// </summary>
	public Vector3 detour(Vector3 origin, float distance, float angle)
	{
		float newZ;
		float newX;
		
		newZ = origin.z + distance*Mathf.Cos(angle*Mathf.PI/180);
		newX = origin.x + distance*Mathf.Sin(angle*Mathf.PI/180);
		
		return new Vector3(newX,0f,newZ);
	}

}
