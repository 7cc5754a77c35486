/*
 * Moves the object on a repeating timer. A countdown from 40 drives it toward one fixed point
 * while above 26, then toward a second point while between 26 and 12, then restarts at 40.
 */
using UnityEngine;
using RAIN.Action;
using RAIN.Motion;
using RAIN.Serialization;
using RAIN.Core;

public class Animal_Zallanor_ai : MonoBehaviour {
	public float totaltime;
	public float thinktime;
	public Vector3 target1;
	public Vector3 target2;
	public Vector3 target3;
	public float Speed;
	public float RunSpeed;

	// Use this for initialization
	void Start () {
		totaltime=40;
		Speed=6;
		RunSpeed=6;
	}
	
	// Update is called once per frame
	void Update () {
		
		// The reset runs before the decrement, so from Start each cycle lasts about 28 seconds: 14
		// toward target1, then 14 toward target2.
		if(totaltime<12)
		{
			totaltime= 40;
		}
		// The targets are rebuilt each frame at the current height, so MoveTowards stays
		// horizontal.
		target1 = new Vector3(161,transform.position.y,92);
		target2 = new Vector3(66, transform.position.y,82);
		target3 = new Vector3(123, transform.position.y,139);
		totaltime = totaltime-Time.deltaTime;
		
		if(totaltime<40 && totaltime>26)
		{
			animation.CrossFade("run",0.8f);
			
			target1.y = transform.position.y;
			Quaternion rotation = Quaternion.LookRotation((target1 - transform.position).normalized);
			transform.rotation = Quaternion.Lerp(transform.rotation, rotation, Time.deltaTime * 1f);
			
			transform.LookAt(target1 );
			transform.position = Vector3.MoveTowards(transform.position, target1, Time.deltaTime*Speed);
			
		}
		
		
		else if(totaltime<26 && totaltime>12)
		{
		animation.CrossFade("run",1);
			
			target1.y = transform.position.y; 
			
			transform.LookAt(target2);
			transform.position = Vector3.MoveTowards(transform.position, target2, Time.deltaTime*Speed);
		}
	}
}
