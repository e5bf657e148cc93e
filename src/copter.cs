/*
 * Drives an enemy helicopter that, once activated, drifts between random waypoints over the
 * terrain, picks a tagged target within range every few seconds, turns toward it and fires bullets
 * from one of two muzzle children. Update does nothing until activate sets bActive, and its timers
 * count down by Time.deltaTime each frame. When HealthCopter health drops below 1, it spins and
 * sinks, then falls under physics, clears the controller's copter reference on MySoldier and is
 * destroyed three seconds later.
 */
using UnityEngine;

public class copter : MonoBehaviour {
    public Vector3 nextPosition = Vector3.zero;
    public float lastChange = -100;
    public float speed = 2;
    public string fireToTag = "Swat";
    private GameObject target;
    private float timeToFindTarget;
    private float timeToFire;
    public float angle_x;
    public float angle_y;
    private float minHeight = 15;
    private float maxHeight = 30;
    private bool bActive;
    private float timeToActivate;
    private float rotationSpeed;

    void Start () {
        timeToActivate = 1;
    }

    public void activate () {
        bActive = true;
        // The int overload of Random.Range excludes its upper bound, so the spawn height is 15 to
        // 29.
        transform.position = new Vector3(Random.Range(-160,-170),Random.Range(15,30),Random.Range(10,80));
        transform.audio.Play ();
        transform.animation.Play();
    }

    void Update () {
        if (!bActive)
            return;
        if (GetComponent<HealthCopter>().health < 1) {
            // The Rigidbody check makes the crash run once: after a body is added, neither branch
            // runs and physics takes over.
            if ( transform.position.y < 9 && GetComponent<Rigidbody>() == null ) {
                transform.animation.Stop();
                Rigidbody rb = transform.gameObject.AddComponent<Rigidbody>();
                rb.mass = 50;
                transform.FindChild("Hit").audio.Stop();
                GameObject.Find("MySoldier").GetComponent<controller>().copter = null;
                Destroy(transform.gameObject, 3);
            }
            else if (GetComponent<Rigidbody>() == null ) {
                // The spin rate grows by Time.deltaTime each frame and stops growing once it
                // reaches 4, so yaw advances by up to about 4 degrees per frame.
                if (rotationSpeed < 4)
                    rotationSpeed += Time.deltaTime;
                transform.rotation = Quaternion.Euler(new Vector3(transform.rotation.eulerAngles.x,transform.rotation.eulerAngles.y + rotationSpeed,transform.rotation.eulerAngles.z));
                // The x drift is per frame, while the sinking is 0.5 units per second.
                transform.position += new Vector3(-0.08f,-Time.deltaTime/(2),0);
            }
    
            return;
        }
        //random position
        if ((Vector3.Distance(transform.position, nextPosition) < 1.5f) | nextPosition == Vector3.zero) {
            print("get new position");
            nextPosition = getNewPosition();
            speed = Random.Range(2f, 4f);
            angle_x = Random.Range(0f,20f);
        }
        lastChange -= Time.deltaTime;
        if ( (Vector3.Distance(transform.position, nextPosition) < 0.1f && lastChange < -1) | nextPosition == Vector3.zero ) {
            lastChange = Random.Range(0f, 1f);
        }
        if (nextPosition != Vector3.zero) {
            // At 60 fps and speed 3, t is about 0.0017, so each frame covers a small fraction of
            // the remaining distance.
            transform.position = Vector3.Slerp(transform.position, nextPosition, Time.deltaTime * speed / 30);
        }
        timeToFindTarget -= Time.deltaTime;

        if (timeToFindTarget < 0) {
            target = getTarget();
            // The int overload gives 4 to 9 whole seconds.
            timeToFindTarget = Random.Range (4, 10);
        }
        if (target != null) {
            Quaternion lookat = Quaternion.LookRotation(target.transform.position - transform.position);
            angle_y = lookat.eulerAngles.y;
            // Pitch is taken from the look rotation only between 0 and 30 degrees; otherwise the
            // current pitch is kept.
            if ( (lookat.eulerAngles.x < 30) && (lookat.eulerAngles.x > 00) )
                angle_x = lookat.eulerAngles.x;
            else
                angle_x = transform.rotation.eulerAngles.x;
        }
        transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.Euler(new Vector3(angle_x,angle_y, 0)), Time.deltaTime * speed);

        //fire
        timeToFire -= Time.deltaTime;
        if (target != null && timeToFire < 0) {
            if ( Mathf.Abs( Mathf.DeltaAngle(transform.rotation.eulerAngles.y, angle_y)) < 20 ) { //look at target
                if ( Mathf.Abs( (transform.rotation.eulerAngles.x - angle_x) )< 5 ) { //look at 
                    // Short gaps between shots form bursts; rolls below 0.0102 are replaced by a
                    // longer 0.1 to 0.2 second pause.
                    timeToFire = Random.Range(0.01f, 0.1f);
                    if (timeToFire < 0.0102)
                        timeToFire = Random.Range(0.1f, 0.2f);
                    GameObject blt;
                    Vector3 pos = Vector3.zero;
                    float signedSpeed = 1; 
                    if (Random.Range(0,1f) < 0.5) { //Left
                        blt = (GameObject)Instantiate(transform.FindChild("BulltetLeft").gameObject);
                        pos = transform.FindChild("BulltetLeft").transform.position;
                    }
                    else { //Right 
                        blt = (GameObject)Instantiate(transform.FindChild("BulltetRight").gameObject);
                        pos = transform.FindChild("BulltetRight").transform.position;
                        signedSpeed = -1;
                    }
                    blt.transform.position = pos;
                    // The aim point is raised 0.1 to 1 unit, and shifted 0.05 on x and z with the
                    // sign set by the muzzle side.
                    blt.GetComponent<bulletCopter>().to = target.transform.position + new Vector3(0.05f*signedSpeed,Random.Range(0.1f,1),0.05f*signedSpeed);
                    transform.FindChild("Shot").audio.Play();
                }
            }
        }
    }

    Vector3 getNewPosition () {
        Terrain terrain = GameObject.Find("Terrain").GetComponent<Terrain>();
        // Waypoints span the terrain size starting from zero, at a float height from 15 to 30.
        return new Vector3(Random.Range (0,terrain.terrainData.size.x),Random.Range (minHeight,maxHeight),Random.Range(0,terrain.terrainData.size.z)); 
    }

    GameObject getTarget () {
        GameObject[] targets = GameObject.FindGameObjectsWithTag(fireToTag);
        foreach(GameObject to in targets) {
            // Distance is measured from the copter's position with y set to zero. Targets are
            // taken in array order, and the first one between 10 and 150 units away wins.
            float m = Vector3.Distance (transform.position - new Vector3(0, transform.position.y,0), to.transform.position);
            if ( m > 10 && m < 150 ) {
                // MySoldier is skipped half the time, so other tagged objects get picked more
                // often.
                if (to.name == "MySoldier" && Random.Range (0,1f) < 0.5 )
                    continue;
                // Delays the first shot at a new target by 1 to 3 seconds.
                timeToFire = Random.Range (1f, 3f);
                return to.gameObject;
            }
        }
        return null;
    }
}
