/*
 * Drives one soldier: each frame Update collects touch input into one-frame intent flags (bFire,
 * bReload, bGrenade, bMoveForward and the rest), calls controlHim to turn them into Animator
 * "Status" values, movement and grenade launches, and then clears them. OnGUI reads the keyboard
 * into the same flags and draws the ammo and grenade HUD; for the object named MySoldier it also
 * draws the score, scoreboard, minimap and on-screen buttons whose rectangles the touch code in
 * Update tests against. All layout is authored for a 1280x800 screen and scaled through tx and ty.
 * Start must run first, because it caches the Animator, hand bones, textures and scale factors
 * that the other methods rely on.
 */
using UnityEngine;
using System.Linq;

public class controller : MonoBehaviour {
	/// <summary>
	/// Heading in degrees read from the copter's Y rotation in map(), used to rotate its minimap
	/// icon.
	/// </summary>
	public float angle = 0.0f;
	/// <summary>
	/// Scratch rectangle centred on the copter's minimap position; map() uses it only to work out
	/// the rotation pivot.
	/// </summary>
	private Rect rect;
	private Vector2 pivot;
	/// <summary>
	/// OnGUI shows "+val points" while typ is 1 and timeToDisplay is above 0, and counts
	/// timeToDisplay down by the frame time.
	/// </summary>
	public float typ;
	public float val;
	public float timeToDisplay = 0;
	//
	public bool bCopter = false;
	/// <summary>
	/// Seconds until the next copter may spawn; counted down in Update, only for non-computer
	/// soldiers.
	/// </summary>
	public float timeToCopter;
	/// <summary>
	/// The spawned copter clone. Update spawns only while this is null, so at most one copter per
	/// soldier exists at a time.
	/// </summary>
	public GameObject copter;
	//
	public bool bDog = false;
	/// <summary>
	/// Seconds until the next dog spawns. Unlike the copter there is no live-instance check, so a
	/// new dog appears every time it runs out.
	/// </summary>
	public float timeToDog;
	//
	public Vector2 size = new Vector2 (128, 128);
	// 
	private Vector2 pos = new Vector2 (0, 0);
	/// <summary>
	/// Screen size divided by the 1280x800 design size; a 1920x1200 screen gives 1.5 for both.
	/// </summary>
	private float xi, yi;
	//
	public Animator anim;
	/// <summary>
	/// Refreshed at the top of controlHim only, so the checks in OnGUI and the touch loop see the
	/// state from the last controlHim call.
	/// </summary>
	public AnimatorStateInfo asf;
	/// <summary>
	/// Hashes compared with asf.nameHash; each string must match a state name on the Animator's
	/// Base Layer, or that comparison never matches.
	/// </summary>
	public int running = Animator.StringToHash ("Base Layer.running");
	public int aiming = Animator.StringToHash ("Base Layer.aiming");
	public int firing = Animator.StringToHash ("Base Layer.firing");
	public int downToAiming = Animator.StringToHash ("Base Layer.down_to_aiming");
	public int aimingToDown = Animator.StringToHash ("Base Layer.aiming_to_down");
	public int grenade = Animator.StringToHash ("Base Layer.grenade");
	public int dying = Animator.StringToHash ("Base Layer.dying");
	public int reloading = Animator.StringToHash ("Base Layer.reloading");
	public int crouching = Animator.StringToHash ("Base Layer.crouching");
	public int crouching_reloading = Animator.StringToHash ("Base Layer.crouching_reloading");
	public int crouching_fire = Animator.StringToHash ("Base Layer.crouching_fire");
	public int crouching_grenade = Animator.StringToHash ("Base Layer.crouching_grenade");
	public int lying_dying = Animator.StringToHash ("Base Layer.lying_dying");
	public int lying = Animator.StringToHash ("Base Layer.lying");
	public int lying_fire = Animator.StringToHash ("Base Layer.lying_fire");
	public int lying_grenade = Animator.StringToHash ("Base Layer.lying_grenade");
	public int lying_reloading = Animator.StringToHash ("Base Layer.lying_reloading");
	public int crouching_dying = Animator.StringToHash ("Base Layer.crouching_dying");
	//
	public Vector2 lastTouch;
	/// <summary>
	/// Bone objects found in Start; the weapon is reparented to leftHand for a throw and back to
	/// rightHand once the soldier is again aiming, crouching or lying.
	/// </summary>
	private GameObject leftHand;
	private GameObject rightHand;
	private GameObject weapon;
	private GameObject gr;
	//
	private Texture2D beach;
	private Texture2D desert;
	private Texture2D station;
	private Texture2D arena;
	private Texture2D green_point;
	private Texture2D red_point;
	private Texture2D copter_green;
	private Texture2D copter_red;
	//
	private GameObject cielnik;
	private GameObject muska;
	//
	public bool isRunnig;
	public bool isCrouching;
	public bool isLying;
	//
	private int standCrouchLie;
	//
	public bool bComputer = false;
	// move
	public bool bMoveForward = false;
	public bool bGrenade = false;
	public bool bReload = false;
	public bool bFire = false;
	public bool bCrouch = false;
	public bool bLie = false;
	public bool bStepLeft = false;
	public bool bStepRight = false;
	public bool bMortar = false;
	//
	// images
	private Texture2D cross;
	private Texture2D blood;
	private Texture2D bg;
	private Texture2D bg_small;
	private Texture2D gun;
	private Texture2D run;
	private Texture2D left;
	private Texture2D right;
	// 
	private float timedAction = 0;
	/// <summary>
	/// Extra cooldown stamp used only by the touch grenade button.
	/// </summary>
	private float grenadeAction = 0;
	/// <summary>
	/// Delay between a throw request and the actual grenade spawn; throwGrenade sets it and Update
	/// counts it down while bThrow is true.
	/// </summary>
	private float timeToThrowGrenade = 0;
	private bool bThrow = false;
	// for final info
	private GameObject MC;
	public bool bStatus = false;
	//
	private float timeToClearCach = 0;
	// victory textures
	private Texture2D swatWon;
	private Texture2D terroristWon;
	private Texture2D swatLogo;
	private Texture2D terroristLogo;
	// sniper scope
	private Texture2D sniperScope;
	// 
	public float grenadeCounter = 1;
	/// <summary>
	/// Update adds one for every 7 counted in killQue2; arming the mortar sets it back to 0.
	/// </summary>
	public float mortarCounter = 0;

	private Texture2D GrenadeOn1;
	private Texture2D GrenadeOff1;
	private Texture2D GrenadeOn2;
	private Texture2D GrenadeOff2;
	private Texture2D GrenadeOn3;
	private Texture2D GrenadeOff3;
	private Texture2D ClipOn;
	private Texture2D MortarOn;
	private Texture2D MortarOff;
	private Texture2D point;
	/// <summary>
	/// Seconds the bomb marker stays on the minimap; set to 5 on each map bomb.
	/// </summary>
	public float timeToPoint = 0;
	/// <summary>
	/// bombPoint holds world x and z of the target; mapBombPoint holds the raw touch position used
	/// to draw the marker.
	/// </summary>
	private Vector2 bombPoint;
	private Vector2 mapBombPoint;
	private bool bMapBomb;
	private Texture2D TouchToBombOn;
	private Texture2D TouchToBombOff;
	private Texture2D LuncherOn;

	/// <summary>
	/// Shared blink timer: above 0 one texture shows, between 0 and -0.5 the other, and below -0.5
	/// it resets to 2. The grenade and mortar blocks each subtract the frame time, so when both
	/// draw it falls twice as fast.
	/// </summary>
	public float timeToBlick1 = 1;

	/// <summary>
	/// Update converts these counts: every 3 in killQue1 gives a grenade and every 7 in killQue2 a
	/// mortar.
	/// </summary>
	public int killQue1 = 0;
	public int killQue2 = 0;
	public int killQue3 = 0;

	private string txt = string.Empty;

	/// <summary>
	/// Compared with Time.fixedTime: while blockedFire + 1 exceeds it, keyboard fire is refused and
	/// bReload is forced. Update also subtracts the frame time from it.
	/// </summary>
	public float blockedFire = 0;

	/// <summary>
	/// After a rocket shot, Update calls Shooting.activateGun once this second-long countdown ends
	/// with bCheckWeapon set.
	/// </summary>
	private float timeToCheckWeapon;
	private bool bCheckWeapon;
	/// <summary>
	/// Set to 1 when an empty clip turns a fire request into a reload; Update counts it down every
	/// frame.
	/// </summary>
	public float timeToshot;
	/// <summary>
	/// Reference time for blick(), taken from Time.fixedTime in Start.
	/// </summary>
	private float startTime;

