/*
 * Drives the menu scenes, the pause and link bars, the settings dialog, the info page and score
 * posting through the test host. Each test then checks the results in scene names, preferences,
 * opened URLs, screen text and logs. Start takes a scene name followed by key and value pairs,
 * which the later preference checks rely on. Host.Run and Host.Frame advance time, so the seconds
 * passed before each check mark the window in which a delayed load or dialog is expected.
 */
using System.Linq;
using System.Net.Http;
using UnityEngine;
using Xunit;

public class MenuTest : GameTest
{
	/// <summary>
	/// Returns the TextMesh on a named child of a board object such as level1.
	/// </summary>
	static TextMesh Text(string board, string name) { return Find(board).transform.Find(name).GetComponent<TextMesh>(); }

	[Fact]
	public void OpenBoardsShowTheirScoresAndTheWorldBestClosedOnesCantBeHit()
	{
		// Level 1 has score 0 and level 2 has 85, so the first board reads PLAY instead of 0% and
		// the second reads 85%. Level 3 has no entry and stays closed.
		Start("mainmenu", "1", 0, "2", 85);
		Assert.Equal("PLAY", Text("level1", "score").text);
		Assert.Equal("85%", Text("level2", "score").text);
		// The world best starts as ".." and changes later, so the test waits for the change and
		// then checks only the % ending.
		Assert.Contains("text level1/locked: ..", Host.log);
		UntilAnswered(() => Text("level1", "locked").text != "..");
		Assert.EndsWith("%", Text("level1", "locked").text);
		Assert.False(Find("level3").GetComponent<Collider>().enabled);
		Assert.False(Find("level3").transform.Find("score").gameObject.active);

		Shoot("level3");
		Host.Run(2f);
		Assert.Equal("mainmenu", Application.loadedLevelName);
		// The banner is forced on so the later check can see the board shot hide it.
		AdBanner.Show(true);
		Shoot("level2");
		// The level load falls between 1.4 and 1.6 seconds after the shot: the menu is still
		// loaded at 1.4 and the cutscene at 1.6. By then the board's level is saved under
		// "playing".
		Host.Run(1.4f);
		Assert.Equal("mainmenu", Application.loadedLevelName);
		Host.Run(0.2f);
		Assert.Equal("2", PlayerPrefs.GetString("playing"));
		Assert.False(AdBanner.showing);
		Assert.Equal("cutscene", Application.loadedLevelName);
	}

	[Fact]
	public void ThePlayerFacesTheLastLevelAndEveryThirdPlayAsksForARating()
	{
		// With level 2 played last, the player starts facing board level2 and "gunsforlevel" is
		// cleared. At numplays 3 the rate dialog appears between 1.9 and 2.1 seconds.
		Start("mainmenu", "playing", "2", "gunsforlevel", "0,1", "numplays", 3);
		Vector3 toBoard = (Find("level2").transform.position - Find("Player").transform.position).normalized;
		Assert.True(Vector3.Distance(Find("Player").transform.forward, toBoard) < 0.01f);
		Assert.False(PlayerPrefs.HasKey("gunsforlevel"));
		Host.Run(1.9f);
		Assert.False(Shows("Please rate our game."));
		Host.Run(0.2f);
		Assert.True(Shows("Please rate our game."));
		// Each answer stores its own "rate" value: Not Now 2, OK 1 plus a store URL, No Thanks 3.
		Host.Click("Not Now");
		Assert.Equal(2, PlayerPrefs.GetInt("rate"));
		Application.LoadLevel("mainmenu");
		Host.Run(3f);
		Assert.False(Shows("Please rate our game."));

		// Resetting ratenagged to 0 brings the dialog back after 2.1 seconds.
		Start("mainmenu", "ratenagged", 0);
		Host.Run(2.1f);
		Host.Click("OK");
		Assert.Equal(1, PlayerPrefs.GetInt("rate"));
		Assert.StartsWith("market://", Host.urls.Single());

		Start("mainmenu", "ratenagged", 0, "rate", 0);
		Host.Run(2.1f);
		Host.Click("No Thanks");
		Assert.Equal(3, PlayerPrefs.GetInt("rate"));
		// After No Thanks, the dialog stays away even with ratenagged back at 0.
		Start("mainmenu", "ratenagged", 0);
		Host.Run(2.1f);
		Assert.False(Shows("Please rate our game."));
	}

