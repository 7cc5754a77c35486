/*
 * Counts down the level timer and the remaining objects tagged "BOAR" each frame, then draws the
 * matching GUI overlay: the time and score HUD, a challenge prompt, a game-over screen or a
 * level-completed screen. Update sets GameOver when time runs out, or sets Complt when nothing
 * tagged remains, and records the win in PlayerPrefs. OnGUI reads those flags together with
 * GameMaster's pause flags, sets Time.timeScale to 0 for the overlays, and loads scenes from the
 * buttons. GameOver1 lets other scripts end the level directly.
 */
using UnityEngine;

public class LevelCompeletedOrGameOver : MonoBehaviour {

	//----------time-----------
	public GUIStyle timeStyle;
	public Rect timeR;

	//-----------score----------
	public GUIStyle scoreStyle;
	public Rect scoreR;
	
	//----------AnimalBar -------
	public GUIStyle animalNo;
	public Rect animalR;
	
	//---------  Challenge------------
	public Texture2D challengeText;
	public Rect challengeR;
	public GUIStyle challengeTextOnly;
	public Rect challengeTextOnlyR;
	public GUIStyle acceptButton;
	public Rect acceptR;

	//------gameover---------------------
	public Texture2D gameOverText;
	public Rect gameOverR;
	public Texture2D gameOverTexttitle;
	public Rect gameOvertitleR;
	public GUIStyle restartStyle;
	public Rect restartR;
	public GUIStyle mainMenuStyle;
	public Rect mainMenuR;



	//---level is completed
	public Texture2D levelcompletedText;
	public Rect levelcompletedR;
	                              
	public GUIStyle restartStyle1;
	public Rect restartR1;
	public GUIStyle mainMenuStyle1;
	public Rect mainMenuR1;
	public GUIStyle nextLevelStyle;
	public Rect nextLevelR;
	
	public Texture2D gameOverBackgroundT;
	public Rect gameOverBackgroundR;
	
	public Texture2D lastLevel;
	public Rect lastLevelR;
	//---------------------------------
	public int score;
	public float TotalTime;
	public int ab;
	public GameObject[] Animal;
	public int TotalAnimal;
	public bool GameOver;
	public bool Complt=false;
	public int adAds;
	public Texture AnimalBar;
	public int AnimalNumber;
	public float disst;
	public bool challenge;
	/// <summary>
	/// Every Rect is laid out for this 1280x800 reference size, and OnGUI scales it to the real
	/// screen.
	/// </summary>
	private float native_height = 800.0f;  
	private float native_width = 1280.0f; 
	
	//--------------sound-------------
	public AudioClip Levelcmplt;
	public float tempTime;
	// Use this for initialization
	void Start () {
		// adAds at 1 lets the completion sound play; the completed screen sets it to 2 after
		// playing it once.
		adAds = 1;
		score=0;
		// Starting true makes the first OnGUI pass show the challenge prompt and stop time until
		// it is accepted.
		challenge = true;
		// ab at 1 means the time limit has not been read yet; Update copies it from GameMaster on
		// its first frame rather than in Start.
		ab=1;
		GameOver = false;
	
	}
	
