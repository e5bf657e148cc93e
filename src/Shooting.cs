/*
 * Chooses a soldier's weapon, switches between that weapon and a rocket launcher, and fires
 * raycast shots with their visual and damage side effects. Start picks a primary gun (from saved
 * preferences for a non-computer soldier, at random for a computer one), stores it in gun2, sets
 * gun to "Rocket" and calls activateGun, whose toggle then lands on the primary. activateGun
 * caches the active gun's bullet, shell, flash and eject objects and shows only that gun's meshes.
 * fire reads those cached objects, so activateGun must have run first; it casts rays through
 * bulletShot or bulletShotCenterScreen, and rocket hits go on to explodeBomb. The timeToShot
 * cooldown is shared: Update counts it down, while fire and reloading set it.
 */
using UnityEngine;
using System.Collections;
public class Shooting : MonoBehaviour {
    /// <summary>
    /// bulletShell is the active gun's shell template, refreshed by activateGun and cloned by fire
    /// when the player object is close enough.
    /// </summary>
    private GameObject hole, smoke, bulletShell;
    /// <summary>
    /// The active gun's "bullet" child: its bullet component holds clip counts and fireRate, and
    /// bulletShot clones it at each hit point.
    /// </summary>
    public GameObject myBullet;
    /// <summary>
    /// Both flash renderers belong to the active gun, are reassigned by activateGun and are shown
    /// briefly by ShowMuzzleFlash.
    /// </summary>
    public Renderer muzzleFlash, muzzleFlashBack;
    /// <summary>
    /// cielnik and muska sit under the shared weapon node; muska is the ray origin and the vector
    /// from cielnik to muska is the aim direction.
    /// </summary>
    public GameObject sparks, blood, cielnik, muska;
    /// <summary>
    /// Filled from the scene objects Hole1 to Hole4 in Start and cloned at impact points near the
    /// player.
    /// </summary>
    private GameObject[] holes = new GameObject[4];
    private Vector3 shotFrom = Vector3.zero;
    /// <summary>
    /// shotTo holds the last ray hit point, or the end of the shot vector when a ray misses; it
    /// becomes the tracer or explosion target.
    /// </summary>
    private Vector3 shotTo = Vector3.zero;
    /// <summary>
    /// Cooldown in seconds: fire returns while it is above zero, and Update lowers it every frame
    /// with no floor, so it drifts negative while idle.
    /// </summary>
    public float timeToShot = -1;
    /// <summary>
    /// ejectSlot is the shell spawn point, and the offset from ejectSlot to ejectSlotVector sets
    /// the ejected shell's launch velocity.
    /// </summary>
    private GameObject weapon, ejectSlot, ejectSlotVector;
    private GameObject bulletPath;
    private GameObject playerObject;
    /// <summary>
    /// Scale factors applied by tx, ty, txx and tyy.
    /// </summary>
    private float xi, yi;
    /// <summary>
    /// gun is the name of the active weapon and must match a child name under the weapon node; gun2
    /// is the primary that activateGun returns to from "Rocket".
    /// </summary>
    public string gun = "MG4", gun2 = "MG4";
    /// <summary>
    /// Starting at -10 lets the first activateGun call pass the one-second guard even at fixedTime
    /// 0.
    /// </summary>
    private float lastChangeWeapon = -10.0f;
    void Update() {
        timeToShot-=Time.deltaTime;
    }
    /// <summary>
    /// Toggles between "Rocket" and gun2, then re-caches the active gun's parts and, for every gun
    /// group, turns the flashes off and sets mesh and collider visibility to match the active gun.
    /// </summary>
    public void activateGun() {
        // At most one switch per second: after a switch at fixedTime 5.0, a call at 5.8 returns
        // because 6.0 > 5.8, while a call at 6.0 goes through.
        if((lastChangeWeapon+1.0f)>Time.fixedTime) return;
        lastChangeWeapon = Time.fixedTime;
        if(gun == "Rocket") {
          gun = gun2;
	    }
	    else gun = "Rocket";
    
        // Each lookup below chains FindChild by name under weapon/<gun>, so every named child must
        // exist or the chain fails before the switch completes.
        bulletShell = weapon.transform.FindChild (gun).transform.FindChild ("bulletShell").gameObject;
        myBullet = weapon.transform.FindChild (gun).transform.FindChild ("bullet").gameObject;
        // Moves the active templates to a fixed far point; the clones made while firing are
        // positioned explicitly, so the templates' own positions only matter as spawn defaults.
        bulletShell.transform.position = new Vector3 (-20.0f, -20.0f, -20.0f);
        myBullet.transform.position = new Vector3 (-20.0f, -20.0f, -20.0f);
        muzzleFlash = weapon.transform.FindChild (gun).transform.FindChild ("Flash").GetComponent<Renderer>();
        muzzleFlash.enabled = false;
        muzzleFlashBack = weapon.transform.FindChild (gun).transform.FindChild ("FlashBack").GetComponent<Renderer>();
        
        muzzleFlashBack.enabled = false;
        // These two come from the shared weapon node rather than the per-gun node, so every gun
        // aims along the same pair of points; ejectSlot and ejectSlotVector below are per gun.
        cielnik = transform.FindChild ("Hips").transform.FindChild ("Spine").transform.FindChild ("Spine1").transform.FindChild ("Spine2").transform.FindChild ("RightShoulder").transform.FindChild ("RightArm").transform.FindChild ("RightForeArm").transform.FindChild ("RightHand").transform.FindChild ("RightInHandThumb").transform.FindChild ("RightHandThumb1").transform.FindChild ("RightHandThumb2_End").FindChild("weapon").transform.FindChild ("Cielnik").gameObject;
        muska = transform.FindChild ("Hips").transform.FindChild ("Spine").transform.FindChild ("Spine1").transform.FindChild ("Spine2").transform.FindChild ("RightShoulder").transform.FindChild ("RightArm").transform.FindChild ("RightForeArm").transform.FindChild ("RightHand").transform.FindChild ("RightInHandThumb").transform.FindChild ("RightHandThumb1").transform.FindChild ("RightHandThumb2_End").FindChild("weapon").transform.FindChild ("Muska").gameObject;
        ejectSlot = transform.FindChild ("Hips").transform.FindChild ("Spine").transform.FindChild ("Spine1").transform.FindChild ("Spine2").transform.FindChild ("RightShoulder").transform.FindChild ("RightArm").transform.FindChild ("RightForeArm").transform.FindChild ("RightHand").transform.FindChild ("RightInHandThumb").transform.FindChild ("RightHandThumb1").transform.FindChild ("RightHandThumb2_End").FindChild("weapon").transform.FindChild (gun).transform.FindChild ("EjectSlot").gameObject;
        ejectSlotVector = transform.FindChild ("Hips").transform.FindChild ("Spine").transform.FindChild ("Spine1").transform.FindChild ("Spine2").transform.FindChild ("RightShoulder").transform.FindChild ("RightArm").transform.FindChild ("RightForeArm").transform.FindChild ("RightHand").transform.FindChild ("RightInHandThumb").transform.FindChild ("RightHandThumb1").transform.FindChild ("RightHandThumb2_End").FindChild("weapon").transform.FindChild (gun).transform.FindChild ("EjectSlotVector").gameObject;
        print ("activate gun");
        // Each block below resets b to true and then clears it unless gun matches that block's
        // name, so only the active gun's parts end up enabled; the flashes of every gun are always
        // disabled.
        bool b = true;

        if (gun != "Rocket")
            b = false;

        Renderer re = weapon.transform.FindChild("Rocket").transform.FindChild("Flash").GetComponent<Renderer>();
        re.enabled = false;
        Renderer rb= weapon.transform.FindChild("Rocket").FindChild("FlashBack").GetComponent<Renderer>();
        
        rb.enabled = false;
        // The rocket's bullet collider is always turned off here, whatever b is; only its meshes
        // follow b.
        weapon.transform.FindChild("Rocket").FindChild("bullet").GetComponent<CapsuleCollider>().enabled=false;
        weapon.transform.FindChild("Rocket").FindChild("bullet").FindChild("Line02").GetComponent<MeshRenderer>().enabled=b;
        weapon.transform.FindChild("Rocket").FindChild("bullet").FindChild("Line03").GetComponent<MeshRenderer>().enabled=b;
        weapon.transform.FindChild("Rocket").FindChild("AT4").GetComponent<MeshRenderer>().enabled=b;
        b = true;

        if (gun != "Uzi")
            b = false;
        re = weapon.transform.FindChild("Uzi").transform.FindChild("Flash").GetComponent<Renderer>();
        re.enabled = false;
        rb= weapon.transform.FindChild("Uzi").FindChild("FlashBack").GetComponent<Renderer>();
        
        // For this gun only the bullet child's collider and meshes are switched; no bulletShell
        // parts are touched in this block.
        weapon.transform.FindChild("Uzi").FindChild("bullet").GetComponent<CapsuleCollider>().enabled=b;
        weapon.transform.FindChild("Uzi").FindChild("bullet").FindChild("Line02").GetComponent<MeshRenderer>().enabled=b;
        weapon.transform.FindChild("Uzi").FindChild("bullet").FindChild("Line03").GetComponent<MeshRenderer>().enabled=b;
        
        rb.enabled = false;
        weapon.transform.FindChild("Uzi").FindChild("Uzi").GetComponent<MeshRenderer>().enabled=b;
        b = true;

        if (gun != "M249")
            b = false;
        re = weapon.transform.FindChild("M249").transform.FindChild("Flash").GetComponent<Renderer>();
        re.enabled = false;
        rb= weapon.transform.FindChild("M249").FindChild("FlashBack").GetComponent<Renderer>();
        
        rb.enabled = false;
        weapon.transform.FindChild("M249").FindChild("M249").GetComponent<MeshRenderer>().enabled=b;
        
        weapon.transform.FindChild("M249").FindChild("bullet").FindChild("Line02").GetComponent<MeshRenderer>().enabled=b;
        weapon.transform.FindChild("M249").FindChild("bullet").FindChild("Line03").GetComponent<MeshRenderer>().enabled=b;
        weapon.transform.FindChild("M249").FindChild("bulletShell").FindChild("Line02").GetComponent<MeshRenderer>().enabled=b;
        weapon.transform.FindChild("M249").FindChild("bulletShell").FindChild("Line03").GetComponent<MeshRenderer>().enabled=b;
        weapon.transform.FindChild("M249").FindChild("bullet").GetComponent<CapsuleCollider>().enabled=b;
        weapon.transform.FindChild("M249").FindChild("bulletShell").GetComponent<CapsuleCollider>().enabled=b;
        b = true;

        if (gun != "M14")
            b = false;
        re = weapon.transform.FindChild("M14").transform.FindChild("Flash").GetComponent<Renderer>();
        re.enabled = false;
        rb= weapon.transform.FindChild("M14").FindChild("FlashBack").GetComponent<Renderer>();
        
        rb.enabled = false;
        weapon.transform.FindChild("M14").FindChild("Carbine").GetComponent<MeshRenderer>().enabled=b;
        weapon.transform.FindChild("M14").FindChild("bullet").FindChild("Line02").GetComponent<MeshRenderer>().enabled=b;
        weapon.transform.FindChild("M14").FindChild("bullet").FindChild("Line03").GetComponent<MeshRenderer>().enabled=b;
        weapon.transform.FindChild("M14").FindChild("bulletShell").FindChild("Line02").GetComponent<MeshRenderer>().enabled=b;
        weapon.transform.FindChild("M14").FindChild("bulletShell").FindChild("Line03").GetComponent<MeshRenderer>().enabled=b;
        weapon.transform.FindChild("M14").FindChild("bullet").GetComponent<CapsuleCollider>().enabled=b;
        weapon.transform.FindChild("M14").FindChild("bulletShell").GetComponent<CapsuleCollider>().enabled=b;
        b = true;

        if (gun != "Dragunov")
            b = false;
        re = weapon.transform.FindChild("Dragunov").transform.FindChild("Flash").GetComponent<Renderer>();
        re.enabled = false;
        rb= weapon.transform.FindChild("Dragunov").FindChild("FlashBack").GetComponent<Renderer>();
        
        rb.enabled = false;
        // This gun's visible model is split into four sub-objects under "Sniper", and each one is
        // switched separately.
        weapon.transform.FindChild("Dragunov").FindChild("Sniper").FindChild("Object01").GetComponent<MeshRenderer>().enabled=b;
        weapon.transform.FindChild("Dragunov").FindChild("Sniper").FindChild("Object02").GetComponent<MeshRenderer>().enabled=b;
        weapon.transform.FindChild("Dragunov").FindChild("Sniper").FindChild("Object03").GetComponent<MeshRenderer>().enabled=b;
        weapon.transform.FindChild("Dragunov").FindChild("Sniper").FindChild("Object04").GetComponent<MeshRenderer>().enabled=b;
        
        weapon.transform.FindChild("Dragunov").FindChild("bullet").FindChild("Line02").GetComponent<MeshRenderer>().enabled=b;
        weapon.transform.FindChild("Dragunov").FindChild("bullet").FindChild("Line03").GetComponent<MeshRenderer>().enabled=b;
        weapon.transform.FindChild("Dragunov").FindChild("bulletShell").FindChild("Line02").GetComponent<MeshRenderer>().enabled=b;
        weapon.transform.FindChild("Dragunov").FindChild("bulletShell").FindChild("Line03").GetComponent<MeshRenderer>().enabled=b;
        weapon.transform.FindChild("Dragunov").FindChild("bullet").GetComponent<CapsuleCollider>().enabled=b;
        weapon.transform.FindChild("Dragunov").FindChild("bulletShell").GetComponent<CapsuleCollider>().enabled=b;
        b = true;

        if (gun != "M16")
            b = false;
        
        re = weapon.transform.FindChild("M16").transform.FindChild("Flash").GetComponent<Renderer>();
        re.enabled = false;
        rb= weapon.transform.FindChild("M16").FindChild("FlashBack").GetComponent<Renderer>();
        
        rb.enabled = false;
        weapon.transform.FindChild("M16").FindChild("Clip").GetComponent<MeshRenderer>().enabled=b;
        weapon.transform.FindChild("M16").FindChild("Object03").GetComponent<MeshRenderer>().enabled=b;
        weapon.transform.FindChild("M16").FindChild("Object04").GetComponent<MeshRenderer>().enabled=b;
        weapon.transform.FindChild("M16").FindChild("Object08").GetComponent<MeshRenderer>().enabled=b;
        
        weapon.transform.FindChild("M16").FindChild("bullet").FindChild("Line02").GetComponent<MeshRenderer>().enabled=b;
        weapon.transform.FindChild("M16").FindChild("bullet").FindChild("Line03").GetComponent<MeshRenderer>().enabled=b;
        weapon.transform.FindChild("M16").FindChild("bulletShell").FindChild("Line02").GetComponent<MeshRenderer>().enabled=b;
        weapon.transform.FindChild("M16").FindChild("bulletShell").FindChild("Line03").GetComponent<MeshRenderer>().enabled=b;
        weapon.transform.FindChild("M16").FindChild("bullet").GetComponent<CapsuleCollider>().enabled=b;
        weapon.transform.FindChild("M16").FindChild("bulletShell").GetComponent<CapsuleCollider>().enabled=b;
        b = true;

        if (gun != "MG4")
            b = false;
        re = weapon.transform.FindChild("MG4").transform.FindChild("Flash").GetComponent<Renderer>();
        re.enabled = false;
        rb= weapon.transform.FindChild("MG4").FindChild("FlashBack").GetComponent<Renderer>();
        
        rb.enabled = false;
        weapon.transform.FindChild("MG4").FindChild("Clip").GetComponent<MeshRenderer>().enabled=b;
        weapon.transform.FindChild("MG4").FindChild("MG4").GetComponent<MeshRenderer>().enabled=b;
        
        weapon.transform.FindChild("MG4").FindChild("bullet").FindChild("Line02").GetComponent<MeshRenderer>().enabled=b;
        weapon.transform.FindChild("MG4").FindChild("bullet").FindChild("Line03").GetComponent<MeshRenderer>().enabled=b;
        weapon.transform.FindChild("MG4").FindChild("bulletShell").FindChild("Line02").GetComponent<MeshRenderer>().enabled=b;
        weapon.transform.FindChild("MG4").FindChild("bulletShell").FindChild("Line03").GetComponent<MeshRenderer>().enabled=b;
        weapon.transform.FindChild("MG4").FindChild("bullet").GetComponent<CapsuleCollider>().enabled=b;
        weapon.transform.FindChild("MG4").FindChild("bulletShell").GetComponent<CapsuleCollider>().enabled=b;
        b = true;

        if (gun != "AK47")
            b = false;
        re = weapon.transform.FindChild("AK47").transform.FindChild("Flash").GetComponent<Renderer>();
        re.enabled = false;
        rb= weapon.transform.FindChild("AK47").FindChild("FlashBack").GetComponent<Renderer>();
        
        rb.enabled = false;
        weapon.transform.FindChild("AK47").FindChild("ak47").GetComponent<MeshRenderer>().enabled=b;
        weapon.transform.FindChild("AK47").FindChild("Clip").GetComponent<MeshRenderer>().enabled=b;
        
        weapon.transform.FindChild("AK47").FindChild("bullet").FindChild("Line02").GetComponent<MeshRenderer>().enabled=b;
        weapon.transform.FindChild("AK47").FindChild("bullet").FindChild("Line03").GetComponent<MeshRenderer>().enabled=b;
        weapon.transform.FindChild("AK47").FindChild("bulletShell").FindChild("Line02").GetComponent<MeshRenderer>().enabled=b;
        weapon.transform.FindChild("AK47").FindChild("bulletShell").FindChild("Line03").GetComponent<MeshRenderer>().enabled=b;
        weapon.transform.FindChild("AK47").FindChild("bullet").GetComponent<CapsuleCollider>().enabled=b;
        weapon.transform.FindChild("AK47").FindChild("bulletShell").GetComponent<CapsuleCollider>().enabled=b;
    
        b = true;

        if (gun != "DBS")
            b = false;
        // Same pattern as the other guns, with the gun's own mesh switched before its flashes are
        // turned off.
        weapon.transform.FindChild("DBS").FindChild("DBS").GetComponent<MeshRenderer>().enabled=b;
        re = weapon.transform.FindChild("DBS").transform.FindChild("Flash").GetComponent<Renderer>();
        re.enabled = false;
        rb= weapon.transform.FindChild("DBS").FindChild("FlashBack").GetComponent<Renderer>();
        
        rb.enabled = false;
        
        weapon.transform.FindChild("DBS").FindChild("bullet").FindChild("Line02").GetComponent<MeshRenderer>().enabled=b;
        weapon.transform.FindChild("DBS").FindChild("bullet").FindChild("Line03").GetComponent<MeshRenderer>().enabled=b;
        weapon.transform.FindChild("DBS").FindChild("bulletShell").FindChild("Line02").GetComponent<MeshRenderer>().enabled=b;
        weapon.transform.FindChild("DBS").FindChild("bulletShell").FindChild("Line03").GetComponent<MeshRenderer>().enabled=b;
        weapon.transform.FindChild("DBS").FindChild("bullet").GetComponent<CapsuleCollider>().enabled=b;
        weapon.transform.FindChild("DBS").FindChild("bulletShell").GetComponent<CapsuleCollider>().enabled=b;
    }
	    /// <summary>
	    /// The order matters: gun is chosen, copied into gun2 and replaced by "Rocket", and weapon
	    /// is found before activateGun runs because activateGun dereferences weapon. The scene
	    /// templates used only by firing are looked up afterwards.
	    /// </summary>
	    void Start () {
        if (!GetComponent<controller>().bComputer) {
            // A missing key reads as 0 and selects "M16"; an index outside 0 to 7 leaves gun at
            // its inspector value.
            int index = readValueInt("weaponIndex");
            print("weaponIndex "+index);
            if (index == 0)
            gun = "M16";
            else if (index == 1)
            gun = "MG4";
            else if (index == 2)  
            gun = "M14";
            else if (index == 3)
            gun = "Uzi"; 
            else if (index == 4)
            gun = "M249";
            else if (index ==5)
            gun = "DBS";
            else if (index == 6)
            gun = "AK47";
            else if (index == 7)
            gun = "Dragunov"; 
            }
        
        // Random bands are 0.15 wide: for example 0.5 passes 0.15, 0.3 and 0.45, is below 0.6, and
        // gives "Uzi". Anything from 0.75 up gives "M16", so computer soldiers never get "DBS" or
        // "Dragunov".
        if (GetComponent<controller>().bComputer) {
            float random = Random.Range(0.0f,1.0f);
            if (random<0.15f) gun = "MG4"; else
            if (random<0.3f) gun = "AK47"; else
            if (random<0.45f) gun = "M249"; else
            if (random<0.6) gun = "Uzi"; else
            if (random<0.75f) gun = "M14"; else
            gun = "M16";
            }
            gun2=gun;
            // Setting "Rocket" here makes activateGun's toggle switch to gun2, so every soldier
            // starts with its primary.
            gun = "Rocket";
            smoke = GameObject.Find("Smoke");
            hole = GameObject.Find("Hole1");
            weapon = transform.FindChild("Hips").transform.FindChild("Spine").transform.FindChild("Spine1").transform.FindChild("Spine2").transform.FindChild("RightShoulder").transform.FindChild("RightArm").transform.FindChild("RightForeArm").transform.FindChild("RightHand").transform.FindChild("RightInHandThumb").transform.FindChild("RightHandThumb1").transform.FindChild("RightHandThumb2_End").FindChild("weapon").gameObject;
            activateGun();
            for (int i=0;i<4;i++) {
                holes[i] = GameObject.Find("Hole"+(i+1));
                }
            sparks = GameObject.Find("Sparks");
            blood = GameObject.Find("Blood");
            // Tracer template cloned by bulletShot for every non-rocket shot.
            bulletPath = GameObject.Find("BulltetPath");
            // The scene's "MySoldier" object; shell ejection and bullet holes only spawn within a
            // set distance of it.
            playerObject = GameObject.Find("MySoldier");
	    }

