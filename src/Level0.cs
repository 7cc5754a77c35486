using UnityEngine;

/// <summary>
/// Shows a start button that loads the scene named "1".
/// </summary>
public class Level0 : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
		void OnGUI()
	{
		if(GUI.Button(new Rect(100,100,100,100),"Start"))
		{
			Application.LoadLevel ("1");
		}
		
	}
}
