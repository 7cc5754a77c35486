/*
 * Sets up an animal-hunting level and runs its pause and exit screens. Start reads the MusicOn and
 * Enemy preferences, finds nine spawn points named spawnpoint_1 to spawnpoint_9 and loads bear,
 * boar and wolf prefabs from Resources. It then spawns one species, one animal per spawn point,
 * with a count set by the build index; Boar_Ai reads that count back as totalanimals. Update
 * reapplies the music preference and the pause time scale every frame. OnGUI draws the exit
 * dialog, the pause button or the pause panel in screen-fraction coordinates.
 */
using UnityEngine;

public class GameMaster : MonoBehaviour {
	public GameObject[] SpawnPoints;
	public GameObject Boar;
	public GameObject Bear;
	public GameObject wolf;
	/// <summary>
	/// Number of animals of the chosen species in the level; Boar_Ai compares the live boar count
	/// against it.
	/// </summary>
	public int totalanimals;
	public int LevelTotalTime;
	public Texture pause;
	public Texture pause1;
	Texture zallanor;
	Texture resume;
	Texture restart;
	Texture close;
	public GUISkin LevlSkin;
	public bool isPauseClicked;
	public Texture PauseBackgroung;
	
	public Texture Escape_BG;
	Texture yes;
	Texture no;
	public bool isEscapeClickd;
	
	public AudioClip music;
	
	public Vector3 temppVec;

	// Use this for initialization
	void Start () {
		
		if(PlayerPrefs.GetString("MusicOn")=="True")
		{
			audio.enabled = true;
		}
		if(PlayerPrefs.GetString("MusicOn")=="False")
		{
			audio.enabled = false;
		}
		temppVec = Vector3.zero;
		isEscapeClickd = false;
		isPauseClicked = false;
		SpawnPoints =new GameObject[9];
		for(int i =0; i<SpawnPoints.Length; i++)
		{
			SpawnPoints[i]=GameObject.Find("spawnpoint_"+(i+1));
		}

		
		Boar =(GameObject) Resources.Load("BOAR", typeof(GameObject));
		Bear =(GameObject) Resources.Load("BEAR", typeof(GameObject));
		wolf =(GameObject) Resources.Load("B_Wolf", typeof(GameObject));
		// Build indices 2 to 7 give 2, 3, 4, 5, 6 and 8 animals. Other indices keep the inspector
		// values, and totalanimals must stay within the nine spawn points.
		if(Application.loadedLevel==2)
		{
			totalanimals = 2;
			LevelTotalTime = 50;
			}
			
			else if(Application.loadedLevel==3)
			{
			totalanimals = 3;
			LevelTotalTime = 70;
			}
			else if(Application.loadedLevel==4)
			{
			totalanimals = 4;
			LevelTotalTime = 90;
			}
			else if(Application.loadedLevel==5)
			{
			totalanimals = 5;
			LevelTotalTime = 110;
			}
		
			else if(Application.loadedLevel==6)
			{
			totalanimals = 6;
			LevelTotalTime = 130;
			}
		
			else if(Application.loadedLevel==7)
			{
			totalanimals = 8;
			LevelTotalTime = 150;
			}
		
		// Enemy 1 spawns bears, 2 spawns boars and 3 spawns wolves; any other value spawns
		// nothing.
		if(PlayerPrefs.GetInt("Enemy")==1)
		{
			 for(int i=0; i<totalanimals; i++ )
	        {
				// Bears are shifted 10 to 19 units along x from their spawn point, since integer
				// Random.Range excludes 20.
				temppVec = new Vector3(SpawnPoints[i].transform.position.x + Random.Range(10, 20), SpawnPoints[i].transform.position.y, SpawnPoints[i].transform.position.z);
				Instantiate(Bear,temppVec, SpawnPoints[i].transform.rotation);
	        }
		}
		else if(PlayerPrefs.GetInt("Enemy")==2)
		{
			 for(int i=0; i<totalanimals; i++ )
	        {
				Instantiate(Boar,SpawnPoints[i].transform.position, SpawnPoints[i].transform.rotation);
	        }
		}
		else if(PlayerPrefs.GetInt("Enemy")==3)
		{
			 for(int i=0; i<totalanimals; i++ )
	        {
				Instantiate(wolf,SpawnPoints[i].transform.position, SpawnPoints[i].transform.rotation);
	        }
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		// Reapplied every frame, so a changed MusicOn preference takes effect during play.
		if(PlayerPrefs.GetString("MusicOn")=="True")
		{
			 audio.enabled =true ;
		}
		if(PlayerPrefs.GetString("MusicOn")=="False")
		{
			audio.enabled = false;
		}
		
		// Update sets timeScale from isPauseClicked every frame, so a pause holds time at 0.
		if(isPauseClicked)
		{
			Time.timeScale=0;
		}
		
		if(!isPauseClicked)
		{
			Time.timeScale=1;
		}
		
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			isEscapeClickd = !isEscapeClickd;
		}
}
		

