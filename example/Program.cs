// The game's start: a text host on the engine stand-in (stubs/). It builds each scene, runs frames,
// passes on clicks and keys, and prints what was drawn. `dino` as argument plays the dinosaur game.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program {
	/// <summary>
	/// Length of one frame in seconds. The command "wait N" runs Math.Max(1, round(N / Step))
	/// frames, so "wait 2" runs 60 frames and "wait 0" still runs one.
	/// </summary>
	const float Step = 1f / 30;
	static bool dino;
	/// <summary>
	/// Next free row for the Rect fields that Add fills in. Build resets it, so the rects of each
	/// scene count down from the top again.
	/// </summary>
	static int slot;

	public static void Main(string[] args) {
		Start(args.Contains("dino"));
		string line;
		while (!Host.Quit && (line = Console.ReadLine()) != null) Command(line);
	}

	public static void Start(bool dinoGame) {
		dino = dinoGame;
		Host.Start(dino ? new[] { "0", "1", "2", "3", "4", "5", "6" } : new[] { "0", "1", "2", "3", "4", "5", "6", "7", "Zallanor" }, Build);
		// Prefabs start as ordinary objects. They are then taken out of Host.Objects, so they
		// never run or show up in a search, and kept by name for Resources.Load. The boar prefab's
		// Boar_Ai is copied into each clone that Instantiate makes.
		foreach (string name in dino ? new[] { "Dino1", "Dino2", "Dino3", "Dino4", "Dino5", "Dino6" } : new[] { "BOAR", "BEAR", "B_Wolf" }) {
			GameObject prefab = Animal(name, Vector3.zero);
			if (name == "BOAR") prefab.AddComponent<Boar_Ai>();
			Host.Objects.Remove(prefab);
			Host.Prefabs[name] = prefab;
		}
		Host.Load(0);
		// Runs the first frame of the start scene and prints what it drew.
		Command("wait 0");
	}

	public static void Command(string line) {
		string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string verb = word.Length > 0 ? word[0] : "";
		float x = 0, y = 0, seconds = 0;
		// The click and the key are read in the first frame that runs below, and cleared after it.
		if (verb == "click" && word.Length == 3 && float.TryParse(word[1], out x) && float.TryParse(word[2], out y)) Host.Click = (x, y);
		else if (verb == "key" && word.Length == 2 && Enum.TryParse(word[1], out KeyCode key)) Host.Key = key;
		else if (verb == "wait" && word.Length == 2 && float.TryParse(word[1], out seconds)) { }
		else if (verb == "enemy" && word.Length == 2 && int.TryParse(word[1], out int enemy)) PlayerPrefs.SetInt("Enemy", enemy);
		else if (verb == "load" && word.Length == 2) {
			if (int.TryParse(word[1], out int index)) Application.LoadLevel(index);
			else Application.LoadLevel(word[1]);
		}
		else if (verb == "shoot") Shoot();
		else {
			// An unknown or malformed command prints this and runs no frame.
			Console.WriteLine("usage: click X Y | key Escape | wait SECONDS | enemy N | load SCENE | shoot");
			return;
		}
		// A load asked for above only happens at the end of a frame, so this loop always runs at
		// least one frame. It stops early once the game quits.
		for (int i = 0; i < Math.Max(1, (int)Math.Round(seconds / Step)) && !Host.Quit; i++) Host.Frame(Step);
		foreach (Drawing d in Host.Drawn) Console.WriteLine(d);
		foreach (GameObject a in GameObject.FindGameObjectsWithTag("BOAR")) Console.WriteLine($"animal {a.name} {a.transform.position} {a.GetComponent<Animation>().playing}");
	}

	// The player's gun hits the first animal still standing: a boar's own code plays its death.
	static void Shoot() {
		// An object with no Boar_Ai gives null, which is not 2, so it counts as standing. Such an
		// object is destroyed with delay 0 and disappears at the end of the next frame.
		GameObject animal = GameObject.FindGameObjectsWithTag("BOAR").FirstOrDefault(a => a.GetComponent<Boar_Ai>()?.BoarStage != 2);
		if (animal == null) return;
		Boar_Ai boar = animal.GetComponent<Boar_Ai>();
		if (boar) boar.BoarStage = 2;
		else UnityEngine.Object.Destroy(animal, 0);
	}

	/// <summary>
	/// Called by Host.Load. Scene 0 gets the start screen, scene 1 only prints the menu help, and
	/// any higher index gets a full level.
	/// </summary>
	static void Build(int index) {
		slot = 0;
		if (index == 0) Add<Level0>(new GameObject("Level0"));
		if (index == 1) Console.WriteLine("menu: choose with 'enemy N' (1 bears, 2 boars, 3 wolves) and 'load N' (2 to 7, Zallanor)");
		if (index < 2) return;
		new GameObject("CF-FPP") { tag = "CF-FPP" }.AddComponent<TouchController>();
		GameObject master = new GameObject(dino ? "DinoMaster" : "GameMaster") { tag = dino ? "Untagged" : "GameMaster" };
		master.AddComponent<AudioSource>();
		// Spawn point i sits at (30 * i, 0, 100), so spawnpoint_1 is at (30, 0, 100). The two
		// games spell the names differently.
		for (int i = 1; i <= (dino ? 22 : 9); i++) Add<DrawGizmozz>(new GameObject((dino ? "SpawnPoint_" : "spawnpoint_") + i)).transform.position = new Vector3(30 * i, 0, 100);
		if (dino) {
			Add<DinoMaster>(master).player = new GameObject("Player");
			Add<LevelCmpltGmOverDino>(master);
			return;
		}
		GameMaster game = Add<GameMaster>(master);
		Add<LevelCompeletedOrGameOver>(master);
		new GameObject("Running").AddComponent<Running>();
		if (Application.loadedLevelName != "Zallanor") return;
		// These are set after the scripts are added but before any Start runs, since Host.Frame
		// calls Start only in the next frame.
		game.LevelTotalTime = 120;
		game.totalanimals = 2;
		Animal("Animal", new Vector3(100, 0, 90)).AddComponent<Animal_Zallanor_ai>();
		Animal("BOAR", new Vector3(80, 0, 200)).AddComponent<Boar_Ai>().totalAnimalA = 2;
	}

	static GameObject Animal(string name, Vector3 position) {
		GameObject animal = new GameObject(name) { tag = "BOAR" };
		animal.transform.position = position;
		animal.AddComponent<Animation>();
		return animal;
	}

	// The scene's inspector values: a blank placeholder named after each empty field, rects down the left edge.
	static T Add<T>(GameObject go) where T : Component, new() {
		T script = go.AddComponent<T>();
		foreach (FieldInfo field in typeof(T).GetFields()) {
			Type type = field.FieldType;
			// Every Rect field is overwritten with the next row, whether it was set or not: the
			// first gets (0, 0, 180, 38), the second (0, 40, 180, 38).
			if (type == typeof(Rect)) field.SetValue(script, new Rect(0, 40 * slot++, 180, 38));
			if (field.GetValue(script) != null || !new[] { typeof(GUIStyle), typeof(Texture), typeof(Texture2D), typeof(GUISkin), typeof(AudioClip) }.Contains(type)) continue;
			object blank = Activator.CreateInstance(type);
			if (blank is GUIStyle style) style.name = field.Name;
			else ((UnityEngine.Object)blank).name = field.Name;
			// A skin also gets one custom style, named after the field with ".customStyles[0]"
			// appended.
			if (blank is GUISkin skin) skin.customStyles = new[] { new GUIStyle { name = field.Name + ".customStyles[0]" } };
			field.SetValue(script, blank);
		}
		return script;
	}
}