	[Fact]
	public void LeaderboardsShowWhenShotAndAPickedLevelLoadsWhenOpen()
	{
		Start("mainmenu", "1", 0);
		// The shot scores board opens its leaderboard by id. The first pick loads level1, while
		// the second pick leaves the menu in place.
		Shoot("scores2");
		Assert.Equal("W22", Leaderboard.showing);
		Program.Command("pick", "W2u");
		Assert.Equal("level1", Application.loadedLevelName);
		Program.Command("pick", "WTS");
		Assert.Equal("mainmenu", Application.loadedLevelName);
	}

	[Fact]
	public void TitleInstructionsAndTheRateObjectFollowTheNumberOfPlays()
	{
		// numplays decides the menu dressing: on play 1 the instructions show and no rate object
		// exists, and by play 5 the instructions are gone and the rate object turns.
		Start("mainmenu", "numplays", 1);
		Assert.True(Shows("GAME") && Shows("ZOMBIE"));
		Assert.True(Find("instructions").active);
		Assert.Null(Find("rate"));

		Start("mainmenu", "numplays", 5);
		Assert.False(Find("instructions").active);
		Quaternion before = Find("rate").transform.rotation;
		Host.Run(0.5f);
		Assert.True(Quaternion.Angle(before, Find("rate").transform.rotation) > 10);
		// The store opens between 2.9 and 3.1 seconds after the rate object is shot.
		Shoot("rate");
		Host.Run(2.9f);
		Assert.Empty(Host.urls);
		Host.Run(0.2f);
		Assert.StartsWith("market://", Host.urls.Single());
	}

	[Fact]
	public void TheOlderMenusLoadTheirLevels()
	{
		Start("menu3");
		// menu3 lists eight level buttons; a drag turns the ring and a tap at 275,240 loads level
		// index 2.
		Assert.Equal(8, Host.Screen.Count(s => s.StartsWith("[<level")));
		Quaternion before = Find("ring").transform.rotation;
		Program.Command("drag", "400 240 50 0");
		Assert.True(Quaternion.Angle(before, Find("ring").transform.rotation) > 1);
		Program.Command("tap", "275 240");
		Assert.Equal(2, Application.loadedLevel);

		Start("menu1");
		// A click 45 pixels above the bottom of menu1 sets touch sensitivity to 6.5. The level
		// buttons load their index after one frame.
		Host.ClickAt(500, Screen.height - 45);
		Assert.Equal(6.5f, LevelInfo.touchSensitivity, 2);
		Host.Click("Level 3");
		Host.Frame();
		Assert.Equal(3, Application.loadedLevel);

		Start("menu2");
		Host.Click("Level 1");
		Assert.Equal(1, Application.loadedLevel);

		// A finger that stops after a drag stops the ring.
		Start("menu3");
		Host.Touch(new[] { new Touch { position = new Vector2(400, 240), phase = TouchPhase.Began } });
		Host.Touch(new[] { new Touch { position = new Vector2(450, 240), deltaPosition = new Vector2(50, 0), phase = TouchPhase.Moved } });
		// Only a Began and a Moved touch are sent, so during the next half second the ring must
		// not turn.
		Host.Frame();
		before = Find("ring").transform.rotation;
		Host.Run(0.5f);
		Assert.Equal(0f, Quaternion.Angle(before, Find("ring").transform.rotation), 2);
	}

