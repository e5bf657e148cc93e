/*
 * Runs a menu scene whose layout is designed for 1200 by 800 and scaled to the actual screen.
 * Clicks on tiles cycle through match, weapon, level, helicopter and dog options, and each choice
 * is stored in PlayerPrefs. Start seeds defaults on first launch, loads the menu textures and
 * reads the saved choices. It then clones the scene's MySoldier 5 units to the right as
 * MySoldierBase, a template that setGun copies each time the weapon changes. Each OnGUI pass draws
 * the tiles and handles at most one click. It then asks locked whether the saved score covers
 * every selected option, and Play either plays the camera's audio or loads the chosen level's
 * scene.
 */
using UnityEngine;
public class level0 : MonoBehaviour {
	Texture2D header,play, swatTex,soldierTex, loading;
	Texture2D[] dogs = new Texture2D[2];
	Texture2D[] copter = new Texture2D[2];
	Texture2D[] match = new Texture2D[6];
	Texture2D[] weapon = new Texture2D[8];
	Texture2D[] level = new Texture2D[4];
	/// <summary>
	/// Selected option indices. Each is a position in its texture array and wraps to 0 after the
	/// last entry; matchIndex 0–2 versus 3–5 also chooses the side.
	/// </summary>
	int copterIndex, dogIndex, matchIndex, weaponIndex, levelIndex;
	/// <summary>
	/// xi and yi are the screen-to-layout ratios and must be set in Start before any tx or ty call.
	/// lastTouch holds the Time.fixedTime of the last accepted click.
	/// </summary>
	float xi,yi, lastTouch;
	/// <summary>
	/// Read from the integer score pref and compared against the unlock thresholds in locked.
	/// </summary>
	float score;
	/// <summary>
	/// The MySoldierBase template, left untouched so setGun can always copy a soldier that still
	/// has every weapon mesh.
	/// </summary>
	GameObject GO;
	/// <summary>
	/// Set once Play is accepted, so the full-screen loading texture covers the menu until the new
	/// scene replaces it.
	/// </summary>
	bool bLoading;
	/// <summary>
	/// Scene names indexed by levelIndex, so their order must match the level tile textures loaded
	/// in Start.
	/// </summary>
	string[] levelName = new string[]{"nuke","station","desert","beach"};
	int bPlayAsSwat;
	/// <summary>
	/// Each style is built fresh on every call, with a font size scaled by screen width; for
	/// example, tx(12) is 19 on a 1920-wide screen.
	/// </summary>
	public GUIStyle labelWhiteCopyright(){
		return new GUIStyle(){normal = { textColor = Color.white }, alignment = TextAnchor.LowerCenter, fontSize = tx(12) };
	}
	public GUIStyle labelWhite(){
		return new GUIStyle(){normal = { textColor = Color.white }, alignment = TextAnchor.MiddleCenter, fontSize = tx(30) };
	}
	public GUIStyle labelWhiteSmall(){
		return new GUIStyle(){normal = { textColor = Color.gray }, alignment = TextAnchor.MiddleCenter, fontSize = tx(30) };
	}
	public GUIStyle labelWhiteSmallDown(){
		return new GUIStyle(){normal = { textColor = Color.gray }, alignment = TextAnchor.LowerCenter, fontSize = tx(24) };
	}
	Texture2D bg_points;
	/// <summary>
	/// Draws the score panel, plus a threshold label over each selected option that needs more
	/// points than the score. Returns true if any option falls short, and index 0 of every option
	/// is never checked. For example, with a score of 6000, weaponIndex 2 (needs 5000) passes but
	/// levelIndex 2 (needs 7000) fails, so the result is true.
	/// </summary>
	bool locked(){
		bool bLock=false;
		// The score panel sits just above the helicopter tile in the bottom-right corner.
		GUI.DrawTexture(new Rect(Screen.width - tx(300),Screen.height - ty(214),tx(300),ty(100)),bg_points);
		GUI.Label(new Rect(Screen.width - tx(300),Screen.height - ty(214),tx(305),ty(100)),score+" points",labelWhite());
		GUI.Label(new Rect(Screen.width - tx(300),Screen.height - ty(214),tx(295),ty(100)),"Copyright Development studio s.r.o.2014  ",labelWhiteCopyright());

		// Weapon thresholds rise with the index, from 2000 at index 1 to 25000 at index 7, and
		// their labels sit over the weapon tile.
		if (weaponIndex==1 && score<2000) {//mg
			GUI.DrawTexture(new Rect(tx(70),ty(380),tx(265),ty(148)),bg_points);
			GUI.Label(new Rect(tx(70),ty(380),tx(265),ty(148)),"2000 points",labelWhiteSmall());
			bLock=true;
		}
		if (weaponIndex==2 && score<5000) {
			GUI.DrawTexture(new Rect(tx(70),ty(380),tx(265),ty(148)),bg_points);
			GUI.Label(new Rect(tx(70),ty(380),tx(265),ty(148)),"5000 points",labelWhiteSmall());
			bLock=true;
		}
		if (weaponIndex==3 && score<10000) {
			GUI.DrawTexture(new Rect(tx(70),ty(380),tx(265),ty(148)),bg_points);
			GUI.Label(new Rect(tx(70),ty(380),tx(265),ty(148)),"10000 points",labelWhiteSmall());
			bLock=true;
		}
		if (weaponIndex==4 && score<15000) {//mg
			GUI.DrawTexture(new Rect(tx(70),ty(380),tx(265),ty(148)),bg_points);
			GUI.Label(new Rect(tx(70),ty(380),tx(265),ty(148)),"15000 points",labelWhiteSmall());
			bLock=true;
		}
		if (weaponIndex==5 && score<17000) {
			GUI.DrawTexture(new Rect(tx(70),ty(380),tx(265),ty(148)),bg_points);
			GUI.Label(new Rect(tx(70),ty(380),tx(265),ty(148)),"17000 points",labelWhiteSmall());
			bLock=true;
		}
		if (weaponIndex==6 && score<20000) {
			GUI.DrawTexture(new Rect(tx(70),ty(380),tx(265),ty(148)),bg_points);
			GUI.Label(new Rect(tx(70),ty(380),tx(265),ty(148)),"20000 points",labelWhiteSmall());
			bLock=true;
		}
		if (weaponIndex==7 && score<25000) {
			GUI.DrawTexture(new Rect(tx(70),ty(380),tx(265),ty(148)),bg_points);
			GUI.Label(new Rect(tx(70),ty(380),tx(265),ty(148)),"25000 points",labelWhiteSmall());
			bLock=true;
		}
		// Level labels sit over the level tile, and only level indices 2 and 3 require points.
		if (levelIndex==2 && score<7000) {//desert
			GUI.Label(new Rect(tx(70),ty(620),tx(265),ty(148)),"7000 points",labelWhiteSmall());
			bLock=true;
		}
		if (levelIndex==3 && score<12500) {//beach
			GUI.DrawTexture(new Rect(tx(70),ty(620),tx(265),ty(148)),bg_points);
			GUI.DrawTexture(new Rect(tx(70),ty(620),tx(265),ty(148)),bg_points);
			GUI.Label(new Rect(tx(70),ty(620),tx(265),ty(148)),"12500 points",labelWhiteSmall());
			bLock=true;
		}

		// Index 1 is the "on" state of the helicopter and dog toggles, and their labels sit inside
		// their bottom-row tiles.
		if (copterIndex==1 && score<5000) {//copter
			GUI.Label(new Rect(Screen.width - tx(300),Screen.height - ty(105),tx(200),ty(100)),"5000 points",labelWhiteSmallDown());
			bLock=true;
		}
		if (dogIndex==1 && score<20000) {
			GUI.Label(new Rect(Screen.width - tx(600),Screen.height - ty(105),tx(180),ty(100)),"20000 points",labelWhiteSmallDown());
			bLock=true;
		}
		return bLock;
	}
	/// <summary>
	/// Rebuilds MySoldier from the MySoldierBase template so that only the selected weapon is
	/// visible. It maps weaponIndex to a child name under the hand's weapon node, switches off the
	/// Flash and FlashBack renderers of every gun, and destroys the mesh renderers of all the other
	/// guns. A fresh copy is needed each time because destroyed MeshRenderers cannot be switched
	/// back on when the selection changes.
	/// </summary>
	void setGun(){
		string gunName=string.Empty;
		if (weaponIndex==0){
			gunName="M16";
		}
		else if (weaponIndex==1){
			gunName="MG4";
		}
		else if (weaponIndex==2){
			gunName="M14";
		}
		else if (weaponIndex==3){
			gunName="Uzi";
		}
		else if (weaponIndex==4){
			gunName="M249";
		}
		else if (weaponIndex==5){
			gunName="DBS";
		}
		else if (weaponIndex==6){
			gunName="AK47";
		}
		else if (weaponIndex==7){
			gunName="Dragunov";
		}

		// The old soldier is replaced rather than edited, since earlier calls stripped its other
		// guns. The copy is placed 5 units left of the template, which is where Start found the
		// original MySoldier.
		Destroy(GameObject.Find("MySoldier"));
		GameObject go=(GameObject)Instantiate(GameObject.Find("MySoldierBase"));
		go.GetComponent<CompomentCleaner>().bFirstLevel=true;
		go.transform.position = GameObject.Find("MySoldierBase").transform.position-new Vector3(5,0,0);
		go.name = "MySoldier";
		((Component)(go.transform.FindChild("swat_Military_Male_Lod_1"))).renderer.material.mainTexture=(matchIndex>2)?soldierTex:swatTex;
		// Walks the skeleton from Hips down the right arm to the thumb end, where the weapon node
		// holding every gun child is attached.
		GameObject weapon = (GameObject)((Component)((Component)((Component)((Component)((Component)((Component)((Component)((Component)((Component)((Component)((Component)go.transform.FindChild("Hips")).transform.FindChild("Spine")).transform.FindChild("Spine1")).transform.FindChild("Spine2")).transform.FindChild("RightShoulder")).transform.FindChild("RightArm")).transform.FindChild("RightForeArm")).transform.FindChild("RightHand")).transform.FindChild("RightInHandThumb")).transform.FindChild("RightHandThumb1")).transform.FindChild("RightHandThumb2_End").FindChild("weapon")).gameObject;
		Renderer myRenderer;
		Renderer myRendererBack;
		// The selected gun keeps its meshes but starts with both muzzle flash renderers off.
		myRenderer = ((Component)((Component)weapon.transform.FindChild(gunName)).transform.FindChild("Flash")).GetComponent<Renderer>();
		myRenderer.enabled=false;
		myRendererBack = ((Component)((Component)weapon.transform).transform.FindChild(gunName).FindChild("FlashBack")).GetComponent<Renderer>();
		myRendererBack.enabled=false;
		// Each block below handles one unselected gun: it turns off both flashes and destroys the
		// gun's mesh renderers, whose child names differ per model.
		if (gunName!="Uzi") {
			Renderer flash = ((Component)((Component)weapon.transform.FindChild("Uzi")).transform.FindChild("Flash")).GetComponent<Renderer>();
			flash.enabled=false;
			Renderer flashBack = ((Component)((Component)weapon.transform).transform.FindChild("Uzi").FindChild("FlashBack")).GetComponent<Renderer>();
			flashBack.enabled=false;
			Destroy(((Component)weapon.transform.FindChild("Uzi").FindChild("Uzi")).GetComponent<MeshRenderer>());
		}
		if (gunName!="M249") {
			Renderer flash = ((Component)((Component)weapon.transform.FindChild("M249")).transform.FindChild("Flash")).GetComponent<Renderer>();
			flash.enabled=false;
			Renderer flashBack = ((Component)((Component)weapon.transform).transform.FindChild("M249").FindChild("FlashBack")).GetComponent<Renderer>();
			flashBack.enabled=false;
			Destroy(((Component)weapon.transform.FindChild("M249").FindChild("M249")).GetComponent<MeshRenderer>());
		}
		if (gunName!="M14") {
			Renderer flash = ((Component)((Component)weapon.transform.FindChild("M14")).transform.FindChild("Flash")).GetComponent<Renderer>();
			flash.enabled=false;
			Renderer flashBack = ((Component)((Component)weapon.transform).transform.FindChild("M14").FindChild("FlashBack")).GetComponent<Renderer>();
			flashBack.enabled=false;
			Destroy(((Component)weapon.transform.FindChild("M14").FindChild("Carbine")).GetComponent<MeshRenderer>());
		}
		if (gunName!="Dragunov") {
			Renderer flash = ((Component)((Component)weapon.transform.FindChild("Dragunov")).transform.FindChild("Flash")).GetComponent<Renderer>();
			flash.enabled=false;
			Renderer flashBack = ((Component)((Component)weapon.transform).transform.FindChild("Dragunov").FindChild("FlashBack")).GetComponent<Renderer>();
			flashBack.enabled=false;
			Destroy(((Component)weapon.transform.FindChild("Dragunov").FindChild("Sniper").FindChild("Object01")).GetComponent<MeshRenderer>());
			Destroy(((Component)weapon.transform.FindChild("Dragunov").FindChild("Sniper").FindChild("Object02")).GetComponent<MeshRenderer>());
			Destroy(((Component)weapon.transform.FindChild("Dragunov").FindChild("Sniper").FindChild("Object03")).GetComponent<MeshRenderer>());
			Destroy(((Component)weapon.transform.FindChild("Dragunov").FindChild("Sniper").FindChild("Object04")).GetComponent<MeshRenderer>());
		}
		if (gunName!="M16") {
			Renderer flash = ((Component)((Component)weapon.transform.FindChild("M16")).transform.FindChild("Flash")).GetComponent<Renderer>();
			flash.enabled=false;
			Renderer flashBack = ((Component)((Component)weapon.transform).transform.FindChild("M16").FindChild("FlashBack")).GetComponent<Renderer>();
			flashBack.enabled=false;
			Destroy(((Component)weapon.transform.FindChild("M16").FindChild("Clip")).GetComponent<MeshRenderer>());
			Destroy(((Component)weapon.transform.FindChild("M16").FindChild("Object03")).GetComponent<MeshRenderer>());
			Destroy(((Component)weapon.transform.FindChild("M16").FindChild("Object04")).GetComponent<MeshRenderer>());
			Destroy(((Component)weapon.transform.FindChild("M16").FindChild("Object08")).GetComponent<MeshRenderer>());
		}
		if (gunName!="MG4") {
			Renderer flash = ((Component)((Component)weapon.transform.FindChild("MG4")).transform.FindChild("Flash")).GetComponent<Renderer>();
			flash.enabled=false;
			Renderer flashBack = ((Component)((Component)weapon.transform).transform.FindChild("MG4").FindChild("FlashBack")).GetComponent<Renderer>();
			flashBack.enabled=false;
			Destroy(((Component)weapon.transform.FindChild("MG4").FindChild("Clip")).GetComponent<MeshRenderer>());
			Destroy(((Component)weapon.transform.FindChild("MG4").FindChild("MG4")).GetComponent<MeshRenderer>());
		}
		if (gunName!="AK47") {
			Renderer flash = ((Component)((Component)weapon.transform.FindChild("AK47")).transform.FindChild("Flash")).GetComponent<Renderer>();
			flash.enabled=false;
			Renderer flashBack = ((Component)((Component)weapon.transform).transform.FindChild("AK47").FindChild("FlashBack")).GetComponent<Renderer>();
			flashBack.enabled=false;
			Destroy(((Component)weapon.transform.FindChild("AK47").FindChild("ak47")).GetComponent<MeshRenderer>());
			Destroy(((Component)weapon.transform.FindChild("AK47").FindChild("Clip")).GetComponent<MeshRenderer>());
		}
		if (gunName!="DBS") {
			Destroy(((Component)weapon.transform.FindChild("DBS").FindChild("DBS")).GetComponent<MeshRenderer>());
			Renderer flash = ((Component)((Component)weapon.transform.FindChild("DBS")).transform.FindChild("Flash")).GetComponent<Renderer>();
			flash.enabled=false;
			Renderer flashBack = ((Component)((Component)weapon.transform).transform.FindChild("DBS").FindChild("FlashBack")).GetComponent<Renderer>();
			flashBack.enabled=false;
		}

	}
	// Use this for initialization
	void Start (){
		// PlayerPrefs.GetInt returns 0 for a missing key, so a zero againRun marks the first
		// launch. That launch seeds the defaults: swat side, four opponents and a score of 0.
		int iAgainRun = readValueInt("againRun");
		if (iAgainRun==0) {
			saveValueInt("dogIndex",0);
			saveValueInt("copterIndex",0);
			saveValueInt("matchIndex",0);
			saveValueInt("levelIndex",0);
			saveValueInt("againRun",1);
			saveValueInt("opponents",4);
			saveValueInt("bPlayAsSwat",1);
			saveValueInt("score",0);
		}

		// Scale factors from the design layout; for example, a 1920 by 1080 screen gives 1.6 and
		// 1.35.
		xi = Screen.width/1200f;
		yi = Screen.height/800f;
		header =  (Texture2D)Resources.Load("menu/headline");
		play = (Texture2D)Resources.Load("menu/play");
		loading = (Texture2D)Resources.Load("menu/loading");
		bg_points = (Texture2D)Resources.Load("menu/bg_points");

		dogs[0] =  (Texture2D)Resources.Load("menu/dogs_off");
		dogs[1] =  (Texture2D)Resources.Load("menu/dogs_on");

		copter[0] =  (Texture2D)Resources.Load("menu/copter_off");
		copter[1] =  (Texture2D)Resources.Load("menu/copter_on");

		match[0] =  (Texture2D)Resources.Load("menu/terrorist_4");
		match[1] =  (Texture2D)Resources.Load("menu/terrorist_5");
		match[2] =  (Texture2D)Resources.Load("menu/terrorist_6");
		match[3] =  (Texture2D)Resources.Load("menu/swat_4");
		match[4] =  (Texture2D)Resources.Load("menu/swat_5");
		match[5] =  (Texture2D)Resources.Load("menu/swat_6");

		weapon[0] =  (Texture2D)Resources.Load("menu/m16");
		weapon[1] =  (Texture2D)Resources.Load("menu/mg4");
		weapon[2] =  (Texture2D)Resources.Load("menu/m14");
		weapon[3] =  (Texture2D)Resources.Load("menu/uzi");
		weapon[4] =  (Texture2D)Resources.Load("menu/m249");
		weapon[5] =  (Texture2D)Resources.Load("menu/olympia");
		weapon[6] =  (Texture2D)Resources.Load("menu/ak47");
		weapon[7] =  (Texture2D)Resources.Load("menu/dragunov");

		level[0] =  (Texture2D)Resources.Load("menu/level_arena");
		level[1] =  (Texture2D)Resources.Load("menu/level_station");
		level[2] =  (Texture2D)Resources.Load("menu/level_desert");
		level[3] =  (Texture2D)Resources.Load("menu/level_beach");

		// Saved choices are read after the defaults are seeded. weaponIndex has no seeded entry,
		// so it reads 0 until a weapon is chosen.
		dogIndex = readValueInt("dogIndex");
		copterIndex = readValueInt("copterIndex");

		score = readValueInt("score");

		levelIndex = readValueInt("levelIndex");
		weaponIndex = readValueInt("weaponIndex");
		matchIndex = readValueInt("matchIndex");
		bPlayAsSwat = readValueInt("bPlayAsSwat");

		swatTex = (Texture2D)Resources.Load("Swat_Male_D_1024"); 
		soldierTex = (Texture2D)Resources.Load("Soldier_D_1024_alt"); 
		if (matchIndex>2){
			((Component)(GameObject.Find("MySoldier").transform.FindChild("swat_Military_Male_Lod_1"))).renderer.material.mainTexture=soldierTex;
		}
		else{
			((Component)(GameObject.Find("MySoldier").transform.FindChild("swat_Military_Male_Lod_1"))).renderer.material.mainTexture=swatTex;
		}
		// Clones the scene soldier 5 units to the right as the template. setGun must run after
		// this, because it looks up MySoldierBase by name.
		GO=(GameObject)Instantiate(GameObject.Find("MySoldier"));
		GO.transform.position=GameObject.Find("MySoldier").transform.position+new Vector3(5,0,0);
		GO.name = "MySoldierBase";
		setGun();
	}
	/// <summary>
	/// Draws every tile from design coordinates, then turns a left click into at most one option
	/// change or a Play press, and finally overlays the loading screen if needed.
	/// </summary>
	void OnGUI(){
		GUI.DrawTexture(new Rect(0,0,tx(1200),ty(126)),header);
		GUI.DrawTexture(new Rect(tx(16),ty(136),tx(423),ty(99)),match[matchIndex]);
		GUI.DrawTexture(new Rect(tx(16),ty(242),tx(423),ty(298)),weapon[weaponIndex]);
		GUI.DrawTexture(new Rect(tx(16),ty(545),tx(423),ty(258)),level[levelIndex]);
		GUI.DrawTexture(new Rect(tx(883),ty(15),tx(302),ty(97)),play);
		GUI.DrawTexture(new Rect(Screen.width - tx(600),Screen.height - ty(105),tx(291),ty(100)),dogs[dogIndex]);
		GUI.DrawTexture(new Rect(Screen.width - tx(300),Screen.height - ty(105),tx(300),ty(100)),copter[copterIndex]);

		// OnGUI runs once per GUI event, so a click frame can reach this code more than once.
		// Because Time.fixedTime stays the same within that frame, the 0.33 second lastTouch check
		// lets only the first pass act on the click.
		Vector2 pos = Vector2.zero;
		if (Input.GetMouseButtonDown(0)) {
			// Input.mousePosition counts y from the bottom while GUI rectangles count from the
			// top, so y is flipped. Without a click, pos stays at 0,0, which lies outside every
			// tile.
			pos=new Vector2(Input.mousePosition.x,Screen.height-Input.mousePosition.y);
		}
		// Match tile: cycles 0 to 5 and back. Indices 0–2 save bPlayAsSwat as 1 and 3–5 save it as
		// 0, and the index modulo 3 gives 4, 5 or 6 opponents; for example, index 4 means the
		// non-swat side against 5.
		if (pos.x>tx(16) && pos.x<tx(439) && pos.y>ty(136) && pos.y<ty(235) && lastTouch+0.33f<Time.fixedTime){
			print ("abc");
			if (matchIndex==match.Length-1) matchIndex=0;
			else matchIndex++;
			if (matchIndex<3){
				saveValueInt("bPlayAsSwat",1);
			} 
			else {
				saveValueInt("bPlayAsSwat",0);
			}
			if (matchIndex==0 || matchIndex==3) saveValueInt("opponents",4);
			else if (matchIndex==1 || matchIndex==4) saveValueInt("opponents",5);
			else saveValueInt("opponents",6);

			saveValueInt("matchIndex",matchIndex);
			lastTouch=Time.fixedTime;
			// Only the soldier's texture changes here; the weapon stays as it is.
			if (matchIndex>2){
				((Component)(GameObject.Find("MySoldier").transform.FindChild("swat_Military_Male_Lod_1"))).renderer.material.mainTexture=soldierTex;
			}
			else{
				((Component)(GameObject.Find("MySoldier").transform.FindChild("swat_Military_Male_Lod_1"))).renderer.material.mainTexture=swatTex;
			}
		}
		// Weapon tile: advances the index, rebuilds the soldier with the new gun, then saves the
		// choice.
		if (pos.x>tx(16) && pos.x<tx(439) && pos.y>ty(242) && pos.y<ty(540) && lastTouch+0.33f<Time.fixedTime){
			if (weaponIndex==weapon.Length-1) weaponIndex=0;
			else weaponIndex++;
			setGun();
			saveValueInt("weaponIndex",weaponIndex);
			lastTouch=Time.fixedTime;
		}
		// Level tile: cycles through the four levels, and locked rechecks the threshold on the
		// same pass.
		if (pos.x>tx(16) && pos.x<tx(439) && pos.y>ty(545) && pos.y<ty(793) && lastTouch+0.33f<Time.fixedTime){
			if (levelIndex==level.Length-1) levelIndex=0;
			else levelIndex++;
			saveValueInt("levelIndex",levelIndex);
			lastTouch=Time.fixedTime;
		}
		// Helicopter tile in the bottom-right corner. Its right and bottom bounds are written as
		// the drawn rectangle's left plus width and top plus height.
		if (pos.x>Screen.width - tx(300) && pos.x<Screen.width - tx(300)+tx(300) && pos.y>Screen.height - ty(105) && pos.y<Screen.height - ty(105)+ty(100) && lastTouch+0.33f<Time.fixedTime){
			if (copterIndex==copter.Length-1) copterIndex=0;
			else copterIndex++;
			saveValueInt("copterIndex",copterIndex);
			lastTouch=Time.fixedTime;
		}
		// Dog tile, drawn just left of the helicopter tile.
		if (pos.x>Screen.width - tx(600) && pos.x<Screen.width - tx(600)+tx(291) && pos.y>Screen.height - ty(105) && pos.y<Screen.height - ty(105)+ty(100) && lastTouch+0.33f<Time.fixedTime){
			if (dogIndex==dogs.Length-1) dogIndex=0;
			else dogIndex++;
			saveValueInt("dogIndex",dogIndex);
			lastTouch=Time.fixedTime;
		}
		// Called on every pass, not only on clicks, because it also draws the score panel and the
		// lock labels.
		bool bLock = locked();
		// Play button: if any selection is locked, the Main Camera's audio source plays instead.
		// Otherwise the level index is saved under the key level and the matching scene is loaded.
		if (pos.x>tx(883) && pos.x<tx(1185) && pos.y>ty(15) && pos.y<ty(112) && lastTouch+0.33f<Time.fixedTime){
			if (bLock) GameObject.Find("Main Camera").audio.Play();
			else{
				bLoading=true;
				saveValueInt("level",levelIndex);
				print (" levelIndex "+levelIndex);
				Application.LoadLevel (levelName[levelIndex]);
			}

		}
		// Drawn last, so it covers the whole menu.
		if (bLoading) GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),loading);



	}
	void Update(){
		// Escape quits the application from the menu.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.Quit();
		}
	}
	/// <summary>
	/// tx and ty convert design-layout pixels to screen pixels by truncating the product; for
	/// example, tx(439) on a 1920-wide screen is 702.
	/// </summary>
	int tx(int cx){
		return txx (cx);
	}
	int ty(int cy){
		return tyy (cy);
	}
	public int txx(int cx){
		return (int)(cx*xi);
	}
	public int tyy(int cy){
		return (int)(cy*yi);
	}	private int readValueInt(string param){
		int i = PlayerPrefs.GetInt (param);
		return i;
	}
	private string readValueString(string param){
		string s = PlayerPrefs.GetString (param);
		return s;
	}
	private void saveValueString(string param,string val){
		PlayerPrefs.SetString (param, val);
	}
	private void saveValueInt(string param,int val){
		PlayerPrefs.SetInt (param, val);
	}
}
