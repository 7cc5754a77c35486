using UnityEngine;

/// <summary>
/// Dinosaur level end: counts DinoMaster's level time down and the dinosaurs tagged BOAR each
/// frame, and sets GameOver when the time runs out or Complt when none is left.
/// </summary>
public class LevelCmpltGmOverDino : MonoBehaviour {
	public bool GameOver;
	public bool Complt;
	
	// Update is called once per frame
	void Update () {
		DinoMaster master = this.gameObject.GetComponent<DinoMaster>();
		master.totaltime -= Time.deltaTime;
		if(master.totaltime<1)
		{
			GameOver = true;
		}
		if(GameObject.FindGameObjectsWithTag("BOAR").Length<1 && master.totaltime>1)
		{
			Complt = true;
		}
	}
}