	// Update is called once per frame
	void Update () {
		if(ab==1)
		{
		ab = 2;	
		TotalTime = GameObject.Find("GameMaster").GetComponent<GameMaster>().LevelTotalTime;
		}
		// The search runs every frame, so the count falls as tagged objects disappear; the
		// challenge text shows this same count.
		Animal = GameObject.FindGameObjectsWithTag("BOAR");	
		TotalAnimal = Animal.Length;
		TotalTime-= Time.deltaTime;
		// The rounded value is only for display, e.g. 12.6 seconds left reads as 13.
		tempTime = Mathf.Round(TotalTime);
		//---Time is total completed
		if(TotalTime<1)
		{
			// This triggers once less than one second remains, so at 0.9 seconds the label still
			// reads 1.
			GameOver =true;
			}
		// A win needs more than one second left. Complt is never cleared here, so this block
		// repeats every frame afterwards, and writing 1 again leaves the stored value unchanged.
		if(TotalAnimal<1 && TotalTime>1){
			Complt = true;        
			// The key prefix comes from the "Enemy" setting: plain L for 1, BL for 2, WL for 3,
			// then the scene index; e.g. Enemy 2 in scene 4 writes BL4.
			if(PlayerPrefs.GetInt("Enemy")==1)
			{
				if(Application.loadedLevel==2)
				{				
					PlayerPrefs.SetInt("L2",1);
					
				}
				else if(Application.loadedLevel==3)
				{
					
					PlayerPrefs.SetInt("L3",1);
				}
				else if(Application.loadedLevel==4)
				{
					
					PlayerPrefs.SetInt("L4",1);
				}
				else if(Application.loadedLevel==5)
				{
					
					PlayerPrefs.SetInt("L5",1);
				}
				else if(Application.loadedLevel==6)
				{
					
					PlayerPrefs.SetInt("L6",1);
				}
				else if(Application.loadedLevel==7)
				{
					
					PlayerPrefs.SetInt("L7",1);
				}
			}
			else if(PlayerPrefs.GetInt("Enemy")==2)
			{
				if(Application.loadedLevel==2)
				{
					
					PlayerPrefs.SetInt("BL2",1);
				}
				else if(Application.loadedLevel==3)
				{
					
					PlayerPrefs.SetInt("BL3",1);
				}
				else if(Application.loadedLevel==4)
				{
					
					PlayerPrefs.SetInt("BL4",1);
				}
				else if(Application.loadedLevel==5)
				{
					
					PlayerPrefs.SetInt("BL5",1);
				}
				else if(Application.loadedLevel==6)
				{
				
					PlayerPrefs.SetInt("BL6",1);
				}
				else if(Application.loadedLevel==7)
				{				
					PlayerPrefs.SetInt("BL7",1);
				}
			}
			else if(PlayerPrefs.GetInt("Enemy")==3)
			{
				if(Application.loadedLevel==2)
				{
					
					PlayerPrefs.SetInt("WL2",1);
				}
				else if(Application.loadedLevel==3)
				{
					
					PlayerPrefs.SetInt("WL3",1);
				}
				else if(Application.loadedLevel==4)
				{
					
					PlayerPrefs.SetInt("WL4",1);
				}
				else if(Application.loadedLevel==5)
				{
					
					PlayerPrefs.SetInt("WL5",1);
				}
				else if(Application.loadedLevel==6)
				{
					
					PlayerPrefs.SetInt("WL6",1);
				}
				else if(Application.loadedLevel==7)
				{
					
					PlayerPrefs.SetInt("WL7",1);
				}
			}
		}
		
	}
	/// <summary>
	/// Ends the level at once, without waiting for the timer.
	/// </summary>
	public void GameOver1()
	{
		GameOver = true;
	}
	
