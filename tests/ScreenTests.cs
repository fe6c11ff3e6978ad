/*
 * Tests the menu, level-select, passed/failed and store-link screens by seeding and saving
 * Settings, starting a scene, driving taps and waits through command strings, then checking
 * rendered text, sprites, colours, Application.log entries and reloaded settings. Two helpers find
 * a level button by its label and tap at its position.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class ScreenTests : GameTest {
	[Fact]
	public void MenuShowsSavedProgressAndTogglesSound () {
		Settings.currentLevel = 3;
		Settings.passLevel = 5;
		Settings.saveCurrentLevel ();
		Settings.savePassLevel ();
		// Resetting the in-memory values means the menu text below can only come from the saved
		// values.
		Settings.currentLevel = Settings.passLevel = 1;
		Scenes.Start ();
		Assert.Equal ("LEVEL 3", Find ("levelText").GetComponent<TextMesh> ().text);
		Assert.Equal ("PASSED LEVEL 5", Find ("passedLevelText").GetComponent<TextMesh> ().text);

		Do ("tap soundBt");
		Assert.Equal ("soundOff", Find ("soundIcon").GetComponent<SpriteRenderer> ().sprite.name);
		// Overwriting sound and then rereading saved data shows that the toggle was persisted, not
		// just shown.
		Settings.sound = true;
		Settings.readDataSaved ();
		Assert.False (Settings.sound);
		Do ("tap soundBt");
		Assert.Equal ("soundOn", Find ("soundIcon").GetComponent<SpriteRenderer> ().sprite.name);
		Assert.Single (Application.log, "sound click");

		// Pressed on Play, released over Choose: nothing fires.
		Input.mousePosition = Find ("playBt").transform.position;
		Input.mouseDown = true;
		Application.Frame ();
		Input.mousePosition = Find ("chooseBt").transform.position;
		Input.mouseUp = true;
		Application.Frame ();
		// The log still holds just the earlier click, so the split press and release played no
		// sound.
		Assert.Single (Application.log, "sound click");
		Assert.False (Printed ("scene 1") || Printed ("scene 2"));

		Do ("back");
		Assert.True (Application.quit);
	}

	[Fact]
	public void LevelScreenLocksPagesAndPicks () {
		Settings.passLevel = 75;
		Settings.savePassLevel ();
		Scenes.Start ();
		Do ("tap chooseBt", "wait 0.1");
		// Level 1 is below passLevel 75, level 75 equals it and level 76 is past it, and each case
		// gets a different colour.
		Assert.Equal (new Color (191f/255, 91f/255, 0), Button (1).GetComponent<SpriteRenderer> ().color);
		Assert.Equal (new Color (145f/255, 145f/255, 145f/255), Button (76).GetComponent<SpriteRenderer> ().color);
		Assert.Equal (new Color (1, 1, 1), Button (75).GetComponent<SpriteRenderer> ().color);

		Do ("tap nextBt", "wait 0.3");
		Assert.Equal (-123, Find ("board").transform.localPosition.x);
		// Clearing the log makes the empty check below reflect only the tap on level 76.
		Application.log.Clear ();
		Tap (Button (76));
		Assert.Empty (Application.log);
		Do ("tap previewBt", "wait 0.3");
		Assert.Equal (0, Find ("board").transform.localPosition.x);
		Do ("tap nextBt", "wait 0.3");
		Tap (Button (72));
		Do ("wait 0.1");
		Assert.Equal ("LEVEL 72", Find ("levelText").GetComponent<TextMesh> ().text);
		// As with sound, the chosen level 72 must come back from saved data.
		Settings.currentLevel = 1;
		Settings.readDataSaved ();
		Assert.Equal (72, Settings.currentLevel);
	}

	[Theory]
	[InlineData (3)]
	[InlineData (4)]
	public void PassedAndFailedScreensOpenTheirScreens (int screen) {
		Scenes.Start (screen);
		Do ("tap playBt");
		Assert.True (Printed ("scene 1"));
		Scenes.Start (screen);
		Do ("tap chooseLevelBt");
		Assert.True (Printed ("scene 2"));
		Scenes.Start (screen);
		Do ("tap homeBt");
		Assert.True (Printed ("scene 0"));
	}

	[Fact]
	public void StoreLinksOpenTheirAddresses () {
		Scenes.Start ();
		Do ("tap rateBt", "tap moreBt");
		RateUtils.SuperJump ();
		// The expected addresses are read from private static fields by reflection, in the same
		// order as the two taps and the SuperJump call.
		Assert.Equal (new[] { "RateUrl", "OtherGamesUrl", "SuperJumpUrl" }.Select (f => "open " + typeof (RateUtils).GetField (f, BindingFlags.NonPublic | BindingFlags.Static).GetValue (null)),
			Application.log.Where (l => l.StartsWith ("open ")));
	}

	[Theory]
	[InlineData (1)]
	[InlineData (2)]
	[InlineData (3)]
	[InlineData (4)]
	public void BackGoesToTheMenu (int screen) {
		Scenes.Start (screen);
		Do ("back");
		Assert.Equal ("scene 0", Application.log.Last ());
	}

	static GameObject Button (int level) {
		// string.Empty + level turns the number into the label text, for example 72 becomes "72",
		// and the button is the label's parent.
		return Application.objects.First (o => o.name == "text" && o.GetComponent<TextMesh> ().text == string.Empty + level).transform.parent.gameObject;
	}

	static void Tap (GameObject button) {
		// This taps at the button's world x and y rather than by name, because every level label
		// shares the name "text".
		Do ("tap " + button.transform.position.x + " " + button.transform.position.y);
	}
}
