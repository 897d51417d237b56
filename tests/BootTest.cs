/*
 * Boots the player from its default first scene and checks what boot writes to PlayerPrefs and
 * which scene follows: the tutorial on a first run, the main menu once a run has saved prefs.
 */
using UnityEngine;
using Xunit;

public class BootTest : GameTest
{
	[Fact]
	public void FirstRunShowsSplashSetsUpPrefsAndLoadsTheTutorial()
	{
		Host.Start();
		Host.Frame();
		Assert.Contains("<splash>", Host.Screen);
		Assert.True(PlayerPrefs.GetInt("installed", -1) > 20200000);
		Assert.StartsWith("English-Android-", PlayerPrefs.GetString("user"));
		Assert.Contains("log: flurry: user " + PlayerPrefs.GetString("user"), Host.log);
		Assert.True(PlayerPrefs.HasKey("0") && PlayerPrefs.HasKey("1") && !PlayerPrefs.HasKey("2"));
		Assert.Equal("1", PlayerPrefs.GetString("playing"));
		// The init scene must hand over within 1.1 s of game time.
		Until(() => Application.loadedLevelName != "init", 1.1f);
		Assert.Equal("tutorial", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("numplays"));
	}

	[Fact]
	public void NextRunAppliesSavedSettingsAndLoadsTheMainMenu()
	{
		Host.Start();
		PlayerPrefs.SetInt("sound", 0);
		PlayerPrefs.SetInt("fps", 1);
		PlayerPrefs.SetInt("bulletcam", 0);
		PlayerPrefs.SetFloat("sensitivity", 6f);
		Until(() => Application.loadedLevelName == "tutorial");
		string user = PlayerPrefs.GetString("user");

		// The second Host.Start reads the prefs saved above; the 6 set for sensitivity is expected
		// back as 4.
		Host.Start();
		Assert.True(AudioListener.pause);
		Assert.Equal(0f, AudioListener.volume);
		Assert.False(GameManager.isSoundOn);
		Assert.True(GameManager.isMute);
		Assert.True(LevelInfo.fps);
		Assert.False(LevelInfo.bulletCam);
		Assert.Equal(4f, LevelInfo.sensitivity);
		Assert.Equal(4f, PlayerPrefs.GetFloat("sensitivity"));
		Assert.Equal(user, PlayerPrefs.GetString("user"));
		Until(() => Application.loadedLevelName != "init");
		Assert.Equal("mainmenu", Application.loadedLevelName);
		// numplays counts each boot: 1 after the first, 2 here.
		Assert.Equal(2, PlayerPrefs.GetInt("numplays"));
	}
}
