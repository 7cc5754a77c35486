/*
 * Plays the example host as a user would. Each test calls Program.Start and Program.Command with
 * typed lines, captures what they print, and checks that text together with the objects, prefs and
 * Host state left behind. Host, PlayerPrefs and the console are static and shared, so tests run
 * one at a time and each begins with Start, which clears them. Buttons are found among the last
 * frame's drawings and turned into click commands.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// What the game does, played through the example host as a user types it.
public class JobTests {
	/// <summary>
	/// Every object tagged BOAR, which includes the animal clones and the dinosaurs.
	/// </summary>
	static GameObject[] Animals => GameObject.FindGameObjectsWithTag("BOAR");
	/// <summary>
	/// Looked up by name on each use, so after a reload they return the new scene's objects.
	/// </summary>
	static GameMaster Master => GameObject.Find("GameMaster").GetComponent<GameMaster>();
	static LevelCompeletedOrGameOver Overlay => GameObject.Find("GameMaster").GetComponent<LevelCompeletedOrGameOver>();
	static LevelCmpltGmOverDino End => GameObject.Find("DinoMaster").GetComponent<LevelCmpltGmOverDino>();

	static string Start(bool dino, params string[] commands) => Printed(() => Program.Start(dino)) + Run(commands);
	static string Run(params string[] commands) => Printed(() => Array.ForEach(commands, Program.Command));

	/// <summary>
	/// Only standard output is captured; Console.Error, where Debug.Log and script exceptions go,
	/// is not. The finally restores the console even when play throws.
	/// </summary>
	static string Printed(Action play) {
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		try { play(); }
		finally { Console.SetOut(console); }
		return printed.ToString();
	}

	// A click at the middle of the button with that name drawn in the last frame.
	static string Click(string name) {
		// The rect is already in screen space, so a rect of (0, 40, 180, 38) gives "click 90 59".
		// Last throws when no such button was drawn.
		Rect r = Host.Drawn.Last(d => d.kind == "button" && d.text == name).rect;
		return $"click {r.x + r.width / 2} {r.y + r.height / 2}";
	}

	/// <summary>
	/// "enemy" runs one frame of the start screen. "load" asks for the scene, which is built at the
	/// end of that frame. "wait 0" runs the scene's first frame.
	/// </summary>
	static string Level(int enemy, string scene) => Start(false, "enemy " + enemy, "load " + scene, "wait 0");
	static string Accept() => Run(Click("acceptButton"), "wait 0");

	static void Playing(int enemy, string scene) {
		Level(enemy, scene);
		Accept();
	}

	/// <summary>
	/// Each "shoot" runs one frame. An animal without Boar_Ai is destroyed and so drops out of
	/// Animals.
	/// </summary>
	static void ShootAll() {
		while (Animals.Any(a => a.GetComponent<Boar_Ai>()?.BoarStage != 2)) Run("shoot");
	}

	[Fact]
	public void StartScreenLoadsTheMenu() {
		Start(false);
		Assert.Contains("load 1 1", Run(Click("Start")));
	}

	[Fact]
	public void AnimalLevelsGetTheirAnimalsAndTime() {
		int[] counts = { 2, 3, 4, 5, 6, 8 };
		for (int scene = 2; scene <= 7; scene++) {
			Level(2, scene.ToString());
			Assert.Equal(counts[scene - 2], Animals.Count(a => a.name == "BOAR(Clone)"));
			Assert.Equal(10 + 20 * scene, Master.LevelTotalTime);
		}
		PlayerPrefs.SetString("MusicOn", "False");
		Run("load 2", "wait 0");
		Assert.Equal("False", PlayerPrefs.GetString("MusicOn"));
		Assert.False(Master.GetComponent<AudioSource>().enabled);
	}

	[Fact]
	public void EnemyPicksTheAnimalAndNoneSpawnsNothing() {
		Level(1, "3");
		for (int i = 0; i < 3; i++) {
			Assert.Equal("BEAR(Clone)", Animals[i].name);
			float shift = Animals[i].transform.position.x - GameObject.Find("spawnpoint_" + (i + 1)).transform.position.x;
			Assert.InRange(shift, 10, 19);
		}
		Level(3, "2");
		Assert.All(Animals, a => Assert.Equal("B_Wolf(Clone)", a.name));
		Level(0, "2");
		Assert.Empty(Animals);
	}

	[Theory]
	[InlineData(1, "Bears")]
	[InlineData(2, "Boars")]
	[InlineData(3, "Wolves")]
	public void ChallengeNamesTheEnemyAndHoldsTimeUntilAccepted(int enemy, string animals) {
		Assert.Contains($"You have to kill 3 {animals} to complete the level", Level(enemy, "3"));
		float left = Overlay.TotalTime;
		// While the challenge is up, two seconds of frames leave the time unchanged.
		Run("wait 2");
		Assert.Equal(left, Overlay.TotalTime);
		Accept();
		Run("wait 1");
		Assert.True(Overlay.TotalTime < left - 0.9f);
	}

	[Fact]
	public void HudShowsTimeLeftAndScore() {
		Playing(1, "2");
		string shown = Run("wait 2");
		// Scene 2's 50 seconds, less the 2 seconds waited.
		Assert.Contains("Time Left: 48", shown);
		Assert.Contains("Score: 0", shown);
	}

	[Fact]
	public void GameOverWhenTimeRunsOutAndRestartReloads() {
		Playing(1, "2");
		// After 48 seconds the level is still running; 2 more use up its 50.
		Assert.DoesNotContain("gameOverText", Run("wait 48"));
		Assert.Contains("gameOverText", Run("wait 2"));
		Assert.Contains("load 2 2", Run(Click("restartStyle")));
	}

	[Theory]
	[InlineData(3, 2, "WL2")]
	[InlineData(2, 7, "BL7")]
	public void ClearedLevelIsStoredWithCompleteSoundOnce(int enemy, int scene, string key) {
		Playing(enemy, scene.ToString());
		ShootAll();
		string shown = Run("wait 3");
		// Clearing the level stores the given key as 1 and leaves L7 at 0. Over the 90 frames of
		// "wait 3", the complete sound plays just once.
		Assert.Equal(1, PlayerPrefs.GetInt(key));
		Assert.Equal(0, PlayerPrefs.GetInt("L7"));
		Assert.Single(Regex.Matches(shown, "sound Levelcmplt"));
		Assert.Contains(scene == 7 ? "lastLevel" : "levelcompletedText", shown);
		Assert.Contains($"load {scene + 1} ", Run(Click("nextLevelStyle")));
	}

	[Fact]
	public void CompletedScreenMainMenuLoadsTheMenu() {
		Playing(1, "2");
		ShootAll();
		Run("wait 0");
		Assert.Equal(1, PlayerPrefs.GetInt("L2"));
		Assert.Contains("load 1 1", Run(Click("mainMenuStyle1")));
	}

	[Fact]
	public void GameOverWinsOverCompletion() {
		Playing(3, "2");
		// Game over is sent before the animals are cleared, so both flags end up set, and the
		// game-over screen is the one drawn.
		GameObject.Find("GameMaster").SendMessage("GameOver1", SendMessageOptions.DontRequireReceiver);
		ShootAll();
		string shown = Run("wait 0");
		Assert.True(Overlay.Complt);
		Assert.Contains("gameOverText", shown);
		Assert.DoesNotContain("levelcompletedText", shown);
	}

	[Fact]
	public void PauseHoldsTimeUntilResumedAndItsButtonsLoad() {
		Playing(2, "2");
		Run("wait 1");
		Run(Click("pause"), "wait 0");
		float left = Overlay.TotalTime;
		Vector3 boar = Animals[0].transform.position;
		// While paused, both the time left and the boar's position stay fixed.
		Assert.Contains("PauseBackgroung", Run("wait 2"));
		Assert.Equal(left, Overlay.TotalTime);
		Assert.Equal(boar, Animals[0].transform.position);
		// Pause-menu buttons are clicked by screen position: this one resumes, 652 400 restarts,
		// and 985 400 goes to scene 0.
		Run("click 320 400", "wait 1");
		Assert.True(Overlay.TotalTime < left - 0.9f);
		Run(Click("pause"), "wait 0");
		Assert.Contains("load 2 2", Run("click 652 400"));
		Run("wait 0");
		Accept();
		Run(Click("pause"), "wait 0");
		Assert.Contains("load 0 0", Run("click 985 400"));
	}

	[Fact]
	public void EscapeOpensAndClosesTheQuitDialog() {
		Playing(2, "2");
		Assert.Contains("Escape_BG", Run("key Escape"));
		Assert.DoesNotContain("Escape_BG", Run("key Escape"));
		// In the quit dialog, 883 468 closes it and 422 468 quits.
		Run("key Escape", "click 883 468");
		Assert.DoesNotContain("Escape_BG", Run("wait 0"));
		Run("key Escape");
		Assert.Contains("quit", Run("click 422 468"));
		Assert.True(Host.Quit);
	}

	[Fact]
	public void BoarWandersThenChargesOnceOneIsGone() {
		Playing(2, "2");
		Run("wait 3");
		Assert.All(Animals.Select(a => a.GetComponent<Boar_Ai>()), b => {
			Assert.Equal("walk", b.animation.playing);
			// Each wandering boar's target lies between 50 and 89 in x and between 150 and 219 in
			// z.
			Assert.InRange(b.target.x, 50, 89);
			Assert.InRange(b.target.z, 150, 219);
		});
		Run("shoot", "wait 1");
		Assert.Equal("death", Animals[0].GetComponent<Animation>().playing);
		// A shot boar plays its death animation and is still there a second later. After 1.2
		// seconds more it is gone, and the last boar runs.
		Assert.Equal(2, Animals.Length);
		Run("wait 1.2");
		GameObject last = Assert.Single(Animals);
		Assert.Equal("run", last.GetComponent<Animation>().playing);
		Run("wait 20");
		Assert.True(Overlay.GameOver);
		// Within 20 seconds the level is over, and the last boar ends within 3.2 units of x 60, z
		// 178.
		Assert.InRange(Vector3.Distance(last.transform.position, new Vector3(60, last.transform.position.y, 178)), 0, 3.2f);
		Assert.Contains("load 0 0", Run(Click("mainMenuStyle")));
	}

	[Fact]
	public void ZallanorAnimalRunsItsCycleAfterTheChallenge() {
		Level(2, "Zallanor");
		Run("wait 1");
		// Before acceptance, pause is off and the 120 seconds that Build set for Zallanor have not
		// run down.
		Assert.False(Master.isPauseClicked);
		Assert.InRange(Overlay.TotalTime, 119.9f, 120);
		Accept();
		GameObject animal = GameObject.Find("Animal");
		Run("wait 13");
		// After 13 seconds the animal is near (161, 0, 92) and running. 14 seconds more bring it
		// within 20 units of (66, 0, 82).
		Assert.InRange(Vector3.Distance(animal.transform.position, new Vector3(161, 0, 92)), 0, 0.1f);
		Assert.Equal("run", animal.GetComponent<Animation>().playing);
		Run("wait 14");
		Assert.InRange(Vector3.Distance(animal.transform.position, new Vector3(66, 0, 82)), 0, 20);
	}

	[Fact]
	public void DinosaurLevelsGetTheirDinosaursTimeAndMusic() {
		int[] counts = { 3, 5, 7, 12, 15 };
		float[] times = { 80, 100, 120, 150, 180 };
		for (int scene = 2; scene <= 6; scene++) {
			Start(true, "load " + scene, "wait 0");
			Assert.Equal(counts[scene - 2], Animals.Length);
			Assert.All(Animals, a => Assert.Matches(@"^Dino[1-6]\(Clone\)$", a.name));
			// Dinosaurs sit exactly on their spawn points, while bears start shifted from theirs.
			Assert.Equal(GameObject.Find("SpawnPoint_2").transform.position, Animals[1].transform.position);
			Assert.Equal(times[scene - 2], GameObject.Find("DinoMaster").GetComponent<DinoMaster>().totaltime, 1);
		}
		PlayerPrefs.SetString("MusicOn", "False");
		Run("load 2", "wait 0");
		Assert.False(GameObject.Find("DinoMaster").GetComponent<AudioSource>().enabled);
	}

	[Fact]
	public void AllSixDinosaursCanBePicked() {
		Start(true);
		HashSet<string> seen = new HashSet<string>();
		// The dinosaur that spawns is random, so scene 6 is loaded up to ten times until a Dino6
		// appears.
		for (int i = 0; i < 10 && !seen.Contains("Dino6(Clone)"); i++) {
			Run("load 6", "wait 0");
			seen.UnionWith(Animals.Select(a => a.name));
		}
		Assert.Contains("Dino6(Clone)", seen);
	}

	[Fact]
	public void DinosaurPauseShowsOneAdPerSceneLoadAndHidesThePlayer() {
		Assert.Contains("texture (0, 0, 180, 38) wlktext", Start(true, "load 2", "wait 0"));
		TouchController touch = GameObject.FindGameObjectWithTag("CF-FPP").GetComponent<TouchController>();
		string shown = Run(Click("pauseStyle"), "wait 0");
		// The first pause after a scene load shows one ad and hides the player and its touch
		// controls until resume. A second pause in the same scene shows no ad.
		Assert.Single(Regex.Matches(shown, "ad Unity Ads"));
		Assert.Contains("pauseBGText", shown);
		Assert.DoesNotContain("wlktext", Run("wait 0"));
		Assert.Null(GameObject.Find("Player"));
		Assert.False(touch.enabled);
		Run(Click("ResumeStyle"), "wait 0");
		Assert.NotNull(GameObject.Find("Player"));
		Assert.True(touch.enabled);
		Assert.DoesNotContain("ad ", Run(Click("pauseStyle"), "wait 0"));
		Assert.Contains("load 2 2", Run(Click("RestartStyel")));
		Run("wait 0");
		Assert.Contains("ad Unity Ads", Run(Click("pauseStyle"), "wait 0"));
		Assert.Contains("load 0 0", Run(Click("MainMenuStyel")));
	}

	[Fact]
	public void DinosaurQuitDialogMutesAndNoCloses() {
		Start(true);
		PlayerPrefs.SetString("MusicOn", "True");
		Run("load 2", "wait 0");
		// Shooting one of the three dinosaurs leaves two. The dialog turns the master's sound off,
		// and No turns it back on without loading.
		Run("shoot", "wait 0");
		Assert.Contains("EscapeBGText", Run("key Escape"));
		Assert.False(GameObject.Find("DinoMaster").GetComponent<AudioSource>().enabled);
		Assert.DoesNotContain("load ", Run(Click("noStyle")));
		Assert.Contains("wlktext", Run("wait 0"));
		Assert.Equal(2, Animals.Length);
		Assert.True(GameObject.Find("DinoMaster").GetComponent<AudioSource>().enabled);
		Run("key Escape");
		Assert.Contains("quit", Run(Click("YesStyel")));
	}

	[Fact]
	public void DinosaurLevelEndsWhenClearedOrOutOfTime() {
		Start(true, "load 2", "wait 0");
		ShootAll();
		Assert.DoesNotContain("wlktext", Run("wait 0"));
		Assert.True(End.Complt);
		Assert.False(End.GameOver);
		Start(true, "load 2", "wait 0");
		// Scene 2 has 80 seconds, and the end comes once less than 1 second is left, so between 78
		// and 80 seconds in.
		Assert.Contains("wlktext", Run("wait 78"));
		Assert.DoesNotContain("wlktext", Run("wait 2"));
		Assert.True(End.GameOver);
	}

	[Fact]
	public void SpawnPointsAreMarkedWithYellowSpheres() {
		string shown = Level(2, "2");
		Assert.Contains("gizmo sphere at (30.0, 0.0, 100.0) radius 1 RGBA(1.000, 0.920, 0.016, 1.000)", shown);
	}
}
