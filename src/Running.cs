using UnityEngine;

/// <summary>
/// Static flags shared across scenes; Start resets them whenever this object loads.
/// </summary>
public class Running : MonoBehaviour {
	public static bool isRun;
	public static int stageState;
	// Use this for initialization
	void Start () {
		isRun =false;
		stageState = 1;
	}
	
	// Update is called once per frame
	void Update () {
	

	}
}
