/*
 * Plays the level scenes through the GameTest helpers and checks gun setup, shooting, the headshot
 * bar, surprise crates, each level type's end rule, portals and the player's death. Several tests
 * skip the play that would cause an event and send Headshot, ZombieKilled, CivvieGoal or
 * CivvieDown to the Manager object themselves. Results are read from LevelInfo, static game fields
 * such as GunScript.bullets, TouchLook.frozen and Time.timeScale, screen text, sounds and the log.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTest : GameTest
{
	static Camera MainCam { get { return PlayerWeapons.mainCam.camera; } }

	[Fact]
	public void LevelStartAttachesTheChosenGunsAndUnfreezesThePlayer()
	{
		// Set before the start so the level is seen clearing it.
		TouchLook.frozen = true;
		Start("level1", "playing", "1", "gunsforlevel", "0,2");
		GameObject[] guns = Find("WeaponCamera").GetComponent<PlayerWeapons>().weapons;
		// gunsforlevel "0,2" attaches Pistol then Rifle under Guns, only the first active; W swaps
		// them.
		Assert.Equal(new[] { "Pistol(Clone)", "Rifle(Clone)" }, guns.Select(g => g.name));
		Assert.True(guns.All(g => g.transform.parent == Find("Guns").transform));
		Assert.True(guns[0].active && !guns[1].active);
		Assert.False(TouchLook.frozen);
		Assert.Equal(0, GunScript.bullets);
		Assert.Equal("1", Info.level);
		Assert.Contains("log: flurry: event Started Level level1", Host.log);
		Assert.True(Shows("[A]") && Shows("[Z]") && Shows("Pistol shots 0"));
		Host.Click("W");
		Assert.True(guns[1].active && !guns[0].active);

		Start("level1", "gunsforlevel", "3");
		Assert.False(Shows("[W]"));
		Assert.True(Shows("Sniper shots 0"));
	}

	[Fact]
	public void ShootingAZombieHitsItCountsHeadshotsAndItsLastHitPointKillsIt()
	{
		// With the bullet cam off, the killing headshot slows time to 0.2, not the 0.0005 of the
		// bullet cam, and time is back to 1 within 1.1 s.
		LevelInfo.bulletCam = false;
		Start("level1", "playing", "1");
		GameObject zombie = Spawned(15f, "zombie(Clone)");
		Shoot("zombie(Clone)");
		Assert.Equal(1, GunScript.bullets);
		Host.Frame();
		Assert.True(zombie.animation.IsPlaying("zhit1") || zombie.animation.IsPlaying("zhit2"));
		Assert.Equal(0, Info.headshots);
		// Only the head counts a headshot, and it earns 1 cash.
		Shoot("head");
		Assert.Equal(1, Info.headshots);
		Assert.Equal(1, Info.cash);
		Shoot("head");
		Assert.Equal(0.2f, Time.timeScale);
		Host.Frame();
		Assert.Equal(1, Info.killed);
		Assert.True(zombie.animation.IsPlaying("zfallToFace") || zombie.animation.IsPlaying("zfallBack"));
		Assert.Null(zombie.GetComponent<Collider>());
		Host.Run(1.1f);
		Assert.Equal(1f, Time.timeScale);
		Host.Run(12f);
		Assert.True(zombie == null);
	}

	[Fact]
	public void TheBulletCamFollowsAKillingHeadshotThenRestoresTheView()
	{
		Start("level1", "playing", "1", "gunsforlevel", "3");
		GameObject zombie = Spawned(15f, "zombie(Clone)");
		Shoot("head");
		Assert.Equal(0.0005f, Time.timeScale);
		Assert.False(MainCam.enabled);
		Host.Frame();
		Assert.Contains("<headshotbg>", Host.Screen);
		Assert.DoesNotContain("<scope>", Host.Screen);
		Until(() => Info.killed == 1, 5f);
		Assert.Contains("headshot", Host.sounds);
		Assert.NotNull(Find("blood(Clone)"));
		Assert.NotNull(Find("decal1"));
		Until(() => Time.timeScale == 1f, 5f);
		Assert.True(MainCam.enabled);
		Assert.Equal(60f, MainCam.fieldOfView);
		Host.Frame();
		Assert.Contains("<scope>", Host.Screen);
	}

	[Fact]
	public void AFullHeadshotBarUnlocksTheGunOrGivesTwoPoints()
	{
		Start("level1", "playing", "1", "unlock", 3);
		// Five headshots fill the bar; with unlock 3 it gives gun 3, the Sniper, making guns
		// "0,1,3".
		for (int i = 0; i < 5; i++) Find("Manager").SendMessage("Headshot", new HeadshotInfo());
		Host.Run(0.6f);
		Assert.True(Shows("Sniper Unlocked <unlock>"));
		Assert.Equal("0,1,3", PlayerPrefs.GetString("guns"));

		// Without an unlock key a full bar gives Score +2, gone after 5 s more.
		PlayerPrefs.DeleteKey("unlock");
		Start("level1", "playing", "1");
		for (int i = 0; i < 5; i++) Find("Manager").SendMessage("Headshot", new HeadshotInfo());
		Host.Run(0.6f);
		Assert.True(Shows("Score +2"));
		Host.Run(5f);
		Assert.False(Shows("Score +2"));
	}

	[Fact]
	public void OldHeadshotsFadeFromTheBar()
	{
		Start("level1", "playing", "1");
		GameObject manager = Find("Manager");
		// Headshots aged 50, 37.5 and 10 s, the last doubled, are expected to leave a bar score of
		// 50, rounded to whole numbers.
		manager.SendMessage("Headshot", new HeadshotInfo { time = Time.time - 50f });
		manager.SendMessage("Headshot", new HeadshotInfo { time = Time.time - 37.5f });
		manager.SendMessage("Headshot", new HeadshotInfo { time = Time.time - 10f, headshotMultiplier = 2f });
		Host.Frame();
		Assert.Equal(50f, Info.headshotScore, 0);
	}

	[Fact]
	public void ASurpriseCrateGivesItsSurpriseOnceThenGoes()
	{
		Start("level1", "playing", "1");
		// Fewer than four of crate0 to crate3 are in the scene; the test shoots the first present
		// one twice.
		string[] crates = Enumerable.Range(0, 4).Select(i => "crate" + i).Where(n => Find(n) != null).ToArray();
		Assert.True(crates.Length < 4);
		Shoot(crates[0]);
		Shoot(crates[0]);
		Host.Run(0.6f);
		Assert.True(Shows("Score +2"));
		Host.Run(5f);
		Assert.Null(Find(crates[0]));
	}

	[Fact]
	public void KillingEnoughZombiesCompletesTheLevel()
	{
		// One headshot, one shot fired and five kills give a score of 404 saved under key "1",
		// create key "2" and raise cash from 4 to 5.
		Start("level1", "playing", "1", "user", "u2", "numplays", 3, "cash", 4);
		Find("Manager").SendMessage("Headshot", new HeadshotInfo());
		Host.Click("A");
		for (int i = 0; i < 5; i++) Find("Manager").SendMessage("ZombieKilled");
		Host.Frame();
		Assert.True(Shows("LEVEL COMPLETE") && Shows("Kills\t\t\t\t\t\t\t5") && Shows("Shots\t\t\t\t\t\t1") && Shows("Score\t\t\t\t\t\t404%"));
		Assert.Equal(404, PlayerPrefs.GetInt("1"));
		Assert.True(PlayerPrefs.HasKey("2"));
		Assert.Equal(5, PlayerPrefs.GetInt("cash"));
		Assert.True(PlayerPrefs.HasKey("acheivement_headhsot") && PlayerPrefs.HasKey("acheivement_levelcomplete"));
		Assert.Contains("log: take off!!!", Host.log);
		Assert.True(AdBanner.showing);
		// After completion time runs at 0.05 and the pause button is hidden.
		Assert.Equal(0.05f, Time.timeScale);
		Assert.False(Shows("[<pause>]"));
		// TRY AGAIN reloads level1, so its scene line is logged twice; a second completion's OK
		// goes to the main menu.
		Host.Click("TRY AGAIN");
		Host.Frame();
		Assert.Equal(2, Host.log.Count(l => l == "scene: level1"));
		for (int i = 0; i < 5; i++) Find("Manager").SendMessage("ZombieKilled");
		Host.Frame();
		Host.Click("OK");
		Host.Frame();
		Assert.Equal("mainmenu", Application.loadedLevelName);
	}

	[Fact]
	public void EachLevelTypeEndsByItsOwnRule()
	{
		// level3 runs on a clock: 58 shows after 1 s and the level completes, listing misses, by
		// 60.5 s.
		Start("level3", "playing", "3");
		Host.Run(1f);
		Assert.True(Shows("time:\t 58"));
		Host.Run(59.5f);
		Assert.True(Shows("LEVEL COMPLETE") && Shows("Misses"));

		Start("level2", "playing", "2");
		Assert.True(Shows("0/3"));
		for (int i = 0; i < 3; i++) Find("Manager").SendMessage("CivvieGoal", Find("exit0"));
		Host.Frame();
		Assert.True(Shows("LEVEL COMPLETE"));

		Start("level5", "playing", "5");
		for (int i = 0; i < 20; i++) Find("Manager").SendMessage("ZombieKilled");
		Host.Run(1f);
		Assert.False(Info.levelOver);

		// Host.Start without the helper's frame, so toKill is zeroed before the level's first
		// update and an error is logged.
		Host.Start("level1");
		Info.toKill = 0;
		Host.Frame();
		Assert.Contains(Host.errors, e => e.Contains("KillNumZombies but toKill <= 0"));
	}

	[Fact]
	public void ShootingTheZombiesGetsLevel2sCivviesOutAndLeftAloneTheyDie()
	{
		Start("level2", "playing", "2");
		var evacuated = new System.Collections.Generic.HashSet<string>();
		// Every 1.5 s shoots at a zombie that still has a collider and gathers the evacuation
		// counters shown, failing after 120 s of game time.
		while (!Info.levelOver)
		{
			Assert.True(Time.time < 120, "timed out");
			Host.Run(1.5f);
			evacuated.UnionWith(Host.Screen.Where(s => s.EndsWith("/3")));
			GameObject zombie = Host.Objects.FirstOrDefault(g => g.name == "zombie(Clone)" && g.GetComponent<Collider>() != null);
			if (zombie == null) continue;
			GameObject.FindGameObjectWithTag("Player").transform.LookAt(zombie.transform);
			Host.Click("A");
		}
		Host.Frame();
		Assert.Equal(new[] { "0/3", "1/3", "2/3" }, evacuated.OrderBy(s => s));
		Assert.True(Shows("LEVEL COMPLETE") && Shows("Score"));
		Assert.True(PlayerPrefs.HasKey("2"));

		Start("level2", "playing", "2");
		Until(() => Info.levelOver, 120f);
		Host.Frame();
		Assert.True(Shows("EVAC FAILED"));
	}

	[Fact]
	public void TheShootingRangeCountsHitAndMissedTargets()
	{
		Start("level0", "playing", "0");
		Assert.Equal(10, Info.toKill);
		Assert.True(Shows("0/10"));
		// One shot at a target counts a kill and a headshot and removes it by the next frame; a
		// missed target takes the kill back within 30 s.
		GameObject target = Spawned(3f, "target(Clone)");
		Shoot("target(Clone)");
		Assert.Equal(1, Info.killed);
		Assert.Equal(1, Info.headshots);
		Host.Frame();
		Assert.True(target == null);
		Spawned(3f, "target(Clone)");
		Until(() => Info.killed == 0, 30f);
	}

	[Fact]
	public void ShootingAPortalFliesThePlayerThereAndEndsAiming()
	{
		Start("level5", "playing", "5");
		Transform player = Find("Player").transform;
		// The player starts at x -10, 0 or 10; zooming with Z sets a field of view of 20, and a
		// portal shot moves the player there and resets it to 60.
		Assert.Contains(player.position.x, new[] { -10f, 0f, 10f });
		Host.Click("Z");
		Assert.Equal(20f, MainCam.fieldOfView);
		Shoot("portal1");
		Assert.Equal(Find("portal1").transform.position, player.position);
		Assert.Contains("fly", Host.sounds);
		Assert.True(Find("portal1").transform.Find("Flare").GetComponent<ParticleSystem>().isPlaying);
		Assert.Equal(60f, MainCam.fieldOfView);

		Host.Click("Z");
		Shoot("portal0");
		Assert.Equal(Find("portal0").transform.position, player.position);
		Assert.Equal(2, Host.sounds.Count(s => s == "fly"));
		Assert.Equal(60f, MainCam.fieldOfView);
	}

	[Fact]
	public void ThePlayersDeathFreezesItFacesTheKillerAndFailsTheLevel()
	{
		Start("level2", "playing", "2");
		Transform killer = Find("exit1").transform;
		Find("Manager").SendMessage("CivvieDown", killer);
		Host.Frame();
		Assert.False(Shows("[A]") || Shows("Pistol shots"));
		Assert.True(TouchLook.frozen);
		Assert.True(Vector3.Distance(MainCam.transform.forward, (killer.position - MainCam.transform.position).normalized) < 0.01f);
		Assert.Equal(3f, MainCam.fieldOfView);
		Assert.False(Find("WeaponCamera").active);
		Assert.True(Shows("EVAC FAILED"));
		Assert.False(PlayerPrefs.HasKey("3"));
	}
}