    /// <summary>
    /// Puts the active bullet template at the eject slot before each shot.
    /// </summary>
    public void resetBulletPossition()
    {
	  myBullet.transform.position = ejectSlot.transform.position;
  	}
    /// <summary>
    /// Coroutine that shows both flashes with a random roll, waits 0.05 s, then plays the shot
    /// sound from blt and hides the flashes, so the sound starts after the flash.
    /// </summary>
    private IEnumerator ShowMuzzleFlash(GameObject blt) {
        // The integer overload gives whole degrees from -360 to 359, and multiplying into the
        // current rotation adds to the previous roll rather than replacing it.
        muzzleFlash.transform.localRotation *= Quaternion.Euler(0, 0, Random.Range(-360,360));
        muzzleFlashBack.transform.localRotation *= Quaternion.Euler(0, 0, Random.Range(-360,360));
        muzzleFlash.enabled = true;
        muzzleFlashBack.enabled = true;
        yield return new WaitForSeconds (0.05f);
        blt.audio.Play ();
        muzzleFlash.enabled = false;
        muzzleFlashBack.enabled = false;
    }
    /// <summary>
    /// Starts at 0, so reloading does nothing until fixedTime passes 0.5.
    /// </summary>
    float lastReload;
    /// <summary>
    /// Ignores calls within 0.5 s of the last reload. It then plays the reload animation (Status 20
    /// for the rocket, 5 otherwise), blocks the controller's fire, holds fire for 2 s through
    /// timeToShot, and refills the clip at once.
    /// </summary>
    public void reloading() {
        if((lastReload+0.5f)<Time.fixedTime) {
            if (gun == "Rocket")
            GetComponent<controller>().anim.SetInteger ("Status", 20);
            else
            GetComponent<controller>().anim.SetInteger ("Status", 5);

            GetComponent<controller>().blockedFire = Time.fixedTime;
            GetComponent<controller>().bFire = false;
            GetComponent<controller>().bReload = true;
            GetComponent<controller>().controlHim();
            lastReload = Time.fixedTime;
            timeToShot = 2.0f;
            // The clip is refilled to clipSize as soon as the reload starts, not when the
            // animation ends; totalBullets is not touched here.
            myBullet.GetComponent<bullet>().bulletInClip = myBullet.GetComponent<bullet>().clipSize;
            lastReload = Time.fixedTime;
        }
    }