	//
	void Start () {
		// variables
		startTime = Time.fixedTime;
		//
		MC = GameObject.Find ("Main Camera");
		// 
		xi = Screen.width / 1280f;
		yi = Screen.height / 800f;
		//
		anim = GetComponent<Animator> ();
		// Status is the integer Animator parameter controlHim drives; 1 is also the value it sends
		// to return to the standing states.
		anim.SetInteger ("Status", 1);
		// The bone path is fixed; Transform.FindChild returns null when a link is missing, and the
		// next call in the chain then throws.
		rightHand = this.transform.FindChild ("Hips").transform.FindChild ("Spine").transform.FindChild ("Spine1").transform.FindChild ("Spine2").transform.FindChild ("RightShoulder").transform.FindChild ("RightArm").transform.FindChild ("RightForeArm").transform.FindChild ("RightHand").transform.FindChild ("RightInHandThumb").transform.FindChild ("RightHandThumb1").transform.FindChild ("RightHandThumb2_End").gameObject;
		leftHand = this.transform.FindChild ("Hips").transform.FindChild ("Spine").transform.FindChild ("Spine1").transform.FindChild ("Spine2").transform.FindChild ("LeftShoulder").transform.FindChild ("LeftArm").transform.FindChild ("LeftForeArm").transform.FindChild ("LeftHand").transform.FindChild ("LeftInHandThumb").transform.FindChild ("LeftHandThumb1").transform.FindChild ("LeftHandThumb2_End").gameObject;
		// The weapon starts as a child of the right thumb end bone, which is why controlHim
		// compares its parent with rightHand.
		weapon = this.transform.FindChild ("Hips").transform.FindChild ("Spine").transform.FindChild ("Spine1").transform.FindChild ("Spine2").transform.FindChild ("RightShoulder")
			.transform.FindChild ("RightArm").transform.FindChild ("RightForeArm").transform.FindChild ("RightHand").transform.FindChild ("RightInHandThumb").transform.FindChild ("RightHandThumb1").transform.FindChild ("RightHandThumb2_End")
				.transform.FindChild ("weapon").gameObject;	
		// Template cloned for every thrown grenade and mortar shell.
		gr = GameObject.Find ("Grenade");
		// textures
		cross = (Texture2D)Resources.Load ("crossHair");
		blood = (Texture2D)Resources.Load ("blood");
		bg = (Texture2D)Resources.Load ("small_bg");
		bg_small = (Texture2D)Resources.Load ("bg");
		gun = (Texture2D)Resources.Load ("gun");
		run = (Texture2D)Resources.Load ("run");
		left = (Texture2D)Resources.Load ("left");
		right = (Texture2D)Resources.Load ("right");
		// victory textures
		swatWon = (Texture2D)Resources.Load ("swat_won");
		terroristWon = (Texture2D)Resources.Load ("terrorist_won");
		swatLogo = (Texture2D)Resources.Load ("swat_logo");
		terroristLogo = (Texture2D)Resources.Load ("terorist_logo");
		// sniper scope
		sniperScope = (Texture2D)Resources.Load ("snipper_scope");
		// maps and points
		beach = (Texture2D)Resources.Load ("maps/beach");
		desert = (Texture2D)Resources.Load ("maps/desert");
		station = (Texture2D)Resources.Load ("maps/station");
		arena = (Texture2D)Resources.Load ("maps/arena");
		green_point = (Texture2D)Resources.Load ("maps/green_point");
		red_point = (Texture2D)Resources.Load ("maps/red_point");
		//
		//
		GrenadeOn1 = (Texture2D)Resources.Load ("menu/grenade1_on");
		GrenadeOff1 = (Texture2D)Resources.Load ("menu/grenade1_off");
		GrenadeOn2 = (Texture2D)Resources.Load ("menu/grenade2_on");
		GrenadeOff2 = (Texture2D)Resources.Load ("menu/grenade2_off");
		GrenadeOn3 = (Texture2D)Resources.Load ("menu/grenade3_on");
		GrenadeOff3 = (Texture2D)Resources.Load ("menu/grenade3_off");
		MortarOn = (Texture2D)Resources.Load ("menu/mortar_on");
		MortarOff = (Texture2D)Resources.Load ("menu/mortar_off");
		ClipOn = (Texture2D)Resources.Load ("menu/clip_on");
		TouchToBombOn = (Texture2D)Resources.Load ("menu/touchToBomb_on");
		TouchToBombOff = (Texture2D)Resources.Load ("menu/touchToBomb_off");
		LuncherOn = (Texture2D)Resources.Load ("menu/luncher_on");
		point = (Texture2D)Resources.Load ("menu/point");
		copter_green = (Texture2D)Resources.Load ("menu/copter_green");
		copter_red = (Texture2D)Resources.Load ("menu/copter_red");
		//
		if (readValueInt ("copterIndex") == 1) {
			bCopter = true;
		} else {
			// Update later clones GameObject.Find("Chopper"), so after this the copter path has no
			// template and relies on bCopter being false.
			Destroy (GameObject.Find ("Chopper").gameObject);
		}
		// First copter arrives between 65 and 150 seconds after start.
		timeToCopter = Random.Range (65f, 150f);
		//
		if (readValueInt ("dogIndex") == 1) {
			bDog = true;
			print ("dogindex on ");
		} else {
			print ("dogindex off ");
			Destroy (GameObject.Find ("Dog").gameObject);
		}
		// First dog arrives within 10 seconds of start.
		timeToDog = Random.Range (0f, 10f);
	}

	/// <summary>
	/// Drives the start-up flashing of HUD elements: true during the first half of each second and
	/// false after 10 s. At 2.3 s it returns true, at 2.7 s false, at 12 s false.
	/// </summary>
	private bool blick(){
		if (Time.fixedTime - startTime > 10) {
			return false;
		}
		if (Time.fixedTime - startTime > 0 && Time.fixedTime - startTime < 0.5f
		    || Time.fixedTime - startTime > 1 && Time.fixedTime - startTime < 1.5f
		    || Time.fixedTime - startTime > 2 && Time.fixedTime - startTime < 2.5f
		    || Time.fixedTime - startTime > 3 && Time.fixedTime - startTime < 3.5f
		    || Time.fixedTime - startTime > 4 && Time.fixedTime - startTime < 4.5f
		    || Time.fixedTime - startTime > 5 && Time.fixedTime - startTime < 5.5f
		    || Time.fixedTime - startTime > 6 && Time.fixedTime - startTime < 6.5f
		    || Time.fixedTime - startTime > 7 && Time.fixedTime - startTime < 7.5f
		    || Time.fixedTime - startTime > 8 && Time.fixedTime - startTime < 8.5f
		    || Time.fixedTime - startTime > 9 && Time.fixedTime - startTime < 9.5f
		    || Time.fixedTime - startTime > 10 && Time.fixedTime - startTime < 10.5f
		    || false) {			
			return true;
		}
		return false;
	}

