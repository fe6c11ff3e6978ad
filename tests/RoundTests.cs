/*
 * Plays rounds by typed commands and checks how each ends: the pass colour, zoom, sound, saved
 * level and scene for a pass; the fail colour and scene for touching balls; the man each level
 * type shows; and an interstitial every fifth round.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RoundTests : GameTest {
	static readonly Color PASSED = new Color (87f/255, 204f/255, 175f/255), FAILED = new Color (200f/255, 99f/255, 99f/255);

	[Fact]
	public void PassedRoundRaisesAndSavesTheLevel () {
		Scenes.Start ();
		// Each wait 0.5 runs 30 frames between shots at the origin.
		Do ("tap playBt", "wait 0.5", "tap 0 0", "wait 0.5", "tap 0 0", "wait 0.5", "tap 0 0", "wait 0.4");
		Assert.Equal (5, Balls ().Count (b => b.GetComponent<SpriteRenderer> ().color.Equals (PASSED)));
		Assert.True (Find ("mainCamera").GetComponent<Camera> ().orthographicSize > 60);
		Assert.True (Printed ("sound pass"));
		Do ("wait 1");
		Assert.Equal ("scene 3", Application.log.Last ());
		// Clearing the values in memory first proves they come back from the saved file.
		Settings.currentLevel = Settings.passLevel = 1;
		Settings.readDataSaved ();
		Assert.Equal ((2, 2), (Settings.currentLevel, Settings.passLevel));
		Assert.Equal ("LEVEL 2", Find ("currentLevelText").GetComponent<TextMesh> ().text);
	}

	[Fact]
	public void PassingTheLastLevelWrapsToTheFirst () {
		Level last = LevelFactory.levels[Settings.TOTAL_LEVEL - 1];
		// The last level gets the first level's data so the same three shots pass it; the finally
		// restores the shared table.
		LevelFactory.levels[Settings.TOTAL_LEVEL - 1] = LevelFactory.levels[0];
		try {
			Settings.currentLevel = Settings.passLevel = Settings.TOTAL_LEVEL;
			Params.updateLevel ();
			Scenes.Start (Settings.GAME);
			Do ("wait 0.5", "tap 0 0", "wait 0.5", "tap 0 0", "wait 0.5", "tap 0 0", "wait 1.5");
			Assert.Equal ("scene 3", Application.log.Last ());
			// The current level wraps to 1 while passLevel goes past the total.
			Assert.Equal ((1, Settings.TOTAL_LEVEL + 1), (Settings.currentLevel, Settings.passLevel));
		} finally {
			LevelFactory.levels[Settings.TOTAL_LEVEL - 1] = last;
		}
	}

	[Fact]
	public void TouchingBallsFailTheRound () {
		Scenes.Start ();
		// There is no wait between the taps, so the two balls touch.
		Do ("tap playBt", "wait 0.5", "tap 0 0", "tap 0 0", "wait 0.2");
		Assert.Equal (2, Balls ().Count (b => b.GetComponent<SpriteRenderer> ().color.Equals (FAILED)));
		Assert.True (Printed ("sound fail"));
		Do ("wait 1.5");
		Assert.Equal ("scene 4", Application.log.Last ());
		Assert.Equal (1, Settings.currentLevel);
	}

	[Theory]
	[InlineData (5, "man1")]
	[InlineData (10, "man2")]
	public void LevelTypeShowsItsMan (int level, string man) {
		Settings.currentLevel = Settings.passLevel = level;
		Params.updateLevel ();
		Scenes.Start (Settings.GAME);
		Assert.Equal (new[] { man }, Application.objects.Where (o => o.activeInHierarchy && o.name.StartsWith ("man")).Select (o => o.name));
	}

	[Fact]
	public void FifthRoundEndsWithAnInterstitial () {
		Scenes.Start ();
		for (int round = 1; round <= 5; round++) {
			// Each round fails, and the failed screen's playBt starts the next one.
			Do ("tap playBt", "wait 0.5", "tap 0 0", "tap 0 0", "wait 2");
			Assert.Equal ("scene 4", Application.log.Last ());
			Assert.Equal (round == 5, Printed ("interstitial shown"));
		}
		Assert.Single (Application.log, "interstitial shown");
		// After the fifth round the count is back to 0.
		Assert.Equal (0, Settings.playCount);
	}

	static GameObject[] Balls () {
		// Instantiate names copies this way; the prefab itself is never active.
		return Application.objects.Where (o => o.activeInHierarchy && o.name == "ballPrefab(Clone)").ToArray ();
	}
}