    /// <summary>
    /// Guard order: cooldown, then the reload animation states, then an empty clip. Only after all
    /// three pass is a round used.
    /// </summary>
    public void fire() {
        if (timeToShot>0) return;
        // Compares the current animator state hash asf.nameHash against the controller's three
        // reload state hashes, so no shot fires during any reload animation.
        if (GetComponent<controller>().reloading == GetComponent<controller>().asf.nameHash ||
		    GetComponent<controller>().crouching_reloading == GetComponent<controller>().asf.nameHash ||
            GetComponent<controller>().lying_reloading == GetComponent<controller>().asf.nameHash) {
            return;
		}

        // With an empty clip only a computer soldier reloads from here; for the other soldiers
        // this call just prints and returns.
        if (myBullet.GetComponent<bullet>().bulletInClip<1) {
            print("reloading "+myBullet.GetComponent<bullet>().bulletInClip);
            if (GetComponent<controller>().bComputer)
			    {
                reloading();
                print("reloading here 2");
			    }
            return;
        }
    
    	// The cooldown comes from the active bullet's fireRate, so a weapon switch also changes
    	// the rate of fire.
    	timeToShot = myBullet.GetComponent<bullet>().fireRate;
	    myBullet.GetComponent<bullet>().bulletInClip--;
	    myBullet.GetComponent<bullet>().totalBullets--;
	    resetBulletPossition();
	    StartCoroutine(ShowMuzzleFlash(myBullet));
        // Resets the shell template to a fixed offset under its parent so that the distance check
        // and the clone start from the weapon.
        bulletShell.transform.localPosition = new Vector3(0.03745f, 0.07511f, 0.002466f);
        // Shells only spawn within 5 units of the player object. Launch velocity is the eject
        // offset times 50, so an offset 0.02 units long gives a speed of 1 unit per second, and
        // the clone is destroyed after 1 s.
        if (Vector3.Distance(playerObject.transform.position, bulletShell.transform.position) < 5.0f) {
	        GameObject bi = (GameObject) Instantiate(bulletShell);
	        bi.transform.position = ejectSlot.transform.position;
    	    bi.AddComponent<Rigidbody>();
    	    bi.rigidbody.velocity = (ejectSlotVector.transform.position - ejectSlot.transform.position)* 50.0f;
    	    bi.rigidbody.AddRelativeTorque(200.0f , 0.0f, 200.0f);
    	    Destroy(bi, 1.0f);
        }

        // A 300x scale of the aim vector: if muska is 0.05 units from cielnik, dist is 15 units
        // long. The raycast range is capped separately, but this length sets the miss endpoint and
        // how far the spread offsets bend each ray.
        Vector3 dist = (muska.transform.position - cielnik.transform.position) * 300.0f;
        Vector3 vecFrom = muska.transform.position;
        
        // Fourteen rays with fixed offsets. With dist 15 units long and level, a y offset of 7.5
        // tilts a ray by about 26.6 degrees, since atan(7.5/15) is about 26.6.
        if (gun == "DBS") {
        //shot
	    bulletShot(vecFrom, dist + new Vector3(0.0f, 7.5f,0.0f)); 
	    bulletShot(vecFrom, dist + new Vector3(0.0f, -15.0f,0.0f)); 
	    bulletShot(vecFrom, dist + new Vector3(0.0f, 7.5f,0.0f)); 
	    bulletShot(vecFrom, dist + new Vector3(0.5f,  -7.5f,0.0f)); 
	    bulletShot(vecFrom, dist + new Vector3(-0.5f, -7.5f,0.0f)); 
	    bulletShot(vecFrom, dist + new Vector3(0.5f, -7.5f,0.5f)); 
	    bulletShot(vecFrom, dist + new Vector3(-0.5f, -7.5f,-0.5f)); 
	    bulletShot(vecFrom, dist + new Vector3(0.5f,  -7.5f,0.5f));
	    bulletShot(vecFrom, dist + new Vector3(0.35f, 7.5f,0.2f)); 
	    bulletShot(vecFrom, dist + new Vector3(0.35f, -7.5f,0.5f)); 
	    bulletShot(vecFrom, dist + new Vector3(-0.35f,  -7.5f,0.5f)); 
	    bulletShot(vecFrom, dist + new Vector3(0.35f, -7.5f,-0.5f)); 
	    bulletShot(vecFrom, dist + new Vector3(-0.5f, 9.0f,0.5f)); 
	    bulletShot(vecFrom, dist + new Vector3(0.35f, 10.5f,0.5f));
		} else
        if (gun == "Rocket") {
            print("Rocket ");
		    // The rear point is moved by subtracting (-0.007, 0.04, 0) in world axes, which
		    // changes the rocket's launch angle.
		    Vector3 dist2 = (muska.transform.position - (cielnik.transform.position - new Vector3 (-0.007f, 0.04f, 0f))) * 300.0f;
		    Vector3 vecFrom2 = muska.transform.position;
		    bulletShot(vecFrom2, dist2);

		} else
        if (gun == "Dragunov") {
            //dragunov
            bulletShotCenterScreen();
		} else {
		    bulletShot(vecFrom, dist); }
    
        timeToShot = myBullet.GetComponent<bullet>().fireRate;
        // Recoil for non-computer soldiers only: each shot pitches this transform by the given
        // degrees. "M249" and "AK47" also add a random yaw of up to 0.1 and 0.4 degrees, and "MG4"
        // has no yaw.
        if (gun == "M249" && !GetComponent<controller>().bComputer) {
         transform.rotation = Quaternion.Euler(new Vector3(-0.15f+transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y+Random.Range(-0.1f, 0.1f), transform.rotation.eulerAngles.z));
        }
        if (gun == "MG4" && !GetComponent<controller>().bComputer) {
         transform.rotation = Quaternion.Euler(new Vector3(-0.10f+transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, transform.rotation.eulerAngles.z));
        }
        if (gun == "AK47" && !GetComponent<controller>().bComputer) {
         transform.rotation = Quaternion.Euler(new Vector3(-0.15f+transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y+Random.Range(-0.4f, 0.4f), transform.rotation.eulerAngles.z));
        }

        // Reloads straight after the last round for any soldier, unlike the empty-clip branch
        // above, which only reloads computer soldiers.
        if (myBullet.GetComponent<bullet>().bulletInClip<1) reloading();
	}
    /// <summary>
    /// Raycasts from the centre of the screen. On a hit it places a 0.5 s bullet clone at the hit
    /// point, aimed at the opposite team's tag, then shows blood on soldiers or a copter, or sparks
    /// and perhaps a hole elsewhere.
    /// </summary>
    private void bulletShotCenterScreen() {
        RaycastHit hit;
        if (Physics.Raycast(Camera.main.ScreenPointToRay (new Vector2(Screen.width/2, Screen.height/2)), out hit)) {
            shotTo = hit.point;
            GameObject bulletObj =  (GameObject) Instantiate(myBullet);
            bulletObj.GetComponent<bullet>().bulletOwner = transform.gameObject;
            if (transform.tag == "Swat") bulletObj.GetComponent<bullet>().shootToTag =   "Terrorist";
            else bulletObj.GetComponent<bullet>().shootToTag =   "Swat";
            bulletObj.transform.position = shotTo;
            Destroy(bulletObj, 0.5f);

            // The non-short-circuit | evaluates all three tag checks; any match takes the blood
            // branch.
            if (hit.transform.tag == "Swat" 
                | hit.transform.tag == "Terrorist"
                | hit.transform.tag == "Copter") {
                GameObject b = (GameObject) Instantiate(blood);
                b.transform.position = shotTo;
                // The yaw comes from Quaternion.LookRotation with this object's position as the
                // forward vector and the hit point as the up vector, plus 90 degrees; the sparks
                // branch adds 180 instead.
                b.transform.rotation = Quaternion.Euler(new Vector3(0f, 90.0f+Quaternion.LookRotation(transform.position, b.transform.position).eulerAngles.y, 0f));
                Destroy(b, 0.15f);
            } else
            {
            GameObject s = (GameObject) Instantiate(sparks);
            s.transform.position = shotTo;
            s.transform.rotation = Quaternion.Euler(new Vector3(0f, 180.0f+Quaternion.LookRotation(transform.position, s.transform.position).eulerAngles.y, 0f));
            Destroy(s, 0.25f);
                if (Vector3.Distance(playerObject.transform.position, shotTo) < 10.0f) {
				    // Truncates a random float between 0 and 3 to choose an index into holes.
				    int selNoise = (int) Random.Range(0f, 3f);
				    GameObject h = (GameObject) Instantiate(holes[selNoise]);
				    h.transform.position = shotTo;
				    Destroy(h, 10.0f);
                }
            }
        }
    }
    /// <summary>
    /// Casts one ray up to 100 units. On a hit it places a bullet clone at the hit point, tagged
    /// with its target and destroyed after 5 s, and shows impact effects; on a miss shotTo is the
    /// end of shotPath. Then it draws a tracer, or for the rocket explodes at shotTo, even after a
    /// miss.
    /// </summary>
    private void bulletShot(Vector3 vecFrom, Vector3 shotPath) {
        // Draws a yellow debug line for 5 s, only for the object named MySoldier.
        if(transform.name == "MySoldier") Debug.DrawLine(vecFrom, vecFrom+shotPath, Color.yellow, 5f, false);
        RaycastHit hit;
        if (Physics.Raycast(vecFrom, shotPath, out hit, 100.0f)) {
            shotFrom = cielnik.transform.position;
            shotTo = hit.point;
            GameObject bulletObj =  (GameObject) Instantiate(myBullet);
            bulletObj.GetComponent<bullet>().bulletOwner = transform.gameObject;
            // A hit on anything whose root is tagged "Dog" targets "Dog"; otherwise the target is
            // the other team, "Terrorist" for a "Swat" shooter and "Swat" for any other tag.
            if (hit.transform.root.tag == "Dog") {
                print("strielas do psa");
                bulletObj.GetComponent<bullet>().shootToTag =   "Dog";
            } else
            if (transform.tag == "Swat") bulletObj.GetComponent<bullet>().shootToTag =   "Terrorist";
            else bulletObj.GetComponent<bullet>().shootToTag =   "Swat";
            bulletObj.transform.position = shotTo;
    		if (name == "MySoldier") bulletObj.name = "BAZUKA";
            Destroy(bulletObj, 5.0f);

            if (
                hit.transform.tag == "Swat" 
                | hit.transform.tag == "Terrorist" 
                | hit.transform.root.tag == "Copter") {
                GameObject b = (GameObject) Instantiate(blood);
                b.transform.position = shotTo;
                b.transform.rotation = Quaternion.Euler(new Vector3(0f, 90.0f+Quaternion.LookRotation(transform.position, b.transform.position).eulerAngles.y, 0f));
                Destroy(b, 0.15f);
            } else
            {
			    GameObject s = (GameObject) Instantiate(sparks);
			    s.transform.position = shotTo;
			    s.transform.rotation = Quaternion.Euler(new Vector3(0f, 180.0f+Quaternion.LookRotation(transform.position, s.transform.position).eulerAngles.y, 0f));
			    Destroy(s, 0.25f);
                // Bullet holes only appear within 10 units of the player object and last 10 s.
                if (Vector3.Distance(playerObject.transform.position, shotTo)<10.0f) {
				    int selNoise = (int) Random.Range(0f, 3f);
				    GameObject h = (GameObject) Instantiate(holes[selNoise]);
				    h.transform.position = shotTo;
				    Destroy(h, 10.0f);
                }
            } 
        } else shotTo = vecFrom + shotPath;
	    // Non-rocket shots spawn a tracer from vecFrom to shotTo. Rocket shots clone the scene's
	    // "Explosion" at shotTo, also fire the launcher's own Detonator, add a 5 s smoke trail
	    // starting 0.3 units above vecFrom, and apply area damage.
	    if(gun != "Rocket"){
     	    GameObject bp = (GameObject) Instantiate(bulletPath);
     	    bp.transform.position = vecFrom;
    	    bp.GetComponent<BulletPath>().to = shotTo;
        } else if (gun == "Rocket") {
                	GameObject e = (GameObject) Instantiate(GameObject.Find("Explosion"));
              		e.transform.position = shotTo;
	                e.transform.FindChild("Detonator").GetComponent<Detonator>().Explode();

            		weapon.transform.FindChild("Rocket").FindChild("Detonator").GetComponent<Detonator>().Explode();

		            GameObject sm = (GameObject) Instantiate(smoke);
                    sm.transform.position = vecFrom + new Vector3(0.0f, 0.3f, 0.0f);
                    sm.GetComponent<Smoke>().from = vecFrom;
                    sm.GetComponent<Smoke>().to = shotTo;
                    Destroy(sm, 5.0f);
                    explodeBomb(shotTo);
       }
    }
    /// <summary>
    /// Scales the vector so that whichever of |x| or |z| is larger becomes 1, with y scaled by the
    /// same factor. For (2, 1, -4), z dominates and the result is (0.5, 0.25, -1); both inner
    /// branches give the same result.
    /// </summary>
    public Vector3 normalizeVector(Vector3 vector) {
		if (Mathf.Abs(vector.x)>Mathf.Abs(vector.z)) {
			if (vector.x >1.0f) vector = vector / Mathf.Abs(vector.x);
			else vector = vector * (1.0f / Mathf.Abs(vector.x));
		} else {
			if (vector.z > 1.0f) vector = vector / Mathf.Abs(vector.z);
			else vector = vector * (1.0f / Mathf.Abs(vector.z));
		}
		return new Vector3(vector.x, vector.y, vector.z);
	}
	
