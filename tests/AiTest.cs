/*
 * Checks how zombies, civvies and snipers behave by running levels frame by frame on Host through
 * the GameTest helpers. Each test starts a scene with its level number saved as the playing pref,
 * waits with Until or Spawned for objects to appear, then pokes them with SendMessage, Shoot or
 * direct field writes. Results are read from the Manager's LevelInfo, object animations and
 * components, and the sounds, log and errors Host collects.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class AiTest : GameTest
{
	// Builds the level as played from the menu, with one of its objects switched off before it starts.
	static void StartWithout(string scene, string off)
	{
		// Substring(5) drops the five letters of "level", so "level6" saves "6" as the playing
		// pref.
		PlayerPrefs.SetString("playing", scene.Substring(5));
		PlayerPrefs.Save();
		Host.Start(scene);
		// Switched off right after Host.Start, before this helper runs any frame.
		if (off != null) Find(off).SetActive(false);
	}

	[Fact]
	public void ZombiesComeWithinTheLimitScaledAndSpedByTheLevel()
	{
		StartWithout("level6", null);
		Info.zombieScale = 1.5f;
		Info.speedModifier = 2f;
		Info.arrivalModifier = 0.5f;
		int most = 0;
		Until(() =>
		{
			// Counts the clones with a ZombieBehaviour present this frame and keeps the largest
			// count seen while waiting up to 60 s for the monster.
			most = Mathf.FloorToInt(Mathf.Max(most, Host.Objects.Count(g => g.name.EndsWith("(Clone)") && g.GetComponent<ZombieBehaviour>() != null)));
			return Find("monster(Clone)") != null;
		}, 60f);
		Assert.InRange(most, 1, 3);
		GameObject zombie = Find("monster(Clone)");
		// These expectations go with the modifiers set above: x scale 3 with zombieScale 1.5,
		// arrival 0.4 with arrivalModifier 0.5, and speed 4 after Speed(1) with speedModifier 2.
		Assert.Equal(3f, zombie.transform.localScale.x, 3);
		Assert.Same(Find("PathGrid").GetComponent<PathManagerComponent>(), zombie.GetComponent<PathAgentComponent>().PathManager);
		Assert.Equal(0.4f, zombie.GetComponent<Interaction_Chase>().arrival, 3);
		zombie.BroadcastMessage("Speed", 1f);
		Assert.Equal(4f, zombie.GetComponent<SteeringAgentComponent>().CurrentSpeed, 3);

		StartWithout("level1", null);
		// With levelOver set at once, twenty seconds of level1 must pass without a zombie
		// spawning.
		Info.levelOver = true;
		Host.Run(20f);
		Assert.Null(Find("zombie(Clone)"));
	}

	[Fact]
	public void AZombieWalksChangesStateAttacksAndIsNotHitWhileCrawling()
	{
		Start("level1", "playing", "1");
		GameObject zombie = Spawned(20f, "zombie(Clone)");
		Host.Frame();
		Assert.True(zombie.animation.IsPlaying("zwalk"));
		ZombieBehaviour behaviour = zombie.GetComponent<ZombieBehaviour>();
		Assert.Equal(2, behaviour.zombieState);
		var seen = new System.Collections.Generic.HashSet<int>();
		// Records each zombieState seen frame by frame until three different values have turned
		// up, within 60 s.
		Until(() => { seen.Add(behaviour.zombieState); return seen.Count >= 3; }, 60f);
		zombie.SendMessage("Attack");
		Host.Frame();
		Assert.True(zombie.animation.IsPlaying("zattack1") || zombie.animation.IsPlaying("zattack2"));
		Assert.Equal(0f, zombie.GetComponent<SteeringAgentComponent>().CurrentSpeed);
		// Forced to state 5, a hit must not start either hit animation.
		behaviour.zombieState = 5;
		zombie.SendMessage("HitEffectOnTarget");
		Host.Frame();
		Assert.False(zombie.animation.IsPlaying("zhit1") || zombie.animation.IsPlaying("zhit2"));
	}

	[Fact]
	public void AZombieThatReachesThePlayerKillsIt()
	{
		Start("level1", "playing", "1");
		GameObject zombie = Spawned(20f, "zombie(Clone)");
		Vector3 player = Find("Player").transform.position;
		float start = Vector3.Distance(zombie.transform.position, player);
		// Three seconds of play must bring the zombie closer to the player's position.
		Host.Run(3f);
		Assert.True(Vector3.Distance(zombie.transform.position, player) < start);
		Until(() => Info.dead, 60f);
		Until(() => Host.log.Contains("log: attacked"));
		Assert.Contains("death", Host.sounds);
		Assert.NotNull(Find("deathspray(Clone)"));
		Host.Run(3f);
		Assert.True(Find("mainlight").GetComponent<Light>().intensity < 1f);
		Assert.True(Shows("EVAC FAILED"));
	}

	[Fact]
	public void CivviesFleeToAnExitAndAreCountedThere()
	{
		StartWithout("level2", "ZombieCreator");
		GameObject civvie = Spawned(20f, "civvieman(Clone)", "civviewoman(Clone)");
		GameObject exit = civvie.GetComponent<Interaction_Exit>().exit;
		Assert.Contains(exit, Info.exits);
		Assert.NotSame(Info.exits.OrderBy(e => Vector3.Distance(e.transform.position, civvie.transform.position)).First(), exit);
		Until(() => Host.Objects.Count(g => g.name.StartsWith("civvie") && g.name.EndsWith("(Clone)")) == 2, 20f);
		Assert.Equal(2, Host.Objects.Where(g => g.name.StartsWith("civvie") && g.name.EndsWith("(Clone)")).Select(g => g.name).Distinct().Count());
		Until(() => Info.civviesEvaced == 1, 40f);
		Assert.Equal(1, Info.cash);
		Assert.Contains("evacuated", Host.sounds);
		Host.Frame();
		Assert.True(Shows("1/3"));

		StartWithout("level2", "ZombieCreator");
		CivvieCreator creator = Find("CivvieCreator").GetComponent<CivvieCreator>();
		creator.civvies = creator.civvies.Take(1).ToArray();
		Until(() => Host.Objects.Count(g => g.name == "civvieman(Clone)") == 2, 20f);
	}

	[Fact]
	public void AnAttackedCivvieDiesAndFailsTheLevel()
	{
		StartWithout("level2", "ZombieCreator");
		GameObject civvie = Spawned(20f, "civvieman(Clone)", "civviewoman(Clone)");
		// The first attack leaves the level running; the second kills the civvie, fails the level
		// and narrows the main camera to a field of view of 3.
		civvie.SendMessage("Attacked");
		Host.Frame();
		Assert.False(Info.dead);
		civvie.SendMessage("Attacked");
		Host.Frame();
		Assert.True(civvie.animation.IsPlaying("die"));
		Assert.True(Info.dead);
		Assert.Equal(3f, PlayerWeapons.mainCam.camera.fieldOfView);
	}

	[Fact]
	public void PatrollingCivviesRestAtAnExitThenHeadToAnother()
	{
		StartWithout("level6", "ZombieCreator");
		GameObject civvie = Spawned(20f, "civvieman(Clone)", "civviewoman(Clone)");
		// A patrolling civvie walks normally, reaches an exit and idles there without counting as
		// evacuated, then picks another exit within 11 s.
		Host.Run(1f);
		Assert.False(civvie.animation.IsPlaying("injuredWalk"));
		GameObject exit = civvie.GetComponent<Interaction_Exit>().exit;
		Until(() => civvie.animation.IsPlaying("idle"), 40f);
		Assert.Equal(0, Info.civviesEvaced);
		Until(() => civvie.GetComponent<Interaction_Exit>().exit != exit, 11f);
	}

	[Fact]
	public void TheFemaleCivvieRunsBetweenNodesAndHerDeathFailsTheLevel()
	{
		Start("level5", "playing", "5");
		GameObject civvie = Find("CivvieFemale");
		// Her run starts between 3.9 and 4.1 s after the level starts.
		Host.Run(3.9f);
		Assert.False(civvie.animation.IsPlaying("goofyrun"));
		Host.Run(0.2f);
		Assert.True(civvie.animation.IsPlaying("goofyrun"));
		Until(() => civvie.animation.IsPlaying("idle"), 20f);
		Shoot("CivvieFemale");
		Host.Frame();
		Assert.True(civvie.animation.IsPlaying("hitfallback"));
		Assert.True(Info.dead);
		Transform cam = PlayerWeapons.mainCam.transform;
		Assert.True(Vector3.Distance(cam.forward, (civvie.transform.position - cam.position).normalized) < 0.01f);
	}

	[Fact]
	public void ASniperTakesItsPositionAndShootsAFlareThatKillsThePlayer()
	{
		Start("level4", "playing", "4");
		GameObject sniper = Spawned(20f, "sniper(Clone)");
		ZombieSniperBehaviour behaviour = sniper.GetComponent<ZombieSniperBehaviour>();
		Until(() => behaviour.currentState != ZombieSniperBehaviour.State.MOVING, 40f);
		Until(() => Find("flare(Clone)") != null, 30f);
		Assert.True(sniper.animation.IsPlaying("zattack1") || sniper.animation.IsPlaying("zattack2"));
		// Once the flare exists, the player must die within 2 s and no error must have been
		// logged.
		Until(() => Info.dead, 2f);
		Assert.Empty(Host.errors);

		Start("level4", "playing", "4");
		Spawned(20f, "sniper(Clone)");
		Shoot("sniper(Clone)");
		Shoot("sniper(Clone)");
		Assert.Equal(1, Info.killed);
		Assert.Equal(ZombieSniperBehaviour.State.DEAD, Find("sniper(Clone)").GetComponent<ZombieSniperBehaviour>().currentState);

		// A turned marker; the check every 30 s leaves a sniper in position, alive or dead, where it is.
		for (int kill = 0; kill < 2; kill++)
		{
			Start("level4", "playing", "4");
			Find("sniperposition").transform.rotation = Quaternion.Euler(0, 90, 0);
			Find("Player").GetComponent<Collider>().enabled = false;
			sniper = Spawned(20f, "sniper(Clone)");
			float spawned = Time.time;
			behaviour = sniper.GetComponent<ZombieSniperBehaviour>();
			Until(() => behaviour.currentState != ZombieSniperBehaviour.State.MOVING, 40f);
			Until(() => Time.time > spawned + 25f, 30f);
			// In the second pass the sniper is shot twice at 25 s; at 31 s, past the check, it
			// must not be moving and must be dead only in that pass.
			if (kill == 1) { Shoot("sniper(Clone)"); Shoot("sniper(Clone)"); }
			Until(() => Time.time > spawned + 31f, 10f);
			Assert.NotEqual(ZombieSniperBehaviour.State.MOVING, behaviour.currentState);
			Assert.Equal(kill == 1, behaviour.currentState == ZombieSniperBehaviour.State.DEAD);
		}
	}
}