   void OnGUI()
   {
		// Every button uses customStyles[0], so the assigned skin needs at least one custom style.
		GUI.skin = LevlSkin;
	   
		if(isEscapeClickd)
	   {
		 // Writes the SoundOn key, which is separate from the MusicOn key that controls this
		 // object's audio.
		 PlayerPrefs.SetString("SoundOn","False");
	   	Time.timeScale=0;
		   GUI.DrawTexture(new Rect(Screen.width*0.1f,Screen.height*0.1f, Screen.width*0.8f,Screen.height*0.7f),Escape_BG);
		   
		   // The yes, no, resume, restart and zallanor textures are never assigned here and stay
		   // null.
		   if(GUI.Button(new Rect(Screen.width*0.22f,Screen.height*0.52f, Screen.width*0.22f,Screen.height*0.13f),yes,LevlSkin.customStyles[0]))
		   {
			   Application.Quit();
		   }
		   if(GUI.Button(new Rect(Screen.width*0.58f,Screen.height*0.52f, Screen.width*0.22f,Screen.height*0.13f),no,LevlSkin.customStyles[0]))
		   {
			   Time.timeScale=1;
			   isEscapeClickd = false;
		   }
	   }
		
	   
		else
		{
		if(isPauseClicked==false)
		{
			Debug.Log( isPauseClicked);
			Debug.Log("game  not paused");
			// The pause button is hidden once LevelCompeletedOrGameOver reports GameOver or
			// Complt.
			if(!this.gameObject.GetComponent<LevelCompeletedOrGameOver>().GameOver && !this.gameObject.GetComponent<LevelCompeletedOrGameOver>().Complt)
			{
				if(GUI.Button(new Rect(Screen.width*0.89f, Screen.height*0.05f, Screen.width*0.1f, Screen.height*0.14f), pause,LevlSkin.customStyles[0]))
				{
					PlayerPrefs.SetString("SoundOn","False");
					// Time keeps running for this frame; the next Update sees isPauseClicked and
					// sets timeScale to 0.
					Time.timeScale=1;
					isPauseClicked=true;
				}
			}
		}
		
		
		else if(isPauseClicked==true)
		{
			Debug.Log("game" );
			GUI.DrawTexture(new Rect(Screen.width*0f, Screen.height*0.12f, Screen.width*1f, Screen.height*0.85f), PauseBackgroung);
			
				if(GUI.Button(new Rect(Screen.width*0.41f, Screen.height*0.35f, Screen.width*0.2f, Screen.height*0.3f), restart,LevlSkin.customStyles[0]))
				{
					isPauseClicked = false;
					Time.timeScale=1;
					PlayerPrefs.SetString("SoundOn","True");
					// The flag and timeScale are reset before reloading, because timeScale
					// persists across scene loads.
					Application.LoadLevel(Application.loadedLevel);
				}
				if(GUI.Button(new Rect(Screen.width*0.15f, Screen.height*0.35f, Screen.width*0.2f, Screen.height*0.3f),resume,LevlSkin.customStyles[0]))
				{
					PlayerPrefs.SetString("SoundOn","True");
					
					isPauseClicked=false;
					Time.timeScale=1;
				}
				if(GUI.Button(new Rect(Screen.width*0.67f, Screen.height*0.35f, Screen.width*0.2f, Screen.height*0.3f),zallanor,LevlSkin.customStyles[0]))
				{
					PlayerPrefs.SetString("SoundOn","True");
					Time.timeScale=1;
					Application.LoadLevel(0);
				}
			
		}
}
	 }
}
