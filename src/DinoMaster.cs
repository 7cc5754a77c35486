/*
 * Runs a dinosaur level. Start sets up the ad services, finds 22 named spawn points, loads six
 * dinosaur prefabs from Resources and spawns a level-dependent number of them, one per spawn point
 * in order. Update toggles an exit dialog on Escape and sets the time scale from the pause flag.
 * OnGUI draws the weapon HUD, the pause panel and the exit dialog in a 1280x800 virtual layout.
 * Opening either panel disables the player and the TouchController on the CF-FPP object and mutes
 * audio; closing it restores them and reapplies the MusicOn preference.
 */
using UnityEngine;
using Heyzap;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;

public class DinoMaster : MonoBehaviour {
		public Texture2D wlktext;
		public Rect walkR;
		public Texture2D M4TExt;
		public Rect M4R;
		public Texture2D ShortGunTExt;
		public Rect ShortGunR;
		public Texture2D pistolText;
		public Rect pistolR;
	
		public GUIStyle pauseStyle;
		public Rect pauseR;
		public Texture2D pauseBGText;
		public Rect PausebgR;
		public Texture2D GpauseText;
		public Rect GpauseR;
		public GUIStyle MainMenuStyel;
		public Rect MainMenuR;
		public GUIStyle ResumeStyle;
		public Rect ResumeR;
		public GUIStyle RestartStyel;
		public Rect RestartR;
	
		public Texture2D EscapeBGText;
		public Rect EscapeR;
		public GUIStyle YesStyel;
		public Rect yesR;
		public GUIStyle noStyle;
		public Rect noR;
		public bool isEscapeClicked;
	
		public GameObject[] SpawnPoints;

		public bool isPauseClicked;
	    public float totaltime;
		public GameObject[] dinoAll;
		public int totalDinoInLevel;
	    public GameObject player;
	    private float native_height = 800;
		private float native_width = 1280;
	
