/*
 * Drives the cutscene screen shown before a level: its texts, the gun buttons and the prefs it
 * writes. Guns are chosen by touches over their screen column, buttons by Host.Click on their
 * label, and purchases by calling UnityGameObjectReceiver's callbacks directly.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class CutsceneTest : GameTest
{
	/// <summary>
	/// Throws if no GunButton under guns has that index.
	/// </summary>
	static GunButton Gun(int index) { return Find("guns").GetComponentsInChildren<GunButton>().First(g => g.index == index); }

	// A touch in the top quarter of the screen, in the column of the gun.
	static void TouchGun(int index)
	{
		// Five columns across the screen: on 800 by 480, gun 2 is touched at x 160 × 2.5 = 400, y
		// 432.
		var at = new Vector2(Screen.width / 5f * (index + 0.5f), Screen.height * 0.9f);
		Host.Touch(new[] { new Touch { position = at, phase = TouchPhase.Began } });
		Host.Run(0.3f);
	}

	[Fact]
	public void ScreenShowsTheLevelItsOwnedGunsAndWhatCanBeUnlockedOrBought()
	{
		Start("cutscene", "playing", "1");
		Assert.True(Shows("Level 1") && Shows("Instructions of level 1") && Shows("[GO]") && Shows("[BACK]"));
		Assert.Equal("Level 1", PlayerPrefs.GetString("title"));
		Assert.True(Gun(0).On());
		Assert.False(Gun(1).On());
		Assert.True(Find("gun1").transform.Find("active").gameObject.active);
		Assert.Equal(3, PlayerPrefs.GetInt("unlock"));
		Assert.Contains("[<unlockicon>]", Host.Screen);
		Assert.True(Shows("<buy2>") && Shows("<buy3>") && Shows("<buy4>"));

		Host.Click("unlockicon");
		Host.Frame();
		Assert.True(Shows("Unlock this item by Filling"));
		Host.Click("OK");
		Host.Frame();
		Assert.False(Shows("Unlock this item by Filling"));
	}

	[Fact]
	public void TouchingAnOwnedGunTogglesItAndGoShowsOnlyWhileOneIsChosen()
	{
		Start("cutscene", "playing", "1");
		// Gun 2 is not owned by default, so touching it does not choose it.
		TouchGun(2);
		Assert.False(Gun(2).On());
		TouchGun(1);
		Assert.True(Gun(1).On());
		Assert.Contains("chose", Host.sounds);
		TouchGun(0);
		TouchGun(1);
		Assert.False(Gun(0).On() || Gun(1).On());
		Assert.False(Shows("[GO]"));
		TouchGun(0);
		Assert.True(Shows("[GO]"));
	}

	[Fact]
	public void GoStoresTheChosenGunsAndLoadsTheLevelBackLoadsTheMenu()
	{
		// Guns 0, 1 and 2 are owned and gun 0 starts chosen, so touching 2 stores "0,2".
		Start("cutscene", "playing", "2", "numplays", 5, "guns", "0,1,2");
		AdBanner.Show(true);
		TouchGun(2);
		Host.Click("GO");
		Assert.True(Shows("LOADING") && Shows("Aim for the head") && !Shows("[GO]"));
		Assert.Equal("0,2", PlayerPrefs.GetString("gunsforlevel"));
		Assert.False(AdBanner.showing);
		Assert.Equal("level2", Application.loadedLevelName);

		// A tip pref of 0 is expected to become 1 when the screen opens.
		Start("cutscene", "tip", 0);
		Assert.Equal(1, PlayerPrefs.GetInt("tip"));
		Host.Click("BACK");
		Assert.Equal("mainmenu", Application.loadedLevelName);
	}

	[Fact]
	public void BuyingStaysUnpaidAndShowsTheError()
	{
		Start("cutscene", "playing", "1");
		// Without a billing answer the purchase stays pending, the error shows and guns stays
		// "0,1".
		Host.Click("buy2");
		Host.Frame();
		Assert.True(Gun(2).buying);
		Assert.True(Shows("Sorry, Purchase Error"));
		Assert.Equal("0,1", PlayerPrefs.GetString("guns"));
		Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, "AndroidPurchases.PUR")));
	}

	[Fact]
	public void APaidPurchaseIsSavedAddsTheGunAndIsReadBackAtTheNextStart()
	{
		Start("cutscene", "playing", "1");
		Host.Click("buy2");
		var receiver = Find("UnityGameObjectReceiver").GetComponent<UnityGameObjectReceiver>();
		// RESULT_OK shows the wait icon; the PURCHASED order for the rifle then adds gun 2 and
		// writes the purchases file.
		receiver.OnRequestPurchaseResponse("RESULT_OK");
		Host.Frame();
		Assert.Contains("[<wait>]", Host.Screen);
		receiver.OnPurchaseResponse("{\"orderId\":\"1\",\"productId\":\"rifle\",\"purchaseState\":\"PURCHASED\"}");
		Host.Frame();
		Assert.True(Shows("Purchased Rifle, Thanks."));
		Assert.Equal("0,1,2", PlayerPrefs.GetString("guns"));
		Assert.True(Find("gun2").transform.Find("active").gameObject.active);
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "AndroidPurchases.PUR")));

		// Restarting with guns set back to "0,1", the saved purchases file is expected to restore
		// gun 2.
		Start("cutscene", "guns", "0,1");
		Assert.Equal("0,1,2", PlayerPrefs.GetString("guns"));
	}

	[Fact]
	public void TheOlderLoadingScreenShowsItsTitleThenLoadsItsScene()
	{
		Start("loading");
		Assert.True(Shows("Level 0") && Shows("Shoot the targets"));
		Assert.Equal("Level 0", PlayerPrefs.GetString("title"));
		Until(() => Application.loadedLevelName == "level0", 1.1f);
	}
}
