/*
 * Drives a computer-controlled soldier that walks between navigation points with a NavMeshAgent,
 * waits at each point, scans for opponents by casting rays from the "Muska" child object, and
 * turns to fire when a ray reaches one. Update acts as a state machine chosen by three fields:
 * destination, target and timeToStay, where Vector3.zero means "none" for the two vectors.
 * Movement and posture are handed to the sibling controller component through its bMoveForward,
 * bLie and bCrouch flags, and the route comes from NavigationPoints. Time stamps compared with
 * Time.fixedTime limit how often scans and posture changes happen.
 */
using UnityEngine;

public class computerController : MonoBehaviour {
    private NavMeshAgent agent;
    private GameObject MC;
    private GameObject muska;
    private GameObject cielnik;

    //public float
    public float timeToFindTarget;
    public float fireTime;
    public float timeToStay;

    //public vector3
    public Vector3 destination = Vector3.zero;
    /// <summary>
    /// Vector3.zero means no target; Update picks its branch by whether destination and target are
    /// zero, so a real target at the world origin would read as none.
    /// </summary>
    public Vector3 target;

    GameObject targetObject;

    /// <summary>
    /// Set to the ray's start and end on every getHitPossibility call; nothing in this class reads
    /// them back.
    /// </summary>
    public Vector3 lastDrawFrom;
    public Vector3 lastDrawTo;

    //public gameObject
    public GameObject nearestObject;

    /// <summary>
    /// Time of the last ray that reached an opponent; Update keeps firing for 0.1 s after it even
    /// without a new hit.
    /// </summary>
    float goodAim;
    /// <summary>
    /// Time of the last lie or crouch order; a new one needs at least 5 s since then.
    /// </summary>
    float crouchLiyeTime;
    float lastAction;
    float opponentCheck;
    /// <summary>
    /// Starts at 0, so the first scan while travelling runs at once; after a target is found it
    /// becomes a random 1–6 s gap.
    /// </summary>
    float opponentCheckConst;

    //navigate to near target 
    public float timeToNearOponent;
    /// <summary>
    /// Position from getNearOponent, refreshed at most every 5 s.
    /// </summary>
    public Vector3 vectorToNearOponent = Vector3.zero;

    /// <summary>
    /// Throttle for getTarget: a call within 0.15 s of the last full scan returns Vector3.zero
    /// without scanning.
    /// </summary>
    float lastGetHitPossibility;

    /// <summary>
    /// During the first second after Start, Update pins the body to startingPoint and
    /// startingRotation each frame.
    /// </summary>
    float startTime;
    public Vector3 startingPoint;
    public Vector3 startingRotation;

    //bool
    bool bTargetIsDog;

    float lastFire;
    float lastCheck;

