/*
 * Walks the tutorial through its Next, Back and Skip buttons and checks the player setup at each
 * step. It then checks the fat zombie's attack cycle and that a downed civilian ends the tutorial
 * in the menu.
 */
using UnityEngine;
using Xunit;

public class TutorialTest : GameTest
{
	[Fact]
	public void TheTutorialStepsThroughItsTextsAndSetsUpThePlayerForEach()
	{
		Start("tutorial", "playing", "2");
		Assert.True(Shows("Welcome to the training ground."));
		Assert.True(TouchLook.frozen);
		Assert.False(Find("crosshair").active || Find("WeaponCamera").active);
		Assert.True(Find("title").active);
		Assert.False(Shows("[Z]") || Shows("[A]") || Shows("[Back]"));
		// The first step freezes looking, hides the crosshair and weapon camera, and runs as level
		// "-1". Next undoes this and adds the Z button with a click.
		Assert.Equal("-1", Find("Manager").GetComponent<LevelInfo>().level);

		Host.Click("Next");
		Host.Frame();
		Assert.True(Shows("Drag to look around. Tap Z to aim.") && Shows("[Z]") && !Shows("[A]"));
		Assert.False(TouchLook.frozen);
		Assert.True(Find("crosshair").active && Find("WeaponCamera").active);
		Assert.False(Find("title").active);
		Assert.Contains("click", Host.sounds);

		Vector3 civvie = Find("Civvie").transform.position;
		Host.Click("Next");
		Host.Frame();
		Assert.True(Shows("[A]"));
		Host.Run(2f);
		Assert.NotEqual(civvie, Find("Civvie").transform.position);

		Host.Click("Back");
		Host.Frame();
		Assert.True(Shows("Drag to look around."));
		// Four Next presses from the second step reach the last step, which has no Next. Within 15
		// seconds its text is gone and the civilian has reached the exit.
		for (int i = 0; i < 4; i++) Host.Click("Next");
		Host.Frame();
		Assert.True(Shows("Good luck!") && Shows("Pistol shots"));
		Assert.False(Shows("[Next]"));
		Host.Run(15f);
		Assert.False(Shows("Good luck!"));
		Assert.True(Vector3.Distance(Find("Civvie").transform.position, Find("exit").transform.position) < 1f);
		Host.Click("Skip");
		Host.Frame();
		Assert.Equal("mainmenu", Application.loadedLevelName);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void TheFatZombieAttacksNowAndThenAndTheTutorialEndsInTheMenu()
	{
		Start("tutorial");
		Animation zombie = Find("FatZombie").animation;
		// The attack may take up to 120 seconds to start and must return to idle within 0.6.
		Until(() => zombie.IsPlaying("attack1"), 120f);
		Host.Run(0.6f);
		Assert.True(zombie.IsPlaying("idle"));

		// CivvieDown loads the menu within two frames.
		Find("Manager").SendMessage("CivvieDown", Find("FatZombie").transform);
		Host.Frame();
		Host.Frame();
		Assert.Equal("mainmenu", Application.loadedLevelName);
	}
}