		/// <summary>
		/// Start sets this to 1, and it moves to 2 after one ad is shown or the exit dialog opens.
		/// Nothing here sets it back, so at most one pause ad appears per scene load.
		/// </summary>
		public int adAds;
	
		
		
	
	// Use this for initialization
	void Start () {
	
			Advertisement.Initialize ("UNITY_ADS_GAME_ID");
		
			 HeyzapAds.start("HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
		
			 HZVideoAd.fetch ();
	
		     HZInterstitialAd.fetch ();
		
		adAds = 1;
	
		isPauseClicked = false;
	
				SpawnPoints =new GameObject[22];
		for(int i =0; i<SpawnPoints.Length; i++)
		{
			SpawnPoints[i]=GameObject.Find("SpawnPoint_"+(i+1));
		}
		
		dinoAll = new GameObject[6];
		for(int i =0; i<dinoAll.Length; i++)
		{
			dinoAll[i]=(GameObject)Resources.Load("Dino"+(i+1), typeof(GameObject));
		}
		
		
		// The build index picks the difficulty; for example, index 4 spawns 7 dinos. Other indices
		// keep the inspector value of totalDinoInLevel, which must not exceed the 22 spawn points.
		if(Application.loadedLevel==2)
		{
			totalDinoInLevel = 3;
			totaltime = 80f;
		}
			
			else if(Application.loadedLevel==3)
			{
				totalDinoInLevel = 5;
				totaltime = 100f;
			}
			else if(Application.loadedLevel==4)
			{
				
				totalDinoInLevel = 7;
				totaltime = 120f;
			}
			else if(Application.loadedLevel==5)
			{
				
				totalDinoInLevel = 12;
				totaltime = 150f;
			}
		
			else if(Application.loadedLevel==6)
			{
				
				totalDinoInLevel = 15;
				totaltime = 180f;
			}
		
		 for(int i=0; i<totalDinoInLevel; i++ )
	        {
				// Integer Random.Range(0, 6) yields 0..5, so each spawn point gets any of the six
				// prefabs.
				int r = Random.Range(0,dinoAll.Length);
				Instantiate(dinoAll[r],SpawnPoints[i].transform.position, SpawnPoints[i].transform.rotation);
	        }
		
		// Only the exact strings True and False change the audio; any other stored value leaves
		// the component as it is.
		if(PlayerPrefs.GetString("MusicOn")=="True")
		{
			audio.enabled = true;
		}
		if(PlayerPrefs.GetString("MusicOn")=="False")
		{
			audio.enabled = false;
		}
		}

	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) 
		{
			isEscapeClicked = !isEscapeClicked;
		}
		// OnGUI runs after Update, so while the exit dialog is open its timeScale of 0 overrides
		// the 1 set here.
		if(isPauseClicked)
		{
		Time.timeScale = 0f;
			
		}
		else if(!isPauseClicked)
		{
		Time.timeScale = 1f;
			
		}
	}
	
	
	void OnGUI()
	{
		
		
	
		// On a 1920x1080 screen rx is 1.5 and ry is 1.35, so every Rect field is authored in
		// 1280x800 units.
		float rx = Screen.width / native_width;
		float ry = Screen.height / native_height;
	
		GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, new Vector3 (rx, ry, 1));
	
		
		if(isEscapeClicked)
		
		{
	
				// Opening the exit dialog uses up the ad slot without showing an ad.
				if( adAds == 1 )
				{
			 	 adAds = 2 ;
				}

				player.SetActive(false);
			GameObject.FindGameObjectWithTag("CF-FPP").GetComponent<TouchController>().enabled = false;
		
		if(PlayerPrefs.GetString("MusicOn")=="True")
		{
				audio.enabled = false;
		}
		if(PlayerPrefs.GetString("MusicOn")=="False")
		{
				audio.enabled = false;
	
		}
			Time.timeScale =0;
			GUI.DrawTexture(EscapeR,EscapeBGText);
		
			if( GUI.Button(yesR,string.Empty,YesStyel))
			{
				
			player.SetActive(true);
			GameObject.FindGameObjectWithTag("CF-FPP").GetComponent<TouchController>().enabled = true;
				Application.Quit();
		
				}
			if( GUI.Button(noR,string.Empty,noStyle))
			{
				if(PlayerPrefs.GetString("MusicOn")=="True")
				{
				audio.enabled = true;
					
				}
				if(PlayerPrefs.GetString("MusicOn")=="False")
				{
				audio.enabled = false;
					
				}
				isEscapeClicked = false;
			
				player.SetActive(true);
				GameObject.FindGameObjectWithTag("CF-FPP").GetComponent<TouchController>().enabled = true;
				}
	   }
			
	   
		// The HUD and pause button appear only when no panel is open and LevelCmpltGmOverDino has
		// neither GameOver nor Complt set.
		if(!isPauseClicked && !isEscapeClicked && !this.gameObject.GetComponent<LevelCmpltGmOverDino>().GameOver && !this.gameObject.GetComponent<LevelCmpltGmOverDino>().Complt)
		{
			
			GUI.DrawTexture(walkR,wlktext);
			
			GUI.DrawTexture(M4R,M4TExt);
			
			GUI.DrawTexture(ShortGunR,ShortGunTExt);
			
			GUI.DrawTexture(pistolR,pistolText);
		if(GUI.Button(pauseR,string.Empty,pauseStyle))
		{
			isPauseClicked =!isPauseClicked;
		
		}
		
		
		}
		
		if(isPauseClicked)
		{
			
			if( adAds == 1 )
			{
				 
				// Unity Ads is tried first, then a Heyzap video. If neither is ready, adAds stays
				// 1 and the check repeats on later OnGUI calls while paused.
				if(Advertisement.IsReady())
				{
				Advertisement.Show(); 
				   adAds=2;
				}
			else if(HZVideoAd.IsAvailable())
			    {
				
				HZVideoAd.Show();
				  adAds=2;
				}
				
			}

			player.SetActive(false);
			GameObject.FindGameObjectWithTag("CF-FPP").GetComponent<TouchController>().enabled = false;
			
			// Clearing the escape flag keeps the exit dialog from drawing over the pause panel.
			isEscapeClicked = false;
		if(PlayerPrefs.GetString("MusicOn")=="True")
		{
				audio.enabled = false;
		}
		if(PlayerPrefs.GetString("MusicOn")=="False")
		{
				audio.enabled = false;
		}
			Time.timeScale=0;
			GUI.DrawTexture(PausebgR,pauseBGText);
			
			GUI.DrawTexture(GpauseR,GpauseText);
			
			if( GUI.Button(MainMenuR,string.Empty,MainMenuStyel))
			{
				
				player.SetActive(true);
			GameObject.FindGameObjectWithTag("CF-FPP").GetComponent<TouchController>().enabled = true;
				Application.LoadLevel(0);
				isPauseClicked = false;
				// timeScale is global and persists across scene loads, so it is reset here to keep
				// the loaded scene from starting frozen.
				Time.timeScale=1;
				
				if(PlayerPrefs.GetString("MusicOn")=="True")
				{
				audio.enabled = true;
				}
				if(PlayerPrefs.GetString("MusicOn")=="False")
				{
				audio.enabled = false;
				}
			 }
			if( GUI.Button(ResumeR,string.Empty,ResumeStyle))
			{
				
				player.SetActive(true);
			GameObject.FindGameObjectWithTag("CF-FPP").GetComponent<TouchController>().enabled = true;
				isPauseClicked = false;
				Time.timeScale=1;
				
				if(PlayerPrefs.GetString("MusicOn")=="True")
				{
				audio.enabled = true;
				}
				if(PlayerPrefs.GetString("MusicOn")=="False")
				{
				audio.enabled = false;
				}
				
			 }
			if( GUI.Button(RestartR,string.Empty,RestartStyel))
			{
				
				player.SetActive(true);
			GameObject.FindGameObjectWithTag("CF-FPP").GetComponent<TouchController>().enabled = true;
				
				Application.LoadLevel(Application.loadedLevel);
				isPauseClicked = false;
				Time.timeScale=1;
					if(PlayerPrefs.GetString("MusicOn")=="True")
				{
				audio.enabled = true;
				}
				if(PlayerPrefs.GetString("MusicOn")=="False")
				{
				audio.enabled = false;
				}
				
			 }
			
		}
		
	
}
}
