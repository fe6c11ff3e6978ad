/*
 * Checks that Params.updateLevel copies a level's settings and clears the round flags.
 */
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ParamsTests {
	[Fact]
	public void UpdateLevelCopiesTheCurrentLevelAndNeverALockedOne() {
		Settings.passLevel = 12;
		Settings.currentLevel = 10;
		Params.isStop = Params.isGameOver = Params.isPassed = Params.closedLevel = true;
		Params.updateLevel();
		// Level 10 is at index 9.
		Level level = LevelFactory.levels[9];
		Assert.Equal((level.rotateSpeed_1, level.rotateSpeed_2, level.rotateTime_1, level.rotateTime_2, level.initBallNum, level.ballNum, level.type),
			(Params.rotateSpeed_1, Params.rotateSpeed_2, Params.rotateTime_1, Params.rotateTime_2, Params.initBallNum, Params.ballNum, Params.type));
		Assert.Equal(level.rotateSpeed_1, Params.rotateSpeed);
		Assert.False(Params.isStop || Params.isGameOver || Params.isPassed || Params.closedLevel);

		// Level 30 is beyond passLevel 12, so level 12's data, at index 11, is used.
		Settings.currentLevel = 30;
		Params.updateLevel();
		Assert.Equal(LevelFactory.levels[11].ballNum, Params.ballNum);
		Assert.Equal(LevelFactory.levels[11].rotateSpeed_1, Params.rotateSpeed_1);

		// Level 0 falls back to the first level.
		Settings.currentLevel = 0;
		Params.updateLevel();
		Assert.Equal(LevelFactory.levels[0].rotateSpeed_1, Params.rotateSpeed_1);
	}
}