	[Fact]
	public void TheSettingsBarPausesAndReturns()
	{
		Start("mainmenu", "numplays", 3);
		Host.Click("pause");
		// The pause takes effect within 0.6 seconds: time stops, the overlay shows, the gray cover
		// spans the screen, and the A, Z buttons and banner hide. Play undoes this at once, and
		// the buttons return after one frame.
		Host.Run(0.6f);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Find("paused").GetComponent<GUITexture>().enabled);
		Assert.Equal(Screen.width, Find("gray").GetComponent<GUITexture>().pixelInset.width);
		Assert.False(Shows("[A]") || Shows("[Z]"));
		Assert.False(AdBanner.showing);
		Host.Click("play");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Find("paused").GetComponent<GUITexture>().enabled);
		Assert.Equal(0f, Find("gray").GetComponent<GUITexture>().pixelInset.width);
		Host.Frame();
		Assert.True(Shows("[A]") && !Shows("[W]"));
		Assert.True(AdBanner.showing);

		// At numplays 2 the banner stays hidden after play, and a quick pause and play leaves time
		// running.
		Start("mainmenu", "numplays", 2);
		AdBanner.Show(true);
		Host.Click("pause");
		Host.Click("play");
		Assert.False(AdBanner.showing);
		Host.Run(0.6f);
		Assert.Equal(1f, Time.timeScale);

		// A scene without the paused overlay.
		Host.build = name => { Scenes.Build(name); GameObject.Find("paused").name = "overlay"; };
		// The finally restores Scenes.Build for later tests even if Start throws.
		try { Start("mainmenu"); } finally { Host.build = Scenes.Build; }
		Host.Click("pause");
		Host.Run(0.6f);
		Assert.Equal(0f, Time.timeScale);
		Host.Click("play");
		Assert.Equal(1f, Time.timeScale);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void TheSettingsDialogSavesAndAppliesItsValues()
	{
		Start("mainmenu");
		Host.Click("pause");
		Host.Click("settings");
		// Both toggles flip from their defaults. The slider starts at 2.50 in a 0.5 to 4 range,
		// and the click at 455,237 moves it to about 2.2 to 2.3.
		Host.Click("Show Frames Per Second");
		Host.Click("BulletCam on Headshot");
		Host.Frame();
		Assert.Contains("[x] Show Frames Per Second", Host.Screen);
		Assert.Contains("slider 2.50 (0.5-4)", Host.Screen);
		Host.ClickAt(455, 237);
		// OK saves fps, bulletcam and sensitivity and applies them at once to TouchLook, GunScript
		// and the fps text.
		Host.Click("OK");
		Assert.Equal(1, PlayerPrefs.GetInt("fps"));
		Assert.Equal(0, PlayerPrefs.GetInt("bulletcam"));
		Assert.InRange(PlayerPrefs.GetFloat("sensitivity"), 2.2f, 2.3f);
		Assert.Equal(PlayerPrefs.GetFloat("sensitivity"), TouchLook.sensitivity);
		Assert.False(GunScript.bulletCam);
		Assert.True(Find("fps").GetComponent<GUIText>().enabled);

		Host.Click("settings");
		Host.Click("Tutorial");
		Host.Frame();
		Assert.Equal("tutorial", Application.loadedLevelName);
	}

	[Fact]
	public void TheBarsOtherButtonsOpenInfoTheStoreMuteAndLeave()
	{
		Start("mainmenu");
		Host.Click("pause");
		Host.Click("star");
		Assert.StartsWith("market://", Host.urls.Single());
		// Muting sets both GameManager.isSoundOn and AudioListener.pause and saves sound as 0.
		Host.Click("soundon");
		Assert.False(GameManager.isSoundOn);
		Assert.True(AudioListener.pause);
		Assert.Equal(0, PlayerPrefs.GetInt("sound"));
		Host.Click("soundoff");
		Assert.True(GameManager.isSoundOn && !AudioListener.pause);
		// Info loads its scene with a delay: the menu is still loaded at 0.25 seconds and the info
		// scene by 0.35.
		Host.Click("info");
		Host.Run(0.25f);
		Assert.Equal("mainmenu", Application.loadedLevelName);
		Host.Run(0.1f);
		Assert.Equal("info", Application.loadedLevelName);

		Start("mainmenu");
		Host.Click("pause");
		Host.Run(0.3f);
		Host.Click("info");
		Host.Run(0.4f);
		Assert.Equal("info", Application.loadedLevelName);

		Start("mainmenu");
		Host.Click("pause");
		Host.Click("exit");
		Assert.True(Host.quit);

		Start("level1");
		Host.Click("pause");
		// Restart reloads the same scene, seen as a second "scene: level1" log line.
		Host.Click("restart");
		Host.Frame();
		Assert.Equal("scene: level1", Host.log.Last(l => l.StartsWith("scene:")));
		Assert.Equal(2, Host.log.Count(l => l == "scene: level1"));
		Host.Click("pause");
		Host.Click("back");
		Host.Frame();
		Assert.Equal("mainmenu", Application.loadedLevelName);
	}

	[Fact]
	public void TheInLevelSettingAndLinkBarsWork()
	{
		// In the info scene the bar pauses time within 0.6 seconds of opening, and soundon mutes
		// and resumes time.
		Start("info");
		Host.Click("closed");
		Host.Run(0.6f);
		Assert.Equal(0f, Time.timeScale);
		Host.Click("store");
		Assert.StartsWith("market://", Host.urls.Last());
		Host.Click("soundon");
		Assert.True(GameManager.isMute);
		Assert.Equal(1f, Time.timeScale);
		Host.Click("closed");
		Host.Run(0.6f);
		// Home loads level index 1 between 1.9 and 2.1 seconds after the press.
		Host.Click("home");
		Host.Run(1.9f);
		Assert.Equal("info", Application.loadedLevelName);
		Host.Run(0.2f);
		Assert.Equal(1, Application.loadedLevel);

		Start("info");
		Host.Click("links");
		Host.Click("facebook");
		Host.Click("twitter");
		Assert.Equal(new[] { "http://www.facebook.com", "http://www.tweeter.com" }, Host.urls);
		Host.Click("closed");
		Host.Run(0.6f);
		Host.Click("restart");
		Host.Run(2.1f);
		Assert.Equal(2, Host.log.Count(l => l == "scene: info"));

		// The bar closed, unmuted (the first case muted) or left within the half second before its pause.
		Start("info");
		foreach (string button in new[] { "open", "soundoff" })
		{
			Host.Click("closed");
			Host.Click(button);
			Host.Run(0.6f);
			Assert.Equal(1f, Time.timeScale);
		}
		// Restart pressed right after opening still reloads the scene once more.
		Host.Click("closed");
		Host.Click("restart");
		Host.Run(2.1f);
		Assert.Equal(2, Host.log.Count(l => l == "scene: info"));
	}

	[Fact]
	public void TheInfoPageLinksAndGoesBackAndLogsToAnalytics()
	{
		// Opening info logs an analytics event and page view, and pausing the host ends the
		// session as the last log line.
		Start("info");
		Assert.True(Shows("A zombie sniper game"));
		Assert.Contains("log: flurry: event Show Info page", Host.log);
		Assert.Contains("log: flurry: page view", Host.log);
		Host.Click("Rate Game");
		Host.Click("Feedback");
		Assert.StartsWith("market://", Host.urls[0]);
		Assert.StartsWith("https://docs.google.com/", Host.urls[1]);
		Host.Pause(true);
		Assert.Equal("log: flurry: end session", Host.log.Last());
		Host.Click("Back");
		Assert.Equal("mainmenu", Application.loadedLevelName);
	}

	[Fact]
	public void FramesPerSecondShowWhenSwitchedOn()
	{
		// The static switch is set before the scene starts. Over the host's frames the text reads
		// 60.00 FPS in green, and SetFPS false hides it.
		LevelInfo.fps = true;
		Start("level1");
		Host.Run(0.6f);
		GUIText text = Find("fps").GetComponent<GUIText>();
		Assert.Equal("60.00 FPS", text.text);
		Assert.Equal(Color.green.g, text.material.color.g);
		Find("fps").SendMessage("SetFPS", false);
		Assert.False(text.enabled);
	}

	[Fact]
	public void BackLeavesALevelForTheMenuAndQuitsFromTheMenuOnceASecond()
	{
		// Escape leaves a level for the menu. In the menu the first Escape does not quit, and one
		// a second later does.
		Start("level1");
		Host.Key(KeyCode.Escape);
		Host.Frame();
		Assert.Equal("mainmenu", Application.loadedLevelName);
		Host.Key(KeyCode.Escape);
		Assert.False(Host.quit);
		Host.Run(1f);
		Host.Key(KeyCode.Escape);
		Assert.True(Host.quit);
	}

	[Fact]
	public void ScoresArePostedToTheServerAndKeptWhenThePostFails()
	{
		Start("mainmenu", "user", "u1");
		DataMate dataMate = Find("Manager").GetComponent<DataMate>();
		var http = new HttpClient(new HttpClientHandler { Proxy = new System.Net.WebProxy("http://127.0.0.1:" + server.Port) });
		// A score of 77 for level 4 reaches the server through the local proxy, so no unsaved_4
		// copy remains.
		dataMate.PostScore("u1", 77, 4);
		UntilAnswered(() => http.GetStringAsync("http://www.scores.example/apps/elitesniper/score.php").Result.Contains("4,77"));
		Assert.False(PlayerPrefs.HasKey("unsaved_4"));

		int port = server.Port;
		// With the server stopped, the failed post keeps 66 under unsaved_5. The server restarts
		// on the same port so the proxy address still works.
		server.Stop();
		dataMate.PostScore("u1", 66, 5);
		UntilAnswered(() => PlayerPrefs.HasKey("unsaved_5"));
		Assert.Equal(66, PlayerPrefs.GetInt("unsaved_5"));
		server = new ScoreServer(port);

		PlayerPrefs.Save();
		// Starting a level resends the kept score and deletes unsaved_5 once the server has it.
		Host.Start("level1");
		UntilAnswered(() => http.GetStringAsync("http://www.scores.example/apps/elitesniper/score.php").Result.Contains("5,66"));
		Assert.False(PlayerPrefs.HasKey("unsaved_5"));
	}
}
