using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays on a fresh data folder, with the score server stand-in on loopback behind http_proxy.
public abstract class GameTest : IDisposable
{
	protected static ScoreServer server;
	protected readonly string data;

	static GameTest()
	{
		server = new ScoreServer(0);
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + server.Port);
		Host.scenes = Scenes.Names;
		Host.build = Scenes.Build;
		Host.output = line => { };
	}

	protected GameTest()
	{
		data = Path.Combine(Path.GetTempPath(), "zs-test-" + Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", data);
		Host.Reset();
		AudioListener.pause = false;
		AudioListener.volume = 1;
		GameManager.isSoundOn = true;
		GameManager.isMute = false;
		LevelInfo.bulletCam = true;
		LevelInfo.fps = false;
		LevelInfo.sensitivity = 2.5f;
		LevelInfo.lastCivvieName = null;
		UnityEngine.Random.InitState(1);
	}

	public void Dispose()
	{
		Time.timeScale = 1;
		if (Directory.Exists(data)) Directory.Delete(data, true);
	}

	// Starts the player on the scene with the prefs given, as saved by an earlier run.
	protected static void Start(string scene, params object[] prefs)
	{
		for (int i = 0; i < prefs.Length; i += 2)
		{
			if (prefs[i + 1] is int) PlayerPrefs.SetInt((string)prefs[i], (int)prefs[i + 1]);
			else if (prefs[i + 1] is float) PlayerPrefs.SetFloat((string)prefs[i], (float)prefs[i + 1]);
			else PlayerPrefs.SetString((string)prefs[i], (string)prefs[i + 1]);
		}
		PlayerPrefs.Save();
		Host.Start(scene);
		Host.Frame();
	}

	// Runs frames until the condition holds, failing after the given seconds of game time.
	protected static void Until(Func<bool> condition, float seconds = 10f)
	{
		float end = Time.realtimeSinceStartup + seconds;
		while (!condition())
		{
			Assert.True(Time.realtimeSinceStartup < end, "timed out");
			Host.Frame();
		}
	}

	// Runs frames until the condition holds, failing after the given seconds of wall time: for network answers.
	protected static void UntilAnswered(Func<bool> condition, int seconds = 10)
	{
		var watch = System.Diagnostics.Stopwatch.StartNew();
		while (!condition())
		{
			Assert.True(watch.Elapsed.TotalSeconds < seconds, "no answer");
			Host.Frame();
			System.Threading.Thread.Sleep(1);
		}
	}

	protected static LevelInfo Info { get { return Find("Manager").GetComponent<LevelInfo>(); } }

	// Runs frames until an object of one of the names is in the scene, and gives it.
	protected static GameObject Spawned(float seconds, params string[] names)
	{
		Until(() => names.Any(n => Find(n) != null), seconds);
		return names.Select(Find).First(g => g != null);
	}

	protected static bool Shows(string text) { return Host.Screen.Any(s => s.Contains(text)); }
	protected static GameObject Find(string name) { return Host.Objects.FirstOrDefault(g => g.name == name); }

	// Turns the player to the object and fires the gun.
	protected static void Shoot(string name)
	{
		GameObject.FindGameObjectWithTag("Player").transform.LookAt(Find(name).transform);
		Host.Click("A");
	}
}
