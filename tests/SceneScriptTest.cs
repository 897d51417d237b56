/*
 * Starts single scenes and checks what their scene scripts do over time: alarms, a toggled
 * obstacle and its path grid, a gliding chopper, flash colours, merged meshes, slow motion and
 * multi-finger taps. Two tests call classes directly instead: the certificate validator and the
 * patrol goal condition.
 */
using System.Linq;
using System.Net.Security;
using SimpleAI.Planning;
using UnityEngine;
using Xunit;

public class SceneScriptTest : GameTest
{
	[Fact]
	public void ZombiesPassingSoundTheAlarmAndTheSoundBox()
	{
		Start("level1", "playing", "1");
		// The alarm must sound within 30 seconds and a groan within 10 more, while the alarm plays
		// only once.
		Until(() => Host.sounds.Contains("alarm"), 30f);
		Until(() => Host.sounds.Any(s => s.StartsWith("groan")), 10f);
		Assert.Single(Host.sounds, s => s == "alarm");
	}

	[Fact]
	public void TheToggledObstacleShowsHidesAndIsRasterized()
	{
		Start("level1", "playing", "1");
		GameObject obstacle = Find("obstacle");
		ObstacleGridComponent grid = Find("PathGrid").GetComponent<ObstacleGridComponent>();
		// Whatever the obstacle's state at 1.1 seconds, its renderer, collider and grid cell 5,12
		// agree, and 3.7 seconds later all have switched.
		Host.Run(1.1f);
		bool shown = obstacle.renderer.enabled;
		Assert.Equal(shown, obstacle.collider.enabled);
		Assert.Equal(shown, grid.blocked.Contains(new Vector2(5, 12)));
		Host.Run(3.7f);
		Assert.NotEqual(shown, obstacle.renderer.enabled);
		Assert.Equal(!shown, grid.blocked.Contains(new Vector2(5, 12)));
	}

	[Fact]
	public void TheChopperGlidesAndTheCarKeepsItsColour()
	{
		Start("level2", "playing", "2");
		Transform chopper = Find("Chopper").transform, target = Find("chopperTarget").transform;
		float before = Vector3.Distance(chopper.position, target.position);
		Host.Run(1f);
		Assert.True(Vector3.Distance(chopper.position, target.position) < before);
		// The car's first material stays pure red.
		Assert.Equal(1f, Find("car").renderer.materials[0].color.r);
		Assert.Equal(0f, Find("car").renderer.materials[0].color.g);
	}

	[Fact]
	public void TheSurvivalLevelsSceneScriptsDoTheirWork()
	{
		Start("level5", "playing", "5");
		GUITexture flash = Find("flash").GetComponent<GUITexture>();
		Color first = flash.color;
		Host.Run(0.2f);
		Assert.NotEqual(first.r, flash.color.r);
		Assert.InRange(flash.color.g, 0.1f, 0.9f);
		Assert.False(Find("hiddenpart").renderer.enabled);
		// The parts merge into one skinned mesh of six vertices, two triangles and two bones, and
		// the source parts are hidden.
		SkinnedMeshRenderer merged = Find("building").GetComponent<SkinnedMeshRenderer>();
		Assert.Equal(6, merged.sharedMesh.vertices.Length);
		Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, merged.sharedMesh.triangles);
		Assert.Equal(2, merged.bones.Length);
		Assert.False(Find("part0").renderer.enabled);
		Assert.Equal("large", Find("pausebutton").GetComponent<PauseButton>().guiSkin.GetStyle("button").font.name);
		Assert.NotNull(Find("greenball(Clone)"));
		// A one-finger tap logs no finger count, while a two-finger tap logs 2.
		Program.Command("tap", "100 100");
		Assert.DoesNotContain(Host.log, l => l.Contains("finger(s)"));
		Program.Command("tap", "100 100 300 300");
		Assert.Contains("log: User has 2 finger(s) touching the screen", Host.log);
	}

	[Fact]
	public void SloMoSlowsTimeBriefly()
	{
		Start("level3", "playing", "3");
		// DoSloMo sets the time scale to 0.2 and restores it to 1 within 1.1 seconds.
		Find("Manager").SendMessage("DoSloMo");
		Assert.Equal(0.2f, Time.timeScale);
		Host.Run(1.1f);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void OnlyACertificateWithoutErrorsPasses()
	{
		Assert.True(UnsafeSecurityPolicy.Validator(null, null, null, SslPolicyErrors.None));
		Assert.False(UnsafeSecurityPolicy.Validator(null, null, null, SslPolicyErrors.RemoteCertificateNameMismatch));
	}

	[Fact]
	public void APatrolNodeSucceedsWhenItHasReachedTheGoal()
	{
		var goal = new Node { position = new Vector3(1, 0, 1) };
		var condition = new PAtrolNodeSuccess { goal = goal };
		// A position 0.2 from the goal counts as reached, and one 3 away does not.
		Assert.True(condition.Evaluate(new Node { position = new Vector3(1, 0, 1.2f) }));
		Assert.False(condition.Evaluate(new Node { position = new Vector3(4, 0, 1) }));
	}
}
