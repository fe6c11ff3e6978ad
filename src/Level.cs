/// <summary>
/// Serializable data for one level: two rotation speeds with the time each lasts, the counts of
/// starting and queued balls, and a type value. The six-argument constructor sets type to 0; the
/// seven-argument one takes type as given.
/// </summary>
[System.Serializable]
public class Level {
	public int type;
	
	public float rotateTime_1 = 3f;
	public float rotateSpeed_1 = 50;
	
	public float rotateTime_2 = 3f;
	public float rotateSpeed_2 = 100;
	
	public int initBallNum = 10;
	public int ballNum = 10;
	
	public Level(float rotateSpeed1, float rotateSpeed2, float rotateTime1, float rotateTime2, int initBallNum, int ballNum) {
		this.rotateSpeed_1 = rotateSpeed1;
		this.rotateSpeed_2 = rotateSpeed2;
		this.rotateTime_1 = rotateTime1;
		this.rotateTime_2 = rotateTime2;
		this.initBallNum = initBallNum;
		this.ballNum = ballNum;
		this.type = 0;
	}
	
	public Level(float rotateSpeed1, float rotateSpeed2, float rotateTime1, float rotateTime2, int initBallNum, int ballNum, int type) {
		this.rotateSpeed_1 = rotateSpeed1;
		this.rotateSpeed_2 = rotateSpeed2;
		this.rotateTime_1 = rotateTime1;
		this.rotateTime_2 = rotateTime2;
		this.initBallNum = initBallNum;
		this.ballNum = ballNum;
		this.type = type;
	}
}