    /// <summary>
    /// Caches the camera and agent, then finds the two weapon children through a fixed bone path;
    /// if any name on that path is missing, FindChild returns null and the chained .transform
    /// throws. A computer player then gets a first destination one unit along world +z and a random
    /// 3–6 s stay.
    /// </summary>
    void Start() {
        startTime = Time.fixedTime;

        MC = GameObject.Find("Main Camera");
        agent = GetComponent<NavMeshAgent>();
        stopNavigation();

        muska = transform.FindChild("Hips").transform
                            .FindChild("Spine").transform
                            .FindChild("Spine1").transform
                            .FindChild("Spine2").transform
                            .FindChild("RightShoulder").transform
                            .FindChild("RightArm").transform
                            .FindChild("RightForeArm").transform
                            .FindChild("RightHand").transform
                            .FindChild("RightInHandThumb").transform
                            .FindChild("RightHandThumb1").transform
                            .FindChild("RightHandThumb2_End").FindChild("weapon").transform
                            .FindChild("Muska").gameObject;

        cielnik = transform.FindChild("Hips").transform
                                    .FindChild("Spine").transform
                                    .FindChild("Spine1").transform
                                    .FindChild("Spine2").transform
                                    .FindChild("RightShoulder").transform
                                    .FindChild("RightArm").transform
                                    .FindChild("RightForeArm").transform
                                    .FindChild("RightHand").transform
                                    .FindChild("RightInHandThumb").transform
                                    .FindChild("RightHandThumb1").transform
                                    .FindChild("RightHandThumb2_End").FindChild("weapon").transform
                                    .FindChild("Cielnik").gameObject;
        print("transform position " + transform.position);
        if (GetComponent<controller>().bComputer) {
            agent.updatePosition = true;
            agent.updateRotation = true;
            destination = transform.position + new Vector3(0, 0, 1.0f);
            print("start destinacia " + destination);
            timeToStay = Random.Range(3.0f, 6.0f);
            agent.SetDestination(destination);
        }
    }
    /// <summary>
    /// Called when a target turns up mid-route. It stops the agent and moves NavigationPoints.index
    /// on by one, wrapping 0 to the last slot: with 4 points, index 0 becomes 3 and index 2 becomes
    /// 3.
    /// </summary>
    public void setBackPoint() {
        if (name == "TERRORIST 0") {
        }
        if (GetComponent<NavigationPoints>().index == -1) {
            Vector3 a = (GetComponent<NavigationPoints>().getPoint(transform.position));
        }
        stopNavigation();
        if (GetComponent<NavigationPoints>().index == 0) {
            GetComponent<NavigationPoints>().index = GetComponent<NavigationPoints>().wayArr.Length - 1;
        }
        else {
            GetComponent<NavigationPoints>().index++;
        }
    }
    /// <summary>
    /// Does nothing while canMove is false. Otherwise it takes the next point from
    /// NavigationPoints.getPoint, draws a random 1–10 s stay for it and restarts agent steering.
    /// </summary>
    public void goToNextPoint() {
        if (!canMove()) {
            return;
        }
        agent.updatePosition = true;
        agent.updateRotation = true;
        destination = (GetComponent<NavigationPoints>().getPoint(transform.position));
        timeToStay = Random.Range(1.0f, 10.0f);
        agent.SetDestination(destination);
    }
    /// <summary>
    /// Turns off agent position and rotation updates, clears the path and stops the agent, so
    /// Update's own rotation code is not overridden. The standing branches call this every frame.
    /// </summary>
    public void stopNavigation() {
        GetComponent<NavMeshAgent>().updateRotation = false;
        GetComponent<NavMeshAgent>().updatePosition = false;
        GetComponent<NavMeshAgent>().ResetPath();
        GetComponent<NavMeshAgent>().SetDestination(transform.position);
        GetComponent<NavMeshAgent>().Stop(true);
    }
    /// <summary>
    /// True unless the animator state hash matches one of the nine reload, dying or fire states
    /// across standing, crouching and lying. The non-short-circuit &amp; evaluates every
    /// comparison.
    /// </summary>
    bool canMove() {
        if (GetComponent<controller>().asf.nameHash != GetComponent<controller>().reloading &
                GetComponent<controller>().asf.nameHash != GetComponent<controller>().dying &
                GetComponent<controller>().asf.nameHash != GetComponent<controller>().firing &
                GetComponent<controller>().asf.nameHash != GetComponent<controller>().crouching_reloading &
                GetComponent<controller>().asf.nameHash != GetComponent<controller>().crouching_dying &
                GetComponent<controller>().asf.nameHash != GetComponent<controller>().crouching_fire &
                GetComponent<controller>().asf.nameHash != GetComponent<controller>().lying_reloading &
                GetComponent<controller>().asf.nameHash != GetComponent<controller>().lying_dying &
                GetComponent<controller>().asf.nameHash != GetComponent<controller>().lying_fire)
            return true;
        return false;
    }
    void Update() {
        if (startTime + 1f > Time.fixedTime) {
            transform.position = startingPoint;
            transform.rotation = Quaternion.Euler(startingRotation);
        }
        // Only while travelling: at most once per opponentCheckConst seconds, look for an opponent
        // to engage instead of walking on.
        if (destination != Vector3.zero) {
            if (opponentCheck + opponentCheckConst < Time.fixedTime) {
                Vector3 potentionalTarget = getTarget();
                // The target is taken only if no teammate that already has a target is within 5
                // units; getNearPlayerDistance gives 10000 when there is none.
                if (potentionalTarget != Vector3.zero && getNearPlayerDistance() > 5) {
                    target = potentionalTarget;
                    opponentCheck = Time.fixedTime;
                    // Clearing destination here sends the next frames into the aiming branch
                    // because target is now set.
                    GetComponent<controller>().bMoveForward = false;
                    setBackPoint();
                    destination = Vector3.zero;
                    opponentCheckConst = Random.Range(1.0f, 6.0f);
                }
                else
                    GetComponent<controller>().bMoveForward = true;
            }
            else
                GetComponent<controller>().bMoveForward = true;
        }

        // All AI stops once either team's count passes matchForKills.
        if (MC.GetComponent<camera>().terrorists > MC.GetComponent<camera>().matchForKills | MC.GetComponent<camera>().swat > MC.GetComponent<camera>().matchForKills) {
            return;
        }
        if (GetComponent<Health>().health < 0.1f) {
            return;
        }
        // Arrival is tested on the horizontal plane with a 0.5 unit radius; the waiting time then
        // comes from the reached point's stayHereFor.
        if (Vector3.Distance(new Vector3(transform.position.x, 0, transform.position.z), new Vector3(destination.x, 0, destination.z)) < 0.5f && destination != Vector3.zero) {
            destination = Vector3.zero;
            stopNavigation();
            if (GetComponent<NavigationPoints>().lastPoint != null) {
                timeToStay = GetComponent<NavigationPoints>().lastPoint.transform.GetComponent<Point>().stayHereFor;
            }
        }
        else if (destination == Vector3.zero && target == Vector3.zero && timeToStay > 0) {
            // Standing with no target: scan each frame and count down the stay.
            lastCheck = Time.fixedTime + 0.1f;

            target = getTarget();
            // The extra 0.1 per frame makes waits much shorter than timeToStay: at 60 fps each
            // frame removes about 0.117, so a 3 s stay ends after about 26 frames, near 0.43 s.
            timeToStay = timeToStay - Time.deltaTime - 0.1f;
            stopNavigation();
            if (GetComponent<NavigationPoints>().lastPoint == null) {
            }
            else if (GetComponent<NavigationPoints>().lastPoint.GetComponent<Point>().bCanLie && GetComponent<controller>().asf.nameHash != GetComponent<controller>().lying && Random.Range(0f, 1f) < 0.15f && (crouchLiyeTime + 5 < Time.fixedTime)) {
                GetComponent<controller>().bLie = true;
                crouchLiyeTime = Time.fixedTime;
            }
            else if (GetComponent<NavigationPoints>().lastPoint.GetComponent<Point>().bCanCrouch && GetComponent<controller>().asf.nameHash != GetComponent<controller>().crouching && Random.Range(0f, 1f) < 0.3f && (crouchLiyeTime + 5 < Time.fixedTime)) {
                GetComponent<controller>().bCrouch = true;
                crouchLiyeTime = Time.fixedTime;
            }
        }
        else if (destination == Vector3.zero && target != Vector3.zero && timeToStay > 0) {
            // Standing with a target: turn toward it at a rate of 5 × deltaTime and shoot while
            // aim holds.
            timeToStay = timeToStay - Time.deltaTime;
            if (bTargetIsDog) {
                // Dog targets are aimed 2 units below their stored position.
                transform.rotation = Quaternion.Slerp(transform.rotation,
                                                        Quaternion.LookRotation((target - new Vector3(0, 2, 0)) - transform.position)
                                                        , (Time.deltaTime) * 5);
            }
            else {
                transform.rotation = Quaternion.Slerp(transform.rotation,
                                                         Quaternion.LookRotation(target - transform.position)
                                                         , (Time.deltaTime) * 5);
            }

            // If aim fails, rescan. Within 0.15 s of the last scan getTarget returns zero, which
            // clears target and sends the next frame back to the scanning branch.
            if (goodAim + 0.1f > Time.fixedTime || getHitPossibility(target)) {
                GetComponent<Shooting>().fire();
            }
            else {
                target = getTarget();
            }
            stopNavigation();
        }
        else if (destination == Vector3.zero && target == Vector3.zero && timeToStay > 0) {
            print("*---");
            if (timeToNearOponent + 5 < Time.fixedTime) {
                timeToNearOponent = Time.fixedTime;
                vectorToNearOponent = getNearOponent();
                print("get near oponent");
            }

            if (vectorToNearOponent != Vector3.zero) {
                transform.rotation = Quaternion.Slerp(transform.rotation,
                                                            Quaternion.LookRotation(vectorToNearOponent - transform.position)
                                                            , (Time.deltaTime) * 5);
                print("****rotaion");
            }
            GetComponent<controller>().bMoveForward = false;
        }
        else if (destination == Vector3.zero && timeToStay < 0) {
            if (name == "Carlos") {
                print("7");
            }
            // The stay is used up, so head for the next point. goToNextPoint does nothing while
            // canMove is false, so this repeats each frame until an allowed animation state.
            goToNextPoint();
        }
        else {
        }
    }
    /// <summary>
    /// Any tag other than "Swat" picks "Swat" as the opponent. With 15% chance it first returns the
    /// first usable dog without a line-of-sight test. Otherwise it returns the first live opponent,
    /// in FindGameObjectsWithTag order, that a ray reaches at 1.2 or 0.3 units above its position,
    /// which may not be the closest one.
    /// </summary>
    Vector3 getTarget() {
        if (lastGetHitPossibility + 0.15f > Time.fixedTime) {
            return Vector3.zero;
        }
        lastGetHitPossibility = Time.fixedTime;

        string oponent;
        if (transform.tag == "Swat") {
            oponent = "Terrorist";
        }
        else {
            oponent = "Swat";
        }
        float tmp = 100000;

        //dog propability chance
        if (Random.Range(0f, 1f) < 0.15f) {
            GameObject[] dogs = GameObject.FindGameObjectsWithTag("Dog");
            foreach (GameObject dog in dogs) {
                if (dog.GetComponent<Dog>().biteToTag != oponent && !dog.GetComponent<Dog>().bDie && !dog.GetComponent<Dog>().bLocked) {
                    nearestObject = dog.gameObject;
                    bTargetIsDog = true;
                    return dog.transform.position;
                }
            }
        }
        //check humans
        bTargetIsDog = false;
        GameObject[] tagObjects = GameObject.FindGameObjectsWithTag(oponent);
        foreach (GameObject tagObject in tagObjects) {
            if (tagObject.GetComponent<Health>() == null)
                continue;
            if (tagObject.GetComponent<Health>().health > 0.1f) {
                float x = 0;
                float z = 0;
                if (Vector3.Distance(tagObject.transform.position, transform.position) < tmp) {
                    tmp = Vector3.Distance(tagObject.transform.position, transform.position);
                }
                if (getHitPossibility(tagObject.transform.position + new Vector3(x, 1.2f, z))) {
                    nearestObject = tagObject.gameObject;
                    return tagObject.transform.position;
                }
                if (getHitPossibility(tagObject.transform.position + new Vector3(x, 0.3f, z))) {

                    nearestObject = tagObject.gameObject;
                    return tagObject.transform.position;
                }
            }
        }

        return Vector3.zero;
    }
    /// <summary>
    /// Distance to the nearest other object with the same tag that has a computerController with a
    /// nonzero target; 10000 when there is none.
    /// </summary>
    float getNearPlayerDistance() {
        float distance = 10000;
        GameObject[] tagObjects = GameObject.FindGameObjectsWithTag(transform.tag);
        foreach (GameObject tagObject in tagObjects) {
            if (tagObject.gameObject == transform.gameObject)
                continue;
            if (tagObject.GetComponent<computerController>() != null && tagObject.GetComponent<computerController>().target != Vector3.zero)
                if (Vector3.Distance(transform.position, tagObject.transform.position) < distance) {
                    distance = Vector3.Distance(transform.position, tagObject.transform.position);
                }
        }
        return distance;
    }
    /// <summary>
    /// Each usable dog overwrites the result, so the last one in the array wins and sets the
    /// distance bar. A teammate with a target replaces it only if it is closer than that bar. The
    /// local target hides the field of the same name.
    /// </summary>
    Vector3 getNearOponent() {
        float distance = 10000;

        Vector3 target = Vector3.zero;
        string oponent = string.Empty;
        if (transform.tag == "Swat") {
            oponent = "Terrorist";
        }
        else {
            oponent = "Swat";
        }
        print("controllig");
        GameObject[] dogs = GameObject.FindGameObjectsWithTag("Dog");
        foreach (GameObject dog in dogs) {
            print("controlling  dog");
            if (dog.GetComponent<Dog>().biteToTag != oponent && !dog.GetComponent<Dog>().bDie && !dog.GetComponent<Dog>().bLocked) {
                print("shoot dog");
                distance = Vector3.Distance(transform.position, dog.transform.position);
                target = dog.transform.position;
            }
        }
        dogs = GameObject.FindGameObjectsWithTag(transform.tag);
        foreach (GameObject tagObject in dogs) {
            if (tagObject.gameObject == transform.gameObject)
                continue;
            if (tagObject.GetComponent<computerController>() != null && tagObject.GetComponent<computerController>().target != Vector3.zero)
                if (Vector3.Distance(transform.position, tagObject.transform.position) < distance) {
                    distance = Vector3.Distance(transform.position, tagObject.transform.position);
                    target = tagObject.transform.position;
                }
        }
        return target;
    }
    /// <summary>
    /// Casts up to 100 units from the "Muska" child toward vecTo. It counts as a hit when the hit
    /// object's root has the opponent tag, or is a dog whose bDie is false, whatever that dog's
    /// biteToTag. On success it also stamps goodAim.
    /// </summary>
    bool getHitPossibility(Vector3 vecTo) {
        RaycastHit hit;
        string tag = transform.tag, oponent;
        if (tag == "Swat") {
            oponent = "Terrorist";
        }
        else {
            oponent = "Swat";
        }

        Vector3 forward = (vecTo - muska.transform.position) * 1.1f;
        Vector3 startingRay = muska.transform.position;

        lastDrawFrom = startingRay;
        lastDrawTo = vecTo;

        if (Physics.Raycast(startingRay, forward, out hit, 100)) {
            if (hit.transform.root.tag == oponent | (hit.transform.root.tag == "Dog" && !hit.transform.root.GetComponent<Dog>().bDie)) {
                goodAim = Time.fixedTime;
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Divides the whole vector by the larger absolute value of x or z, so that component becomes
    /// ±1; both branches scale the same. For example, (4, 0, -2) becomes (1, 0, -0.5). If x and z
    /// are both 0, the division gives NaN components.
    /// </summary>
    public Vector3 normalizeVector(Vector3 vector) {
        if (Mathf.Abs(vector.x) > Mathf.Abs(vector.z)) {
            if (vector.x > 1)
                vector /= Mathf.Abs(vector.x);
            else
                vector *= 1.0f / Mathf.Abs(vector.x);
        }
        else {
            if (vector.z > 1)
                vector /= Mathf.Abs(vector.z);
            else
                vector *= 1.0f / Mathf.Abs(vector.z);
        }
        return new Vector3(vector.x, vector.y, vector.z);
    }
    /// <summary>
    /// Flattens a vector onto the horizontal plane.
    /// </summary>
    public Vector3 noY(Vector3 vector) {
        return new Vector3(vector.x, 0, vector.z);
    }
}