	void OnGUI()
	{
		// Scales by the actual screen size, e.g. 1920x1080 gives rx 1.5 and ry 1.35, so a Rect at
		// x=100 draws at 150 pixels.
		float rx = Screen.width / native_width;
		float ry = Screen.height /native_height;
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(rx,ry,1));  
		// The HUD hides while either result flag or either pause flag on this object's GameMaster
		// is set.
		if(GameOver == false && Complt == false && !gameObject.GetComponent<GameMaster>().isPauseClicked && !gameObject.GetComponent<GameMaster>().isEscapeClickd)
		{
		GUI.Label(timeR,"Time Left: "+tempTime,timeStyle);
	
		GUI.Label(scoreR,"Score: "+score,scoreStyle);
		}
		//-------------challenge-----
		if(challenge && GameOver == false && Complt == false && !gameObject.GetComponent<GameMaster>().isEscapeClickd)
		{
			// Except in the scene named "Zallanor", GameMaster's pause flag is also raised, hiding
			// the HUD until an accept button clears it.
			Time.timeScale = 0;
			if(Application.loadedLevelName != "Zallanor")
			{
			GameObject.Find("GameMaster").GetComponent<GameMaster>().isPauseClicked = true;
			}
			GUI.DrawTexture(challengeR,challengeText);
			// Each branch differs only in the creature named in the text.
			if(PlayerPrefs.GetInt("Enemy")==1)
			{
			GUI.Label(challengeTextOnlyR,"You have to kill "+TotalAnimal+" Bears to complete the level \n Do you accept the challenge?",challengeTextOnly);
			if(GUI.Button(acceptR,string.Empty,acceptButton))
			{
				challenge = false;
				GameObject.Find("GameMaster").GetComponent<GameMaster>().isPauseClicked = false;
				}
			}
			else if(PlayerPrefs.GetInt("Enemy")==2)
			{
			GUI.Label(challengeTextOnlyR,"You have to kill "+TotalAnimal+" Boars to complete the level \n Do you accept the challenge?",challengeTextOnly);
			if(GUI.Button(acceptR,string.Empty,acceptButton))
			{
				challenge = false;
				GameObject.Find("GameMaster").GetComponent<GameMaster>().isPauseClicked = false;
				}
			}
			else if(PlayerPrefs.GetInt("Enemy")==3)
			{
			GUI.Label(challengeTextOnlyR,"You have to kill "+TotalAnimal+" Wolves to complete the level \n Do you accept the challenge?",challengeTextOnly);
			if(GUI.Button(acceptR,string.Empty,acceptButton))
			{
				challenge = false;
				GameObject.Find("GameMaster").GetComponent<GameMaster>().isPauseClicked = false;
				}
			}
		}
		
		// Because of the else-if, a game over takes priority over a completed level.
		if(GameOver)
		{
			Time.timeScale = 0;
			// adAds moves from 1 to 2 here to no effect: only the completed screen reads it, and that
			// screen no longer shows once GameOver is set.
			if(Application.loadedLevelName != "Zallanor" && adAds == 1)
			{
				adAds = 2;
			}
			// Both result screens draw only while GameMaster's pause flag is clear.
			if(!gameObject.GetComponent<GameMaster>().isPauseClicked)
			{
			GUI.DrawTexture(gameOverBackgroundR,gameOverBackgroundT);
			GUI.DrawTexture(gameOvertitleR,gameOverTexttitle);

			GUI.DrawTexture(gameOverR,gameOverText);
			if(GUI.Button(restartR,string.Empty,restartStyle))
			{
				Application.LoadLevel(Application.loadedLevel);
			}
			if(GUI.Button(mainMenuR,string.Empty,mainMenuStyle))
			{
				// The game-over menu button loads scene 0, while the completed screen's menu
				// button loads scene 1.
				Application.LoadLevel(0);
			}
			}

		}
		else if(Complt)
		{
			Time.timeScale = 0;
			if(!gameObject.GetComponent<GameMaster>().isPauseClicked)
			{
			// OnGUI can run several times per frame, so the adAds guard keeps the sound to a
			// single play.
			if(adAds ==1)
			{
				adAds = 2;
			GetComponent<AudioSource>().PlayOneShot(Levelcmplt,1.0f);
			}
			// Scene 7 shows the lastLevel texture instead, but its next button still loads scene
			// index plus one.
			if(Application.loadedLevel==7)
			{
			GUI.DrawTexture(lastLevelR,lastLevel);	
			}
			else
			{
				GUI.DrawTexture(levelcompletedR,levelcompletedText);
			}
				
			if(GUI.Button(mainMenuR1,string.Empty,mainMenuStyle1))
			{
				Application.LoadLevel(1);
			}
			if(GUI.Button(nextLevelR,string.Empty,nextLevelStyle))
			{
			Application.LoadLevel(Application.loadedLevel+1);
			}
			}

		}
	}

	
	
	
}
