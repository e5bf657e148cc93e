/*
 * Builds a match from saved settings: Start reads from PlayerPrefs which side the player is on and
 * how many opponents to field, then fills both teams by cloning the scene object "MySoldier". Each
 * team's loop makes AI-driven clones spaced 1.5 units apart along x from the team's start point
 * (from NavigationPoints). On the player's team, slots from index 3 on move "MySoldier" itself
 * into the line and remove its computerController and NavMeshAgent. The opposing team is built
 * first, so its clones copy "MySoldier" before it is changed.
 */
using UnityEngine;

public class MatchStart : MonoBehaviour {
	
	private Texture2D 	swatTex;
	private Texture2D 	soldierTex;
	public bool 		bPlayAsSwat = true;
	/// <summary>
	/// On the player's side this inspector value stays as the team size, player included; on the
	/// other side Start overwrites it with "opponents".
	/// </summary>
	public int swatCount = 4;
	public int terroristCount = 4;	
	
		
	void Start () {
	
		// PlayerPrefs.GetInt returns 0 for a missing key, so with no saved choice the player is a
		// terrorist. With no saved "opponents", the enemy team has zero members.
		if(readValueInt("bPlayAsSwat")== 1){
			bPlayAsSwat = true;
			terroristCount = readValueInt("opponents");
			print("terroristCount" + terroristCount);
		}
		else{
			bPlayAsSwat= false;
			swatCount = readValueInt("opponents");
			print("swatCount" + swatCount);
				
		}
	if(bPlayAsSwat){
			createTerrorist();  
			createSwat();
	}
	else{
			// Swat clones never set a texture, so they must be copied before createTerrorist gives
			// "MySoldier" the soldier texture and the "Terrorist" tag.
			createSwat();
			createTerrorist();
	}
	}
	private void createTerrorist(){
		string[]							Names  = {"Ramon","Carlos","Muhdi","Mio","Vigo","Bogdan"};
		string[]							Lastnames = {"Dingo","Strawinsky","Lopez","Polowitz","Smooth","Hard"};
		

		GameObject g;
		swatTex 		= (Texture2D) Resources.Load("Swat_Male_D_1024");
		soldierTex 		= (Texture2D) Resources.Load("Soldier_D_1024_alt");
		
		for(int i=0; i < terroristCount; i++){
			
		
			Vector3 	startingPoint = new Vector3(0,0,0);
			// This uses the non-short-circuit `|`, which gives the same result here. When playing
			// as swat, every terrorist is a clone. Otherwise only indices 0 to 2 are clones.
			if((i<3 && (bPlayAsSwat == false)) | (bPlayAsSwat == true))
			{
				GameObject	myIndependentSoldier = GameObject.Find("MySoldier");
				g = 	(GameObject) Instantiate(myIndependentSoldier);
				g.GetComponent<controller>().bComputer = true;
				g.tag = "Terrorist";
				g.name = "TERRORIST "+ i;
				startingPoint = GetComponent<NavigationPoints>().getStartPoint(g.tag);
				print("startingPoint "+ startingPoint);
				g.transform.position = startingPoint + new Vector3(i*1.5f,0,0);
				g.transform.rotation = Quaternion.Euler(new Vector3(0,180,0));
				
				g.GetComponent<computerController>().startingPoint = g.transform.position;
				g.GetComponent<computerController>().startingRotation = new Vector3(0,180,0);
				
				// Index i selects the name, so i must stay below the six entries.
				g.GetComponent<Info>().name = Names[i];
				g.transform.FindChild("swat_Military_Male_Lod_1").renderer.material.mainTexture = soldierTex;
					
				print(g.transform.name + "  " + g.transform.position);
			}
			else if(bPlayAsSwat == false){
					
				GameObject.Find("MySoldier").tag = "Terrorist";
				startingPoint = GetComponent<NavigationPoints>().getStartPoint(GameObject.Find("MySoldier").transform.tag); 
				 GameObject.Find("MySoldier").transform.position = GameObject.Find("MySoldier").GetComponent<NavigationPoints>().getStartPoint(GameObject.Find("MySoldier").transform.tag)+ new Vector3(4.5f,0,0);
				// This sets the player's slot in the line. For i = 3 it sits at start point +
				// (4.5, 0, 0), just after clones at 0, 1.5 and 3.
				GameObject.Find("MySoldier").transform.position = startingPoint + new Vector3(i*1.5f,0,0);
				GameObject.Find("MySoldier").transform.rotation = Quaternion.Euler(new Vector3(0,180,0));
				GameObject.Find("MySoldier").transform.FindChild("swat_Military_Male_Lod_1").renderer.material.mainTexture = soldierTex;
				// Removing these leaves the player's object without AI navigation.
				Destroy(GameObject.Find("MySoldier").transform.GetComponent<computerController>());
				Destroy(GameObject.Find("MySoldier").transform.GetComponent<UnityEngine.NavMeshAgent>());
			}
				
		}
	
	}
	private void createSwat(){
		Vector3 	startingPoint = new Vector3(0,0,0);
		string[]							Names  = {"Ramon","Carlos","Muhdi","Mio","Vigo","Bogdan"};
		string[]							Lastnames = {"Dingo","Strawinsky","Lopez","Polowitz","Smooth","Hard"};
		
		GameObject g;
		swatTex 		= (Texture2D) Resources.Load("Swat_Male_D_1024");
		soldierTex 		= (Texture2D) Resources.Load("Soldier_D_1024_alt");

		for(int i=0; i < swatCount; i++){
			// This mirrors the terrorist rule. When playing as terrorist, every swat is a clone.
			// Otherwise only indices 0 to 2 are clones.
			if((i<3 && (bPlayAsSwat == true)) | (bPlayAsSwat == false))
			{
				GameObject	myIndependentSoldier = GameObject.Find("MySoldier");
				g = 	(GameObject) Instantiate(myIndependentSoldier);
				g.GetComponent<controller>().bComputer = true;
				g.tag = "Swat";
				g.name = "SWAT "+ i;
				g.transform.position = GetComponent<NavigationPoints>().getStartPoint(g.transform.tag) + new Vector3(i*1.5f,0,0);
				g.transform.rotation = Quaternion.Euler(new Vector3(0,0,0));
				
				g.GetComponent<computerController>().startingPoint = g.transform.position;
				g.GetComponent<computerController>().startingRotation = new Vector3(0,0,0);
				
				g.GetComponent<Info>().name = Lastnames[i];
				
			}
			else if(bPlayAsSwat == true){
				startingPoint = GetComponent<NavigationPoints>().getStartPoint(GameObject.Find("MySoldier").transform.tag); 
				 GameObject.Find("MySoldier").transform.position = GameObject.Find("MySoldier").GetComponent<NavigationPoints>().getStartPoint(GameObject.Find("MySoldier").transform.tag)+ new Vector3(4.5f,0,0);
				GameObject.Find("MySoldier").transform.position = startingPoint + new Vector3(i*1.5f,0,0);
				GameObject.Find("MySoldier").transform.rotation = Quaternion.Euler(new Vector3(0,0,0));
				Destroy(GameObject.Find("MySoldier").transform.GetComponent<computerController>());
				Destroy(GameObject.Find("MySoldier").transform.GetComponent<UnityEngine.NavMeshAgent>());
									
			}
				
				
		}
	
	
	
	}
	private int readValueInt(string param){
		int temp = PlayerPrefs.GetInt(param);
		return temp;
	}
	/// <summary>
	/// Writes through PlayerPrefs under the same keys readValueInt reads.
	/// </summary>
	private void saveValueInt(string param, int val){
		PlayerPrefs.SetInt(param, val);
		
	}
}
