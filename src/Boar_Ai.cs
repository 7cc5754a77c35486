/*
 * Drives one boar each frame from the scene state. It looks up the current bullet and the live
 * BOAR-tagged objects. It compares their count with the level's animal total, read from the
 * GameMaster component. It then wanders, charges a fixed point or, at stage 2, dies. Coming within
 * 3.2 units of targetPlayer sends GameOver1 to the object named GameMaster.
 */
using RAIN.Action;
using RAIN.Motion;
using RAIN.Serialization;
using RAIN.Core;
using UnityEngine;

/// <summary>
/// Wanders while the boar count is at least totalAnimalA, then charges the fixed point once any
/// boar is gone; at stage 2 it plays its death instead, since dead is set first.
/// </summary>
public class Boar_Ai : MonoBehaviour {
	public float totalTime;
	public int thinktime;
	public int ab;
	public static bool isRun;
	public Vector3 target;
	public float Speed;
	public float RunSpeed;
	public float turnSpeed;
	public Vector3 targetPlayer;
	public int BoarStage;
	public int totalAnimalA;
	public  int totalanimalL;
	public GameObject[] animals	;
	public bool dead;
	public float distt;
	private float delay;
	public GameObject bullet;
	public bool isRunning;
	public float disss;

	// Use this for initialization
	void Start () {
		isRunning = false;
		Speed = 2.5f;
		isRun = false;
		RunSpeed = 6;
		BoarStage = 1;
		totalTime = 10;
		turnSpeed = 1.3f;
		delay=30;
	}
	
	// Update is called once per frame
	void Update () {
		totalTime = totalTime - Time.deltaTime;
		bullet = GameObject.FindGameObjectWithTag("Bullet");
		
		if(bullet)
		{
			// disss keeps its last value when no Bullet-tagged object exists, so it only changes
			// while a bullet is present.
			disss = Vector3.Distance(transform.position,bullet.transform.position);
		}
		if(disss>0 && disss<20)
		{
			isRunning = true;
		}
		
		
		if(Application.loadedLevelName != "Zallanor")
		{
			
			// In the Zallanor scene totalAnimalA is never set here and stays at its inspector
			// value.
			totalAnimalA = GameObject.FindGameObjectWithTag("GameMaster").GetComponent<GameMaster>().totalanimals;
		
		}
		
		
		 // The height is taken from the boar, so only horizontal distance counts. targetPlayer
		 // holds its inspector value until the charge branch sets it.
		 distt = Vector3.Distance(transform.position, new Vector3(targetPlayer.x, this.transform.position.y, targetPlayer.z));
		
		if(distt<3.2)
		{
			GameObject.Find("GameMaster").SendMessage("GameOver1", SendMessageOptions.DontRequireReceiver);
		}
		
		// The search runs each frame, so the count reflects boars destroyed since the previous
		// frame.
		animals = GameObject.FindGameObjectsWithTag("BOAR");
		 totalanimalL = animals.Length;
		
		if(BoarStage>1)
		{
			dead= true;
		
		}
		
if(distt>3.2f)
{
	
	
	if(dead==false)
	{
		if(BoarStage == 1 && totalanimalL>=totalAnimalA)
		{
			animation.CrossFade("walk",1);
	
		if(thinktime <= 0)
			{
				// Integer Random.Range excludes the upper bound, so x falls in 50..89 and z in
				// 150..219. The target is then held for 200..299 Update calls, counted in frames
				// rather than seconds.
				target = new Vector3(Random.Range(50,90), 0, Random.Range(150,220));
		thinktime = Random.Range(200,300);
			}
		else
		{
			thinktime--;
		}
		
			target.y = this.transform.position.y;
			Quaternion rotation = Quaternion.LookRotation((target - this.transform.position).normalized);
			this.transform.rotation = Quaternion.Lerp(this.transform.rotation, rotation, Time.deltaTime * turnSpeed);
			
			transform.position = Vector3.MoveTowards(transform.position, target , Time.deltaTime*Speed);
		}
		else if(BoarStage == 2 || totalanimalL<totalAnimalA) 
		{
			// These static flags belong to Running and are set again on every charging frame.
			Running.isRun=true;
			Running.stageState = 2;
			if(Running.isRun) 
			{
			animation.CrossFade("run",1f);
			targetPlayer = new Vector3(60 , this.transform.position.y , 178);
			transform.LookAt(new Vector3(targetPlayer.x , this.transform.position.y , targetPlayer.z));
			transform.position = Vector3.MoveTowards(transform.position, new Vector3(targetPlayer.x,this.transform.position.y,targetPlayer.z), RunSpeed*Time.deltaTime);
						
			}
			  
		
		
		}
	
	}
	
	else if(dead == true) 
	{
			if(BoarStage == 2)
			{
				Running.isRun = false;
				Running.stageState = 2;
				animation.CrossFade("death",0.02f);
				Destroy(gameObject,2.1f);
			}
	}
}
	}
}