	/// <summary>
	/// Area damage within 3 units of position: opposing soldiers, live copters, living dogs and the
	/// player object itself. Every soldier kill is credited to the "MySoldier" object.
	/// </summary>
	public void explodeBomb(Vector3 position) {
	    string t;
	    // The opposing team is chosen from this object's own tag.
	    if (tag == "Swat") t = "Terrorist"; else t = "Swat";
	    GameObject[] terroristsArray = GameObject.FindGameObjectsWithTag(t);
        GameObject isPlayerInside = GameObject.Find("MySoldier");
        foreach (GameObject obj in terroristsArray) {
		    if (Vector3.Distance(position, obj.transform.position) < 3.0f) {
			    obj.GetComponent<Health>().health = -1;
			    // Each kill adds 1, 2 and 3 to the three kill queues and 100 points.
			    isPlayerInside.GetComponent<Info>().kills++;
                   isPlayerInside.GetComponent<controller>().killQue1 +=1; 
                   isPlayerInside.GetComponent<controller>().killQue2 +=2; 
                   isPlayerInside.GetComponent<controller>().killQue3 +=3;
                   // Points shown for kills in a row add up while the display timer runs: a second
                   // kill within 2 s turns val from 100 into 200. Otherwise val restarts at 100,
                   // and the timer is reset to 2 s either way.
                   if (isPlayerInside.GetComponent<controller>().timeToDisplay>0) {
                       isPlayerInside.GetComponent<controller>().typ = 1;
                       isPlayerInside.GetComponent<controller>().val += 100;
                       print("*******grenade kill************ adding -- > 100");
                   } else {
                       isPlayerInside.GetComponent<controller>().typ = 1;
                       isPlayerInside.GetComponent<controller>().val = 100;
                       print("*******grenade kill************ adding 100");
                   }
                   isPlayerInside.GetComponent<controller>().timeToDisplay = 2.0f;
                   isPlayerInside.GetComponent<Info>().points += 100;
                   // The team counter on the camera follows the player object's tag, not the
                   // victim's tag.
                   if (isPlayerInside.tag == "Swat") GameObject.Find("Main Camera").GetComponent<camera>().swat++;
                   else GameObject.Find("Main Camera").GetComponent<camera>().terrorists++;
                   print("*******grenade kill************");
             }
         }
        
         terroristsArray = GameObject.FindGameObjectsWithTag("Copter");
         foreach (GameObject obj in terroristsArray) {
		    // Only copters with health above zero are affected. Half the time a copter starts
		    // smoking and flies off at speed 10; otherwise its health is set to 0, it smokes, and
		    // its own sound is swapped for the "Hit" sound.
		    if ((Vector3.Distance(position, obj.transform.position) < 3.0f) && (obj.GetComponent<HealthCopter>().health > 0)) {
			    if (Random.Range(0f, 1f)<0.5f) {
                    ParticleEmitter emitter = obj.transform.FindChild("SmokeCopter").GetComponent<ParticleEmitter>();
			        emitter.emit = true;
                    // Integer Random.Range excludes the maximum, so the offset is -4 to 3 on x and
                    // z and 2 or 3 upward.
                    obj.GetComponent<copter>().nextPosition = obj.transform.position+new Vector3(Random.Range(-4,4), Random.Range(2,4), Random.Range(-4,4));
                    obj.GetComponent<copter>().speed = 10;
                    print("set speed for copter");
                } else {
                    obj.GetComponent<HealthCopter>().health = 0;
                    ParticleEmitter emitter = obj.transform.FindChild("SmokeCopter").GetComponent<ParticleEmitter>();
			        emitter.emit = true;
                    obj.audio.Stop();
                    obj.transform.FindChild("Hit").audio.Play();
                }
             }
          }

            terroristsArray = GameObject.FindGameObjectsWithTag("Dog");
            foreach (GameObject obj in terroristsArray) {
                // Dogs are matched through their root object, and dogs already marked bDie are
                // skipped, so a dog is only killed once.
                if ((Vector3.Distance(position, obj.transform.position) < 3.0f) && (!obj.transform.root.GetComponent<Dog>().bDie)) {
                obj.transform.root.FindChild("Howl").audio.Play();
                obj.transform.root.GetComponent<Dog>().bDie = true;
			    obj.transform.root.GetComponent<Dog>().stopNavigation();
                // Zeroing the velocity and freezing every axis stops the body where it is until it
                // is destroyed 15 s later.
                obj.transform.root.transform.rigidbody.velocity = new Vector3(0, 0, 0);          
                obj.transform.root.transform.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
                Destroy(obj.transform.root.gameObject, 15.0f);
             }
         }
         // The player object is killed if it is within 3 units of the blast, including when it
         // fired the rocket itself.
         if (Vector3.Distance(isPlayerInside.transform.position, position)<3) {
           isPlayerInside.GetComponent<Health>().health = 0;
	     }
    }

    /// <summary>
    /// Multiplies by xi and truncates toward zero; with xi 0.5, 101 gives 50. ty, txx and tyy work
    /// the same way.
    /// </summary>
    private int tx(int cx) {
        return (int)((cx)*xi);
    }
    private int ty(int cy) {
        return (int)((cy)*yi);
    }

    public int txx(int cx) {
        return (int)((cx)*xi);
    }
    public int tyy(int cy) {
        return (int)((cy)*yi);
    }
    /// <summary>
    /// PlayerPrefs.GetInt returns 0 when the key has never been saved.
    /// </summary>
    private int readValueInt(string param) {
     int played = PlayerPrefs.GetInt(param);
     return played;
	}
}
