/*
 * Static holder for the running game's state flags and the current level's rotation and ball
 * settings; updateLevel resets the flags and copies the settings from LevelFactory.levels.
 */
using UnityEngine;

[System.Serializable]
public class Params {
	public static bool isStop = false;
	public static bool isGameOver = false;
	public static bool isPassed = false;

	public static bool closedLevel = false;
	public static int type = 0;

	public static float rotateSpeed = 50;
	public static float rotateTime_1 = 3;
	public static float rotateSpeed_1 = 50;
	public static float rotateTime_2 = 3;
	public static float rotateSpeed_2 = 100;
	public static int initBallNum = 10;
	public static int ballNum = 10;

	public static void updateLevel () {
		isStop = false;
		isGameOver = false;
		isPassed = false;
		
		closedLevel = false;

		// Level numbers are 1-based; the index is clamped to at least 0 and at most passLevel - 1,
		// so currentLevel 5 with passLevel 3 loads levels[2].
		int index = Settings.currentLevel - 1;
		index = Mathf.Max (0, index);
		index = Mathf.Min (index, Settings.passLevel - 1);

		Level level = LevelFactory.levels[index];
		rotateTime_1 = level.rotateTime_1;
		rotateTime_2 = level.rotateTime_2;
		rotateSpeed_1 = level.rotateSpeed_1;
		rotateSpeed_2 = level.rotateSpeed_2;
		initBallNum = level.initBallNum;
		ballNum = level.ballNum;
		type = level.type;

		// Play starts in the first rotation phase.
		rotateSpeed = rotateSpeed_1;
	}
}