	void OnGUI() {
		// Ammo, grenade, launcher and mortar icons are drawn for every non-computer soldier, not
		// only MySoldier.
		if (!bComputer) {
			GUI.color = new Color32 (255, 255, 255, 120);		
			// The clip icon and bullet count are skipped while blick() is true, so they flash
			// during the first 10 seconds.
			if (!blick ()) {
				GUI.DrawTexture (new Rect (Screen.width - tx (175) + tx (80), Screen.height - ty (75), tx (70), ty (70)), ClipOn);
				GUI.color = new Color32 (255, 255, 255, 255);
				// bullets in clip
				GUI.Label (new Rect (Screen.width - tx (175) + tx (80), Screen.height - ty (75), tx (60), ty (70)), GetComponent<Shooting> ().myBullet.GetComponent<bullet> ().bulletInClip.ToString (), labelBlackClip ());
			}
			// grenade
			if (grenadeCounter > 3) {
				grenadeCounter = 3;
			}			
			// grenade
			if (!bComputer) {
				if (grenadeCounter > 0) {
					timeToBlick1 = timeToBlick1 - Time.deltaTime;
					Texture2D glow = null;
					Texture2D blank = null;
					// grenadeCounter is a float, but it only changes by whole steps, so these
					// exact comparisons pick one of the three textures.
					if (grenadeCounter == 1) {
						glow = GrenadeOn1;
						blank = GrenadeOff1;
					} else if (grenadeCounter == 2) {
						glow = GrenadeOn2;
						blank = GrenadeOff2;					 
					} else if (grenadeCounter == 3) {					
						glow = GrenadeOn3;
						blank = GrenadeOff3;					
					}
					GUI.color = new Color32 (255, 255, 255, 120);
					// With timeToBlick1 reset to 2, the glow texture shows for 2 s, the blank one
					// for 0.5 s, then the cycle repeats; the frame that resets draws nothing.
					if (timeToBlick1 > 0) {
						GUI.DrawTexture (new Rect (Screen.width - tx (175), Screen.height - ty (75), tx (70), ty (70)), glow);
					} else if (timeToBlick1 > -0.5f) {
						GUI.DrawTexture (new Rect (Screen.width - tx (175), Screen.height - ty (75), tx (70), ty (70)), blank);
					} else if (timeToBlick1 < -0.5f) {
						timeToBlick1 = 2;
					}
					GUI.color = new Color32 (255, 255, 255, 255);
				}
				GUI.color = new Color32 (255, 255, 255, 120);
				if (!blick ()) {
					GUI.DrawTexture (new Rect (Screen.width - tx (175) - tx (160), Screen.height - ty (75), tx (70), ty (70)), LuncherOn);
				}
				GUI.color = new Color32 (255, 255, 255, 255);

			}
			// mortar
			if (!bComputer) {
				// The mortar icon uses the same blink cycle and only appears while a mortar charge
				// is stored.
				if (mortarCounter > 0) {
					timeToBlick1 = timeToBlick1 - Time.deltaTime;
					Texture2D glow = null;
					Texture2D blank = null;
					if (grenadeCounter == 1) {
						glow = GrenadeOn1;
						blank = GrenadeOff1;
					} else if (grenadeCounter == 2) {
						glow = GrenadeOn2;
						blank = GrenadeOff2;					 
					} else if (grenadeCounter == 3) {					
						glow = GrenadeOn3;
						blank = GrenadeOff3;					
					}
					GUI.color = new Color32 (255, 255, 255, 120);
					if (timeToBlick1 > 0) {
						GUI.DrawTexture (new Rect (Screen.width - tx (175) - tx (80), Screen.height - ty (75), tx (70), ty (70)), MortarOn);
					} else if (timeToBlick1 > -0.5f) {
						GUI.DrawTexture (new Rect (Screen.width - tx (175) - tx (80), Screen.height - ty (75), tx (70), ty (70)), MortarOff);
					} else if (timeToBlick1 < -0.5f) {					
						timeToBlick1 = 2;
					}
					GUI.color = new Color32 (255, 255, 255, 255);
				}
			}
		}
		//=======================================
		//=======================================
		if (this.name != "MySoldier") {
			return;
		}
		GUI.DrawTexture (new Rect (tx (5), ty (5), tx (250), ty (70)), bg);
		//
		GUI.Label (new Rect (tx (75), ty (30), tx (80), ty (20)), MC.GetComponent<camera> ().terrorists + ":" + MC.GetComponent<camera> ().swat, labelBlackCenter ());
		//
		GUI.DrawTexture (new Rect (tx (15), ty (8), (tx (346) / 5.5f),ty (346) / 5.5f), terroristLogo);
		GUI.DrawTexture (new Rect (tx (155), ty (17), (tx (479) / 5), ty (249) / 5), swatLogo);
		//
		bStatus = true;
		if (bStatus) {
			gameStatus ();
		}
		// The match ends once either team passes matchForKills: with a limit of 20, terrorists 21
		// and swat 15 show the terrorist banner. Equal scores fall to the else branch and show the
		// swat banner.
		if (MC.GetComponent<camera> ().terrorists > MC.GetComponent<camera> ().matchForKills || MC.GetComponent<camera> ().swat > MC.GetComponent<camera> ().matchForKills) {					
			if (MC.GetComponent<camera> ().terrorists > MC.GetComponent<camera> ().swat) { 
				GUI.DrawTexture (new Rect (Screen.width / 2 - tx (300), Screen.height / 2 - ty (150), tx (600), ty (300)), terroristWon);
			} else {				
				GUI.DrawTexture (new Rect (Screen.width / 2 - tx (300), Screen.height / 2 - ty (150), tx (600), ty (300)), swatWon);
			}
			bStatus = true;
			return;
		}
		// info
		if (typ == 1 && timeToDisplay > 0) {
			// Drawn twice, one pixel apart, in black and gray to give the text a shadow.
			GUI.Label (new Rect (Screen.width / 2 - tx (61), Screen.height / 5 - ty (1), tx (120), ty (40)), "+" + (int)val + " points", labelBlack ());
			GUI.Label (new Rect (Screen.width / 2 - tx (60), Screen.height / 5 - ty (0), tx (120), ty (40)), "+" + (int)val + " points", labelWhite ());
			timeToDisplay = timeToDisplay - Time.deltaTime;
		}			
		// bg
		int bgTmpx = 0;
		int bgTmpy = 0;
		// Fire panel spans from mid-screen down 120 design pixels; the run panel starts 140 lower
		// and the step panels 280 lower. The touch tests in Update use the same rectangles.
		GUI.DrawTexture (new Rect (tx (10), Screen.height / 2, tx (300), ty (120)), bg);
		if (blick ()) {
			GUI.DrawTexture (new Rect (tx (10), Screen.height / 2, tx (300), ty (120)), bg);
			GUI.DrawTexture (new Rect (tx (10), Screen.height / 2, tx (300), ty (120)), bg);
			bgTmpx = 12;
			bgTmpy = 12;
		}
		// gun
		if (!blick ()) {
			GUI.color = new Color32 (255, 255, 255, 85);
		}
		GUI.DrawTexture (new Rect (tx (10) + tx (90) - tx (bgTmpx / 2), Screen.height / 2 + ty (45) - ty (bgTmpy / 2), tx (120) + tx (bgTmpx), ty (35) + ty (bgTmpy)), gun);
		GUI.color = new Color32 (255, 255, 255, 255);
		// step
		GUI.DrawTexture (new Rect (tx (10), Screen.height / 2 + ty (140), tx (300), ty (120)), bg);
		if (blick ()) {
			GUI.DrawTexture (new Rect (tx (10), Screen.height / 2 + ty (140), tx (300), ty (120)), bg);
			GUI.DrawTexture (new Rect (tx (10), Screen.height / 2 + ty (140), tx (300), ty (120)), bg);
		}
		if (!blick ()) {
			GUI.color = new Color32 (255, 255, 255, 85);
		}
		GUI.DrawTexture (new Rect (tx (10) + tx (110) - tx (bgTmpx / 2), Screen.height / 2 + ty (20) + ty (150) - ty (bgTmpy / 2), tx (60) + tx (bgTmpx), ty (60) + ty (bgTmpy)), run);
		GUI.color = new Color32 (255, 255, 255, 255);
		// left
		GUI.DrawTexture (new Rect (tx (10), Screen.height / 2 + ty (280), tx (140), ty (120)), bg);
		if (blick ()) {
			GUI.DrawTexture (new Rect (tx (10), Screen.height / 2 + ty (280), tx (140), ty (120)), bg);
			GUI.DrawTexture (new Rect (tx (10), Screen.height / 2 + ty (280), tx (140), ty (120)), bg);
		}
		if (!blick ()) {
			GUI.color = new Color32 (255, 255, 255, 85);
		}
		GUI.DrawTexture (new Rect (tx (10) + tx (40) - tx (bgTmpx / 2), Screen.height / 2 + ty (280) + ty (35) - ty (bgTmpy / 2), tx (50) + tx (bgTmpx), ty (50) + ty (bgTmpy)), left);
		GUI.color = new Color32 (255, 255, 255, 255);
		// right
		GUI.DrawTexture (new Rect (tx (170), Screen.height / 2 + ty (280), tx (140), ty (120)), bg);
		if (blick ()) {
			GUI.DrawTexture (new Rect (tx (170), Screen.height / 2 + ty (280), tx (140), ty (120)), bg);
			GUI.DrawTexture (new Rect (tx (170), Screen.height / 2 + ty (280), tx (140), ty (120)), bg);
		}
		if (!blick ()) {
			GUI.color = new Color32 (255, 255, 255, 85);
		}
		GUI.DrawTexture (new Rect (tx (170) + tx (40) - tx (bgTmpx / 2), Screen.height / 2 + ty (280) + ty (35) - ty (bgTmpy / 2), tx (50) + tx (bgTmpx), ty (50) + ty (bgTmpy)), right);
		GUI.color = new Color32 (255, 255, 255, 255);
		//======================================
		//=======================================
		//
		if (!bComputer && Input.GetKey (KeyCode.A)) {
			bStepLeft = true;
		}
		if (!bComputer && Input.GetKey (KeyCode.S)) {
			bStepRight = true;
		}
		if (!bComputer && Input.GetKey (KeyCode.D)) {
			bMoveForward = true;			
		}
		// The Q grenade is allowed while aiming, crouching or lying and spends one grenade at most
		// every 1.5 s through timedAction.
		if (!bComputer && Input.GetKey (KeyCode.Q) && grenadeCounter > 0 && (asf.nameHash == aiming | asf.nameHash == crouching | asf.nameHash == lying) && timedAction + 1.5f < Time.fixedTime) {			
			bGrenade = true;
			//--------------------
			grenadeCounter = grenadeCounter - 1;
			//--------------------
			timedAction = Time.fixedTime;
		}
		// Space toggles fullscreen on each key press.
		if (!bComputer && Input.GetKeyDown (KeyCode.R)) {
			bReload = true;
		}
		if (!bComputer && Input.GetKeyDown (KeyCode.Space)) {
			Screen.fullScreen = !Screen.fullScreen;
		}		
		// With bullets left, F requests a shot; with an empty clip it requests a reload and sets
		// timeToshot to 1.
		if (!bComputer && Input.GetKey (KeyCode.F) && asf.nameHash != reloading && !bReload && blockedFire + 1 < Time.fixedTime) {		
			if (GetComponent<Shooting> ().myBullet.GetComponent<bullet> ().bulletInClip > 0) {	
				bFire = true;
			} else {
				bReload = true;
				timeToshot = 1;
			}

		}
		if (blockedFire + 1 > Time.fixedTime) {
			bReload = true;
		}
		// The crosshair appears only while the forward flag is set for a player soldier.
		if (bMoveForward & !bComputer) {
			GUI.DrawTexture (new Rect (Screen.width / 2 - tx (25) - tx (107), Screen.height / 2 - ty (107), tx (214), ty (214)), cross);
		}
		//blood
		if (!bComputer && GetComponent<Health> ().health < 100 && GetComponent<Health> ().health > 0) {
			Color tmpC = GUI.color;
			GUI.color = new Color (tmpC.r, tmpC.g, tmpC.b, (100 - GetComponent<Health> ().health) / 100);
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), blood);
			GUI.color = tmpC;
		}
		// map
		map ();
		// aim
		if (!bComputer && GetComponent<Shooting> ().gun == "Dragunov" && asf.nameHash == aiming) {
			GUI.color = new Color32 (255, 255, 255, 125);
			GUI.DrawTexture (new Rect (tx (0), ty (0), Screen.width, Screen.height), sniperScope);
			GUI.color = new Color32 (255, 255, 255, 255);
		}
	}

	/// <summary>
	/// Picks the minimap texture and the world-to-map divisors by level; a world x divided by mapX
	/// is the fraction across the 250 design-pixel map. On level 1, mapX is 40, so a soldier at x =
	/// 20 sits 125 design pixels from the map's left edge.
	/// </summary>
	private void map(){
		float x, y;
		float mapX=0, mapY=0;
		if (MC.GetComponent<camera> ().level == 4) {
			GUI.DrawTexture (new Rect (Screen.width - tx (250), 0, tx (250), ty (250)), beach);
			// Integer arithmetic: 200 / 2 is 100, and 200 / 2 + 20 is 120.
			mapX = 200 / 2;
			mapY = 200 / 2 + 20;
		}
		if (MC.GetComponent<camera> ().level == 3) {
			GUI.DrawTexture (new Rect (Screen.width - tx (250), 0, tx (250), ty (250)), desert);
			mapX = 50;
			mapY = 50 + 20;
		}
		if (MC.GetComponent<camera> ().level == 2) {
			GUI.DrawTexture (new Rect (Screen.width - tx (250), 0, tx (250), ty (250)), station);
			mapX = 120 / 2;
			mapY = 160 / 2;
		}
		if (MC.GetComponent<camera> ().level == 1) {
			GUI.DrawTexture (new Rect (Screen.width - tx (250), 0, tx (250), ty (250)), arena);
			mapX = 80 / 2;
			mapY = 160 / 2;
		}
		//
		GameObject[] go  = GameObject.FindGameObjectsWithTag ("Swat");
		// World z is flipped for GUI space, so larger z draws higher; this soldier's own marker is
		// drawn larger than teammates'.
		foreach (GameObject player in go) {
			x = player.transform.position.x / mapX;
			y = player.transform.position.z / mapY;		
			if (player.gameObject != this.transform.gameObject) {
				GUI.DrawTexture (new Rect (Screen.width - tx (250) + tx (250) * x, ty (245) - ty (250) * y, tx (7), ty (10)), green_point);
			} else {
				GUI.DrawTexture (new Rect (Screen.width - tx (250) + tx (250) * x, ty (245) - ty (250) * y, tx (11), ty (20)), green_point);
			}
		}
		// 
		go = GameObject.FindGameObjectsWithTag ("Terrorist");
		foreach (GameObject player in go) {
			x = player.transform.position.x / mapX;
			y = player.transform.position.z / mapY;
			if (player.gameObject != this.transform.gameObject) {
				GUI.DrawTexture (new Rect (Screen.width - tx (250) + tx (250) * x, ty (250) - ty (250) * y, tx (7), ty (10)), red_point);
			} else {
				GUI.DrawTexture (new Rect (Screen.width - tx (250) + tx (250) * x, ty (250) - ty (250) * y, tx (11), ty (20)), red_point);
			}
		}
		// copter
		if (copter != null) {
			x = copter.transform.position.x / mapX;
			y = copter.transform.position.z / mapY;
			if (copter.transform.position.x > 0) {
				angle = copter.transform.rotation.eulerAngles.y;
				pos = new Vector2 (Screen.width - tx (250) + tx (250) * x, ty (250) - ty (250) * y);
				rect = new Rect (0, 0, size.x, size.y);
				rect.center = pos;
				pivot = new Vector2 (rect.xMin + rect.width * 0.5f, rect.yMin + rect.height * 0.5f);
				Matrix4x4 matrixBackup = GUI.matrix;				
				// RotateAroundPivot changes GUI.matrix, so the backup is restored after drawing to
				// keep later drawing unrotated.
				GUIUtility.RotateAroundPivot (angle, pivot);
				// A Swat soldier sees the copter icon in red, a Terrorist in green.
				if (this.tag == "Swat") {
					GUI.DrawTexture (new Rect (Screen.width - tx (250) + tx (250) * x, ty (250) - ty (250) * y, tx (40), ty (40)), copter_red);
				} else {
					GUI.DrawTexture (new Rect (Screen.width - tx (250) + tx (250) * x, ty (250) - ty (250) * y, tx (40), ty (40)), copter_green);
				}
				GUI.matrix = matrixBackup;
			}
		}
		// bomb point
		if (bMortar) {
			GUI.color = new Color32 (255, 255, 255, 160);
			if (timeToBlick1 > 0) {
				GUI.DrawTexture (new Rect (Screen.width - tx (250), 0, tx (250), ty (250)), TouchToBombOff);							
			} else if (timeToBlick1 > -0.5f) {
				GUI.DrawTexture (new Rect (Screen.width - tx (250), 0, tx (250), ty (250)), TouchToBombOn);								
			} else if (timeToBlick1 < -0.5f) {
				timeToBlick1 = 2;
			}
			GUI.color = new Color32 (255, 255, 255, 255);
			bMapBomb = true;
		}
		if (timeToPoint > 0) {
			timeToPoint = timeToPoint - Time.deltaTime;
			// mapBombPoint is in touch coordinates with the origin at bottom-left, so y is flipped
			// for GUI and the 70-pixel marker is centred on the tap.
			GUI.DrawTexture (new Rect (mapBombPoint.x - tx (35), Screen.height - mapBombPoint.y - ty (35), tx (70), ty (70)), point);
		}
	}

	/// <summary>
	/// Starts a 2 second delay; Update calls throwGrenadeFinal when it runs out, using the shotPath
	/// and vecFrom captured in controlHim at the request.
	/// </summary>
	private void throwGrenade(){
		timeToThrowGrenade = 2;
		bThrow = true;
	}

	private void throwGrenadeFinal(){
		bThrow = false;		
		print (Time.fixedTime + " minus");
		print ("vector from " + vecFrom + " path " + shotPath);
		// The clone takes its start point and velocity from the request, and its owner is set to
		// this soldier's tag.
		GameObject go = ((GameObject)Instantiate (gr));
		go.transform.position = vecFrom;
		go.rigidbody.velocity = shotPath;
		go.GetComponent<Grenade> ().bCanExplode = true;
		go.GetComponent<Grenade> ().owner = this.tag;
	}

	/// <summary>
	/// Initialised from Vector2.zero, which converts to a zero Vector3.
	/// </summary>
	private Vector3 shotPath = Vector2.zero;
	private Vector3 vecFrom = Vector2.zero;

	void Update () {		
		// These timers run before the health check, so they keep counting while the soldier is
		// dead.
		timeToshot = timeToshot - Time.deltaTime;
		blockedFire = blockedFire - Time.deltaTime;
		//====================
		if (GetComponent<Health> ().health < 00.1f) {
			return;
		}
		//====================
		if (bThrow) {
			timeToThrowGrenade = timeToThrowGrenade - Time.deltaTime;
			if (timeToThrowGrenade < 0) {				
				throwGrenadeFinal ();
			}
		}
		// At most one conversion per frame: killQue1 of 5 gives one grenade and leaves 2.
		if (killQue1 > 2) {
			grenadeCounter ++;
			killQue1 = killQue1 - 3;
		}
		if (killQue2 > 6) {
			mortarCounter ++;
			killQue2 = killQue2 - 7;
		}
		// controlHim consumes the flags set since the last reset: touch flags from the previous
		// Update, keyboard flags from the previous OnGUI, or flags set from outside.
		controlHim ();
		//
		bMoveForward = false;
		bGrenade = false;
		bReload = false;
		bFire = false;
		bCrouch = false;
		bLie = false;
		bStepRight = false;
		bStepLeft = false;

		if (bComputer) {
			return;
		}
		//
		timeToCopter = timeToCopter - Time.deltaTime;
		if (bCopter && timeToCopter < 0 && copter == null) {
			// Clones the scene's Chopper object, activates it and tells it which tag it fires for.
			GameObject mycopter = (GameObject)Instantiate (GameObject.Find ("Chopper"));
			mycopter.GetComponent<copter> ().activate ();
			mycopter.GetComponent<copter> ().fireToTag = this.tag;
			copter = mycopter;
			// The integer overload of Random.Range excludes the maximum, so the next copter comes
			// after 50 to 179 seconds.
			timeToCopter = Random.Range (50, 180);
		}
		timeToDog = timeToDog - Time.deltaTime;
		if (bDog && timeToDog < 0) {
			GameObject mydog = (GameObject)Instantiate (GameObject.Find ("Dog"));
			mydog.GetComponent<Dog> ().bLocked = false;
			// The dog gets this soldier's own tag as biteToTag and a base 5 units along negative x
			// from the other team's start point.
			if (this.tag == "Swat") {
				print ("i am swat");
				mydog.GetComponent<Dog> ().biteToTag = "Swat";
				mydog.GetComponent<Dog> ().basePosition = GameObject.Find ("Main Camera").GetComponent<NavigationPoints> ().getStartPoint ("Terrorist") - new Vector3 (5, 0, 0);
			} else {
				print ("i am terrorist");
				mydog.GetComponent<Dog> ().biteToTag = "Terrorist";
				mydog.GetComponent<Dog> ().basePosition = GameObject.Find ("Main Camera").GetComponent<NavigationPoints> ().getStartPoint ("Swat") - new Vector3 (5, 0, 0);
			}
			// start pozicia 
			mydog.transform.position = mydog.GetComponent<Dog> ().basePosition;
			//
			NavMeshAgent nav = mydog.AddComponent<NavMeshAgent> (); 
			nav.radius = 0.5f;
			nav.speed = 6;
			nav.angularSpeed = 360;
			nav.acceleration = 5;
			nav.height = 1;
			nav.baseOffset = 1;
			Rigidbody rigid = mydog.AddComponent<Rigidbody> ();
			rigid.mass = 5;

			// Next dog after 30 to 79 seconds, using the integer Random.Range.
			timeToDog = Random.Range (30, 80);
		}
		timeToCheckWeapon = timeToCheckWeapon - Time.deltaTime;
		// Restores the real weapon one second after the rocket launcher temporarily swapped the
		// gun name.
		if (bCheckWeapon && timeToCheckWeapon < 0) {
			bCheckWeapon = false;
			GetComponent<Shooting> ().activateGun ();
		}
		//
		if (Input.GetKeyDown (KeyCode.Escape)) {			
			int oldscore = readValueInt ("score");
			saveValueInt ("score", (int)(oldscore + GetComponent<Info> ().points));
			Application.LoadLevel ("levels");
		}
		//========================
		if (MC.GetComponent<camera> ().terrorists > MC.GetComponent<camera> ().matchForKills || MC.GetComponent<camera> ().swat > MC.GetComponent<camera> ().matchForKills) {					
			return;
		}
		//
		float speedHorizontal = 0;
		float speedVertical = 0;
		int whichSideHorizontal = 0;
		int whichSideVertical = 0;

		whichSideHorizontal = 0;
		whichSideVertical = 0;
		// touch alebo mouse?
		bool bTouchUpDown = false;
		Touch touch;
		Vector2 easyDump = Vector2.zero;
		// The last touch right of the 310 design-pixel button column becomes the drag touch for
		// turning.
		for (int i=0; i<Input.touchCount; i++){
			touch = Input.GetTouch(i);
			Vector2 pos = touch.position;
			if (pos.x > tx (310)) {
				easyDump = pos;	
			}
		}
		// Turn speed is the drag distance in pixels over 40 per axis: a drag of 80 pixels to the
		// left gives speedHorizontal 2 and side 1.
		if (easyDump != Vector2.zero && lastTouch != Vector2.zero && lastTouch != (Vector2)Input.mousePosition && easyDump.x > tx (310)) {
			speedHorizontal =  Mathf.Abs(lastTouch.x-easyDump.x)/40;
			speedVertical = Mathf.Abs(lastTouch.y-easyDump.y)/40;	
			// left or right
			if (lastTouch.x > easyDump.x) {
				whichSideHorizontal = 1; //left
			} else if (lastTouch.x < easyDump.x) {
				whichSideHorizontal = 2; //right
			} else {
				whichSideHorizontal = 0;
			}
			if (lastTouch.y < easyDump.y) {
				whichSideVertical = 1; //up
			} else if (lastTouch.y > easyDump.y) {
				whichSideVertical = 2; //down
			} else {
				whichSideVertical = 0;
			}
			lastTouch = easyDump;
		} else if (easyDump != Vector2.zero && lastTouch == Vector2.zero && easyDump.x > tx (310)) {
			lastTouch = easyDump;
		} else {
			// With no drag touch the start point is cleared, so a new drag begins fresh.
			lastTouch = Vector3.zero;
		}

		// ovladanie
		for (int i=0; i<Input.touchCount; i++){
			Touch t = Input.GetTouch(i);

			// shot
			if (t.position.x > tx (10)) {
				if (t.position.x < tx (10) + tx (300)) {
					if (Screen.height-t.position.y > Screen.height / 2) {
						if (Screen.height-t.position.y < Screen.height / 2 + ty (120)) {
							if (t.position.x < tx (311) && asf.nameHash != reloading && !bReload) {
								if (GetComponent<Shooting> ().myBullet.GetComponent<bullet> ().bulletInClip > 0) {	
									print ("firing premenna");
									bFire = true;
								} else {
									bReload = true;
									timeToshot = 1;
								}
							} 
						}
					}
				}
			}

			// run
			if (t.position.x > tx (10)) {
				if (t.position.x < tx (10) + tx (300)) {
					if (Screen.height-t.position.y > Screen.height / 2 + ty (140)) {
						if (Screen.height-t.position.y < Screen.height / 2 + ty (120)+ ty (140)) {
							if (t.position.x < tx (311)) {
								bMoveForward = true;
								bFire = false;
							} 
						}
					}
				}
			}
			// step left	
			if (t.position.x > tx (10)) {
				if (t.position.x < tx (10) + tx (120)) {
					if (Screen.height-t.position.y > Screen.height / 2 + ty (280)) {
						if (Screen.height-t.position.y < Screen.height / 2 + ty (120)+ ty (280)) {
							if (t.position.x < tx (311) && asf.nameHash == aiming) {
								bStepLeft = true;
							} 
						}
					}
				}
			}
			// step right
			if (t.position.x > tx (170)) {
				if (t.position.x < tx (170) + tx (120)) {
					if (Screen.height-t.position.y > Screen.height / 2 + ty (280)) {
						if (Screen.height-t.position.y < Screen.height / 2 + ty (120)+ ty (280)) {
							if (t.position.x < tx (311) && asf.nameHash == aiming) {
								bStepRight = true;
							} 
						}
					}
				}
			}
			// one grenade
			if (t.position.x > Screen.width - tx (175)) {
				if (t.position.x < Screen.width - tx (175) + tx (70)) {
					if (t.position.y < ty (75)	) {
						// The touch grenade needs the aiming state and 1.5 s since grenadeAction,
						// and it also stamps timedAction, which delays the mortar and map bomb.
						if (t.position.x > tx (311) && grenadeCounter > 0 && asf.nameHash == aiming && grenadeAction + 1.5f < Time.fixedTime) {			
							bGrenade = true;
							//--------------------
							grenadeCounter = grenadeCounter - 1;
							//--------------------
							timedAction = Time.fixedTime;
							grenadeAction = Time.fixedTime;
						}
					}
				}
			}
			// rocket launcher
			if (t.position.x > Screen.width - tx (175) - tx (160)) {
				if (t.position.x < Screen.width - tx (175) - tx (160) + tx (70)) {
					if (t.position.y < ty (75) && asf.nameHash == aiming) {
						GetComponent<Shooting> ().reloading ();
						GetComponent<controller> ().bReload = true; 
						string tmpGun = GetComponent<Shooting> ().gun;
						GetComponent<Shooting> ().gun = "Rocket";
						GetComponent<controller> ().controlHim ();						
						GetComponent<Shooting> ().gun = tmpGun;
						timeToCheckWeapon = 1;
						bCheckWeapon = true;
					}
				}
			}

			// mortar
			if (mortarCounter > 0) {
			if (t.position.x > Screen.width - tx (175) - tx (80)) {
				if (t.position.x < Screen.width - tx (175) - tx (80) + tx (70)) {
					if (t.position.y < ty (75)) {
						if (t.position.x > tx (311) && timedAction + 1.5f < Time.fixedTime) {											
							//
							bMortar = true;
							//--------------------
							mortarCounter = 0;
							//--------------------
							timedAction = Time.fixedTime;
						}
					}
				}
			}
			}
			// map bomb
			if (t.position.x > Screen.width - tx (250)) {
				if (t.position.x < Screen.width) {					
					if (Screen.height - t.position.y < ty (250)) {						
						if (t.position.x > tx (311) && bMortar && timedAction + 1.5f < Time.fixedTime&& timedAction + 1.5f < Time.fixedTime) {											
							bMortar = false;
							bMapBomb = false;
							timedAction = Time.fixedTime;							
							float mapXsize = 0;
							float mapYsize = 0;
							timeToPoint = 5;
							//
							if (MC.GetComponent<camera> ().level == 4) {							
								mapXsize = 100;
								mapYsize = 120;							
							}
							if (MC.GetComponent<camera> ().level == 3) {
								mapXsize = 50;
								mapYsize = 70;
							}
							if (MC.GetComponent<camera> ().level == 2) {
								mapXsize = 60;
								mapYsize = 80;
							}
							if (MC.GetComponent<camera> ().level == 1) {
								mapXsize = 40;
								mapYsize = 80;
							}							
							//
							float fromX = mapXsize * (t.position.x - (Screen.width - tx (250))) / tx (250);
							// Touch y counts from the bottom, and Screen.height - y is the
							// distance from the top. On level 1, a tap 50 px below the minimap's
							// top edge gives 80 * 200 / 250 = 64.
							float fromY = mapYsize * (ty (250) - (Screen.height - t.position.y)) / ty (250);
							print ("************* Bomb position " + (new Vector2(fromX, fromY)));
							bombPoint = new Vector2(fromX, fromY);
							mapBombPoint = t.position;
							callToBombPoint (bombPoint);
						}
					}
				}
			}
			// reload in air
			if (t.position.x > Screen.width - tx (175) + tx (80)) {
				if (t.position.x < Screen.width - tx (175) + tx (80) + tx (70)) {
					if (t.position.y < ty (75) && !bComputer) {
						bReload = true;
					}
				}
			}
		}
		// While the fire block is active, the reload request wins over any touch fire.
		if (blockedFire + 1 > Time.fixedTime) {
			bReload = true;
		}
		// A fire request with an empty clip becomes a reload request instead.
		if (bFire && GetComponent<Shooting> ().myBullet.GetComponent<bullet> ().bulletInClip < 1) {
			bFire = false;
			bReload = true;
			print ("reloading here 7");
		}
		//
		if (isRunnig) {
			speedHorizontal = speedHorizontal * 2;
			speedVertical = speedVertical * 2;
		}
		// turning		
		if (!bComputer && whichSideHorizontal == 1) {
			transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.Euler (transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y - 45, 0), Time.deltaTime * speedHorizontal);
		} else 
			if (!bComputer && whichSideHorizontal == 2) {
			transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.Euler (transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y + 45, 0), Time.deltaTime * speedHorizontal);
		} 
		if (!bComputer && whichSideVertical == 1) {
			transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.Euler (transform.rotation.eulerAngles.x - 45, transform.rotation.eulerAngles.y, 0), Time.deltaTime * speedVertical);
		} else 
			if (!bComputer && whichSideVertical == 2) {
			transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.Euler (transform.rotation.eulerAngles.x + 45, transform.rotation.eulerAngles.y, 0), Time.deltaTime * speedVertical);
		}

		// Clears any roll so turning only changes pitch and yaw.
		if (transform.rotation.eulerAngles.z != 0) {
			transform.rotation = Quaternion.Euler (transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, 0);
		}
	}

	/// <summary>
	/// One if-else chain: the first branch whose flag and Animator state match wins, so reloading
	/// while aiming beats stepping, running, grenade and fire. The last three branches return the
	/// Status to the idle value of the current posture, then the weapon is put back in the right
	/// hand and rigidbody constraints are set.
	/// </summary>
	public void controlHim(){
		asf = anim.GetCurrentAnimatorStateInfo (0);
		isRunnig = false;
		// reload
		if (bReload && asf.nameHash == aiming) {
			if (GetComponent<Shooting> ().gun == "Rocket") {
				anim.SetInteger ("Status", 20);
			} else {
				anim.SetInteger ("Status", 5);
			}
		}
		else
			// step right
			if  (bStepRight) {
				// Casts a ray from 2.2 units up toward a point 1.5 units to the right and 2 units
				// down; only if nothing is hit within 2 units does the soldier slide toward a
				// point 1 unit to the right.
				Vector3 start = transform.position + new Vector3(0,2.2f,0);
				Vector3 vec = detour(transform.position, 1.5f, transform.rotation.eulerAngles.y + 90) - new Vector3(0,2,0) -transform.position;
				Debug.DrawLine(start,start+vec,Color.red,2.0f);
				RaycastHit hit;
				if(!Physics.Raycast (start, vec, out hit, 2)){
					transform.position = Vector3.Slerp(transform.position, detour(transform.position, 1, transform.rotation.eulerAngles.y+90), Time.deltaTime*4);

				}
			}
			else
			// step left
			if  (bStepLeft) {
				Vector3 start = transform.position + new Vector3(0,2.2f,0);
				Vector3 vec = detour(transform.position, 1.5f, transform.rotation.eulerAngles.y - 90) - new Vector3(0,2,0) -transform.position;
				RaycastHit hit;
				if(!Physics.Raycast (start, vec, out hit, 2)){
					transform.position = Vector3.Slerp(transform.position, detour(transform.position, 1, transform.rotation.eulerAngles.y-90), Time.deltaTime*4);
					
				}

			}
			else
				// run
				if (bMoveForward && asf.nameHash == aiming | asf.nameHash == running) {
					isRunnig = true;
						// The first frame switches the Animator to running; once running, player
						// soldiers move toward a point one unit ahead each frame.
						if (asf.nameHash != running) {
								anim.SetInteger ("Status", 3);
						} else 
						if (!bComputer) {
								transform.position = Vector3.Slerp(transform.position, detour(transform.position, 1, transform.rotation.eulerAngles.y), Time.deltaTime*4);
						}
				}
				else 
				// grenade
				if (bGrenade && asf.nameHash == aiming) {			
				print("GRENADE");
				//====================================
				//====================================
				shotPath = (GetComponent<Shooting>().muska.transform.position - GetComponent<Shooting>().cielnik.transform.position + new Vector3(0f, 0.3f, 0f))*100;
				vecFrom = GetComponent<Shooting>().muska.transform.position;
				// debug
				Debug.DrawLine(GetComponent<Shooting>().cielnik.transform.position, GetComponent<Shooting>().muska.transform.position, Color.red, 10f);
				Debug.DrawLine(vecFrom, vecFrom + shotPath, Color.blue, 10f);
				//====================================
				//====================================
				anim.SetInteger ("Status", 12);
				// The weapon moves to the left hand for the throw; the check after the chain moves
				// it back once the state is aiming, crouching or lying.
				weapon.transform.parent = leftHand.transform;	
				throwGrenade ();
				
			} else 
			// fire
			if (bFire  && asf.nameHash == aiming) {					
				anim.SetInteger ("Status", 2);
				GetComponent<Shooting>().fire ();
			} else 
			// crouching
			if (bCrouch && (asf.nameHash == aiming | asf.nameHash == running | asf.nameHash == firing)) {								
				anim.SetInteger ("Status", 6);											
				isCrouching = true;
			}
			else
			// stand up					
			if ((bCrouch || bMoveForward) && (asf.nameHash == crouching | asf.nameHash == crouching_reloading | asf.nameHash == crouching_fire)) {
				anim.SetInteger ("Status", 1);				
				isCrouching = false;		
			}
			else
			// lying
			if (bLie && asf.nameHash == aiming) {								
				anim.SetInteger ("Status", 18);
				isLying = true;
			} else 
			// stand from lie
			if ((bLie || bMoveForward) && asf.nameHash == lying) {
				anim.SetInteger ("Status", 17);			
				isLying = false;
			}
			else 
			// fire lie
			if (bFire && asf.nameHash == lying) {					
				anim.SetInteger ("Status", 16);						
				GetComponent<Shooting>().fire ();
			} else 
			// reload lie
			if (bReload && asf.nameHash == lying) {
				anim.SetInteger ("Status", 15);
			} else 
			// grenade lie
			if (bGrenade && asf.nameHash == lying) {
				anim.SetInteger ("Status", 14);			
				shotPath = (GetComponent<Shooting>().muska.transform.position - GetComponent<Shooting>().cielnik.transform.position + new Vector3(0f, 0.3f, 0f))*100;
				vecFrom = GetComponent<Shooting>().muska.transform.position;
				throwGrenade();
			} else 
			// fire crounching
			if (bFire && asf.nameHash == crouching) {					
				anim.SetInteger ("Status", 8);						
				GetComponent<Shooting>().fire ();
			} else 
			// grenade crounching
			if (bGrenade && asf.nameHash == crouching) {
				anim.SetInteger ("Status", 10);				
				shotPath = (GetComponent<Shooting>().muska.transform.position - GetComponent<Shooting>().cielnik.transform.position + new Vector3(0f, 0.3f, 0f))*100;
				vecFrom = GetComponent<Shooting>().muska.transform.position;
				throwGrenade();
				}  else 
			// reload crouching
				if (bReload && asf.nameHash == crouching) {				
				anim.SetInteger ("Status", 7);
			} else 
			// 
			if (asf.nameHash == aiming | asf.nameHash == running | asf.nameHash == firing | asf.nameHash == grenade | asf.nameHash == reloading) {				
				anim.SetInteger ("Status", 1);
			} else 
			//
			if (asf.nameHash == crouching | asf.nameHash == crouching_reloading | asf.nameHash == crouching_fire | asf.nameHash == crouching_grenade) {			
				anim.SetInteger ("Status", 6);
			} else 
			// 
			if (asf.nameHash == lying | asf.nameHash == lying_reloading | asf.nameHash == lying_fire | asf.nameHash == lying_grenade) {			
				anim.SetInteger ("Status", 13);
			} 
		
		if (asf.nameHash == aiming | asf.nameHash == crouching | asf.nameHash == lying) {
			if (weapon.transform.parent.gameObject != rightHand.gameObject) {
				weapon.transform.parent = rightHand.transform;
			}
		}
		//
		if (isRunnig) {
			rigidbody.constraints = RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
		} else {
			rigidbody.constraints = RigidbodyConstraints.FreezeAll;
		}	
	}

	// ====================
	public GUIStyle labelBlackClip() {
		GUIStyle myStyle = new GUIStyle();
		myStyle.normal.textColor = Color.black;
		myStyle.alignment = TextAnchor.MiddleRight;		
		myStyle.fontSize = tx (24);
		return myStyle;
	}
	

	public GUIStyle labelWhite(){
		GUIStyle myStyle = new GUIStyle();
		myStyle.normal.textColor = Color.gray;
		myStyle.alignment = TextAnchor.MiddleLeft;
		myStyle.fontSize = tx (30);
		return myStyle;
	}

	public GUIStyle labelWhiteClear(){
		GUIStyle myStyle = new GUIStyle();
		myStyle.normal.textColor = Color.white;
		myStyle.alignment = TextAnchor.MiddleLeft;
		myStyle.fontSize = tx (18);
		return myStyle;
	}

	public GUIStyle labelGreenClear(){
		GUIStyle myStyle = new GUIStyle();
		myStyle.normal.textColor = Color.green;
		myStyle.alignment = TextAnchor.MiddleLeft;
		myStyle.fontSize = tx (18);
		return myStyle;
	}
	public GUIStyle labelRedClear(){
		GUIStyle myStyle = new GUIStyle();
		myStyle.normal.textColor = Color.red;
		myStyle.alignment = TextAnchor.MiddleLeft;
		myStyle.fontSize = tx (18);
		return myStyle;
	}

	public GUIStyle labelGreenRight(){
		GUIStyle myStyle = new GUIStyle();
		myStyle.normal.textColor = Color.green;
		myStyle.alignment = TextAnchor.MiddleRight;
		myStyle.fontSize = tx (18);
		return myStyle;
	}

	public GUIStyle labelRedRight(){
		GUIStyle myStyle = new GUIStyle();
		myStyle.normal.textColor = Color.red;
		myStyle.alignment = TextAnchor.MiddleRight;
		myStyle.fontSize = tx (18);
		return myStyle;
	}


	/// <summary>
	/// Cached scoreboard: rows are points, name, tag, kills and deaths, and columns are ranks, so
	/// it holds at most 11 players.
	/// </summary>
	private string[,] namesCach = new string[5,11];

	/// <summary>
	/// Collects points, name, tag, kills and deaths for every Swat and Terrorist object, then sorts
	/// the points ascending. Every 2 seconds each sorted score is matched to the first player row
	/// with that score, drawn and cached; a used row is marked "-100" so two players with equal
	/// points each get their own line. Between rebuilds the cache is redrawn.
	/// </summary>
	private void gameStatus(){
		Vector3 corrections = new Vector2 (0, 0);
					
		int[] a;
		// One slot per tagged object is written, so the number of tagged objects must not exceed
		// swatCount plus terroristCount.
		int[] data = new int[MC.GetComponent<MatchStart>().swatCount + MC.GetComponent<MatchStart>().terroristCount];		
		string[,]sortedDataText = new string[5,MC.GetComponent<MatchStart>().swatCount + MC.GetComponent<MatchStart>().terroristCount];
		int index = 0;
		//
		GameObject[] sw  = GameObject.FindGameObjectsWithTag ("Swat");
		GameObject[] te = GameObject.FindGameObjectsWithTag ("Terrorist");
		GameObject[] getResult = sw.Concat (te).ToArray ();
		//
		foreach (GameObject go in getResult) {
			data [index] = (int)go.GetComponent<Info> ().points;
			sortedDataText [0, index] = ((int)go.GetComponent<Info> ().points).ToString ();
			sortedDataText [1, index] = go.GetComponent<Info> ().name;
			sortedDataText [2, index] = go.tag;
			sortedDataText [3, index] = go.GetComponent<Info> ().kills.ToString ();
			sortedDataText [4, index] = go.GetComponent<Info> ().deaths.ToString ();
			index++;
		}
		// sorting and displaying

		System.Array.Sort (data);
		int k = 0;
		// The header sits one row above the highest ranked line, 10 - count rows down the 36
		// design-pixel grid.
		GUI.DrawTexture (new Rect (Screen.width - tx (350) + tx ((int)corrections.x) + tx (50), Screen.height / 3 + ty (36) * (10 - MC.GetComponent<MatchStart>().swatCount - MC.GetComponent<MatchStart>().terroristCount) + ty ((int)corrections.y), tx (300), ty (40)), bg_small);
		GUI.Label (new Rect (Screen.width - tx (320) + tx ((int)corrections.x) + tx (50), Screen.height / 3 + ty (36) * (10 - MC.GetComponent<MatchStart>().swatCount - MC.GetComponent<MatchStart>().terroristCount) + ty ((int)corrections.y), tx (300), ty (40)), "Points", labelWhiteClear ());
		GUI.Label (new Rect (Screen.width - tx (260) + tx ((int)corrections.x) + tx (50), Screen.height / 3 + ty (36) * (10 - MC.GetComponent<MatchStart>().swatCount - MC.GetComponent<MatchStart>().terroristCount + ty ((int)corrections.y)), tx (300), ty (40)), "Name", labelWhiteClear ());
		GUI.Label (new Rect (Screen.width - tx (160) + tx ((int)corrections.x) + tx (50), Screen.height / 3 + ty (36) * (10 - MC.GetComponent<MatchStart>().swatCount - MC.GetComponent<MatchStart>().terroristCount) + ty ((int)corrections.y), tx (300), ty (40)), "Kills", labelWhiteClear ());
		GUI.Label (new Rect (Screen.width - tx (115) + tx ((int)corrections.x) + tx (50), Screen.height / 3 + ty (36) * (10 - MC.GetComponent<MatchStart>().swatCount - MC.GetComponent<MatchStart>().terroristCount) + ty ((int)corrections.y), tx (300), ty (40)), "Deaths", labelWhiteClear ());		
		//
		timeToClearCach = timeToClearCach - Time.deltaTime;
		if (timeToClearCach < 0) {
			for (int i=0; i<MC.GetComponent<MatchStart>().swatCount + MC.GetComponent<MatchStart>().terroristCount; i++) {
				for (int j=0; j<MC.GetComponent<MatchStart>().swatCount + MC.GetComponent<MatchStart>().terroristCount; j++) {
					// With points 5, 12, 12 and 30, k = 0 draws the 5 at the bottom as rank "4.",
					// and the two 12s land on different players because the first match is marked
					// "-100".
					if (data [i].ToString () == sortedDataText [0, j] && sortedDataText [0, j] != "-100") {
						GUIStyle thisColor;
						GUIStyle thisColorRight;
						if (sortedDataText [2, j] == "Swat") {
							thisColor = labelGreenClear ();	
							thisColorRight = labelGreenRight ();
						} else {
							thisColor = labelRedClear ();
							thisColorRight = labelRedRight ();
						}
						//draw
						GUI.DrawTexture (new Rect (Screen.width - tx (350) + tx ((int)corrections.x) + tx (50), Screen.height / 3 + ty (36) * (10 - k) + ty ((int)corrections.y), tx (300), ty (38)), bg_small);
						// Rank is player count minus k, so the lowest score, drawn first at the
						// bottom, gets the highest rank number.
						GUI.Label (new Rect (Screen.width - tx (345) + tx ((int)corrections.x) + tx (50), Screen.height / 3 + ty (36) * (10 - k) + ty ((int)corrections.y), tx (300), ty (40)), (MC.GetComponent<MatchStart>().swatCount + MC.GetComponent<MatchStart>().terroristCount - k).ToString()+".", thisColor);
						GUI.Label (new Rect (Screen.width - tx (320) + tx ((int)corrections.x) + tx (50), Screen.height / 3 + ty (36) * (10 - k) + ty ((int)corrections.y), tx (300), ty (40)), sortedDataText [0, j].ToString(), thisColor);
						GUI.Label (new Rect (Screen.width - tx (270) + tx ((int)corrections.x) + tx (50), Screen.height / 3 + ty (36) * (10 - k) + ty ((int)corrections.y), tx (300), ty (40)), "  " + sortedDataText [1, j].ToString(), thisColor);
						GUI.Label (new Rect (Screen.width - tx (160) + tx ((int)corrections.x) + tx (50), Screen.height / 3 + ty (36) * (10 - k) + ty ((int)corrections.y), tx (40), ty (40)), sortedDataText [3, j], thisColorRight);
						GUI.Label (new Rect (Screen.width - tx (115) + tx ((int)corrections.x) + tx (50), Screen.height / 3 + ty (36) * (10 - k) + ty ((int)corrections.y), tx (55), ty (40)), sortedDataText [4, j], thisColorRight);						

						// cache save
						namesCach [0, k] = sortedDataText [0, j];
						namesCach [1, k] = sortedDataText [1, j];
						namesCach [2, k] = sortedDataText [2, j];
						namesCach [3, k] = sortedDataText [3, j];
						namesCach [4, k] = sortedDataText [4, j];
						// cache erase
						sortedDataText [0, j] = "-100";
						k++;
						break;
					}
				}
			}
			for (int i=0; i<MC.GetComponent<MatchStart>().swatCount + MC.GetComponent<MatchStart>().terroristCount; i++) {
				if (sortedDataText [0, i] == "-100") {
					sortedDataText [0, i] = "0";
				}
			}
			// The ranking is rebuilt at most every 2 seconds.
			timeToClearCach = 2;
		} else {
			// Redraws the cached rows in the same positions and ranks as the last rebuild.
			for (int i=0; i<MC.GetComponent<MatchStart>().swatCount + MC.GetComponent<MatchStart>().terroristCount; i++) {
				GUIStyle thisColor;
				GUIStyle thisColorRight;
				if (namesCach [2, i] == "Swat") {
					thisColor = labelGreenClear ();		
					thisColorRight = labelGreenRight ();
				} else {
					thisColor = labelRedClear ();
					thisColorRight = labelRedRight ();
				}

				GUI.DrawTexture (new Rect (Screen.width - tx (350) + tx ((int)corrections.x) + tx (50), Screen.height / 3 + ty (36) * (10 - i) + ty ((int)corrections.y), tx (300), ty (38)), bg_small);
				GUI.Label (new Rect (Screen.width - tx (345) + tx ((int)corrections.x) + tx (50), Screen.height / 3 + ty (36) * (10 - i) + ty ((int)corrections.y), tx (300), ty (40)), (MC.GetComponent<MatchStart>().swatCount + MC.GetComponent<MatchStart>().terroristCount - i).ToString()+".", thisColor);
				GUI.Label (new Rect (Screen.width - tx (320) + tx ((int)corrections.x) + tx (50), Screen.height / 3 + ty (36) * (10 - i) + ty ((int)corrections.y), tx (300), ty (40)), namesCach [0, i], thisColor);
				GUI.Label (new Rect (Screen.width - tx (270) + tx ((int)corrections.x) + tx (50), Screen.height / 3 + ty (36) * (10 - i) + ty ((int)corrections.y), tx (300), ty (40)), "  " + namesCach [1, i], thisColor);
				GUI.Label (new Rect (Screen.width - tx (160) + tx ((int)corrections.x) + tx (50), Screen.height / 3 + ty (36) * (10 - i) + ty ((int)corrections.y), tx (40), ty (40)), namesCach [3, i], thisColorRight);
				GUI.Label (new Rect (Screen.width - tx (115) + tx ((int)corrections.x) + tx (50), Screen.height / 3 + ty (36) * (10 - i) + ty ((int)corrections.y), tx (55), ty (40)), namesCach [4, i], thisColorRight);

			}
		}
	}

	//



	private void callToBombPoint(Vector2 point){
		for (int i=0; i<3; i++) {
			GameObject go = ((GameObject)Instantiate (gr));
			go.transform.position = new Vector3 (point.x, 0, point.y) + new Vector3 (Random.Range (-5f, 5f), 70, Random.Range (-5f, 5f));
			go.GetComponent<Grenade> ().bCanExplode = true;
			go.GetComponent<Grenade> ().owner = this.tag;
			go.GetComponent<Grenade> ().timeToExplode = 2 + i * 0.5f;
		}
	}

	public GUIStyle labelWhiteCenter(){
		GUIStyle myStyle = new GUIStyle();
		myStyle.normal.textColor = Color.gray;
		myStyle.alignment = TextAnchor.MiddleCenter;
		myStyle.fontSize =  tx (30);
		return myStyle;
	}

	public GUIStyle labelBlackCenter(){
		GUIStyle myStyle = new GUIStyle();
		myStyle.normal.textColor = Color.black;
		myStyle.alignment = TextAnchor.MiddleCenter;
		myStyle.fontSize =  tx (30);
		return myStyle;
	}

	public GUIStyle labelBlack(){
		GUIStyle myStyle = new GUIStyle();
		myStyle.normal.textColor = Color.black;
		myStyle.alignment = TextAnchor.MiddleLeft;
		myStyle.fontSize =  tx (30);
		return myStyle;
	}

	//

	private int tx (int cx){
		return txx (cx);
	}
	//
	private int ty (int cy){
		return tyy (cy);
	}	
	//
	public int txx (int cx){
		// The cast truncates toward zero, so small design values can lose a pixel.
		return (int)(cx * xi); 			
	}
	//
	public int tyy (int cy){
		return (int)(cy * yi); 	
	}	

	/// <summary>
	/// Point at the given distance in the XZ plane along a yaw angle, where 0 degrees is +z and 90
	/// is +x, matching Unity's Y rotation; distance 1 at 90 degrees adds 1 to x.
	/// </summary>
	public Vector3 detour(Vector3 origin, float distance, float angle){
		float z = origin.z + distance * Mathf.Cos (Mathf.Deg2Rad * angle);
		float x = origin.x + distance * Mathf.Sin (Mathf.Deg2Rad * angle);
		return new Vector3 (x, origin.y, z);
	}

	// ========================================
	// ========================================
	// ========================================
	// ========================================
	// ============= file functions
	private int readValueInt (string param){
		// A missing key returns 0 and any exception is swallowed, so callers treat 0 as "off".
		int answer = 0;
		try {
			answer = PlayerPrefs.GetInt (param);
		} catch { }
		return answer;
	}
		
	private void saveValueInt (string param, int val){	
		PlayerPrefs.SetInt (param, val);
	}

	// ========================================
	// ========================================
	// ========================================
	// ========================================
	// ========================================
	// ========================================
}
