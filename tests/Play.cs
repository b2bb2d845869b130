using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using VoxelBusters.NativePlugins;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A run of the player for one test: its own empty prefs folder, fresh service stand-ins, the
/// player's scene and commands.
/// </summary>
public class Play {

	public Scene scene;
	public StringWriter output = new StringWriter();
	public StringWriter log = new StringWriter();
	protected Commands commands;

	public Play(int width = 1080, int height = 1920, Action<Play> beforeStart = null) {
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "juggler-tests", Guid.NewGuid().ToString());
		PlayerPrefs.DeleteAll();
		FakeStore.approve = false;
		Advertisement.noFill = false;
		Advertisement.shownPlacements.Clear();
		Advertisement.metaData.Clear();
		Social.bestScores.Clear();
		Social.achievements.Clear();
		AppLovin.trackedEvents.Clear();
		NPBinding.NotificationService.scheduledNotifications.Clear();
		NPBinding.Utility.RateMyApp.timesShown = 0;
		Application.systemLanguage = SystemLanguage.English;
		UnityEngine.Random.InitState(7);
		Console.SetError(log);
		if (beforeStart != null) {
			beforeStart(this);
		}
		start(width, height);
	}

	public void start(int width = 1080, int height = 1920) {
		scene = Scene.load(width, height);
		commands = new Commands(scene, output);
	}

	/// <summary>
	/// Quits, then starts the player again on the same prefs.
	/// </summary>
	public void restart() {
		run("quit");
		start();
	}

	public GameEngine engine { get { return scene.engine; } }
	public GUIController gui { get { return engine.guiController; } }
	public Environment env { get { return engine.getEnvironment(); } }
	public PlayerVals vals { get { return engine.playerVals; } }
	public GameScreen screen { get { return gui.getCurrentScreen(); } }
	public int stars { get { return vals.getTotalCoins(); } }

	public void run(params string[] lines) {
		foreach (string line in lines) {
			commands.execute(line);
		}
	}

	public string show() {
		output.GetStringBuilder().Clear();
		run("show");
		return output.ToString();
	}

	public static void setPref(string key, int value) {
		PlayerPrefs.SetInt(key, value);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Starts level n (from 1) from the map.
	/// </summary>
	public void startLevel(int n) {
		run("press GameEngine.handleStart", "press LevelButton#" + (n - 1) + ".onButtonPressed");
	}

	/// <summary>
	/// Plays as a player would: clicks the side where a ball waits, until the condition holds or the
	/// time runs out.
	/// </summary>
	public void playUntil(Func<bool> done, float seconds = 120f) {
		for (int i = 0; i < seconds * 60 && !done(); i++) {
			Ball waiting = env.currentBalls.Find(b => b != null && (b.currentState == BallState.LEFT || b.currentState == BallState.RIGHT));
			run(waiting == null ? "wait 0.0167" : waiting.currentState == BallState.LEFT ? "left" : "right");
		}
		Assert.True(done(), "the condition was not reached in play");
	}

	/// <summary>
	/// Runs frames until the condition holds or the time runs out; true when it held.
	/// </summary>
	public bool waitUntil(Func<bool> done, float seconds) {
		for (int i = 0; i < seconds * 60 && !done(); i++) {
			Engine.frame();
		}
		return done();
	}
}
