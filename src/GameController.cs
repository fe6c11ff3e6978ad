/*
 * Runs one level: Start picks a random background colour, places the level's starting balls evenly
 * around the centre, and stacks the numbered queue below it. Each frame, Update switches the
 * circle between two rotation speeds. Each click slides the queue up one slot and fires the top
 * ball to the launch point, where it starts running. Params flags shared with other code decide
 * the end: if play stops without a pass, the fail sequence runs; if the last ball is running while
 * play is unstopped, the pass sequence runs. Once closedLevel is set, Update updates play counts
 * and level progress and loads the result scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameController : MonoBehaviour {
	public GameObject ballPrefab;
	public GameObject mainCamera;
	public GameObject mainCircleText;
	public GameObject mainCircle;
	public GameObject man1;
	public GameObject man2;
	
	private float rotateTime;
	private int currentBall;
	private GameObject[] balls;
	private CircleController latestBallScript;
	
	private static Color[] CAMERA_COLORS = {
		new Color(41.0f/255, 79.0f/255, 76.0f/255), // green sea
		new Color(39.0f/255, 39.0f/255, 39.0f/255),
		new Color(33.0f/255, 56.0f/255, 42.0f/255), // green
		new Color(33.0f/255, 46.0f/255, 56.0f/255), // sky
		new Color(53.0f/255, 98.0f/255, 61.0f/255), // nephritis
		new Color(98.0f/255, 83.0f/255, 53.0f/255), // orange
		new Color(62.0f/255, 53.0f/255, 98.0f/255), // purple
		new Color(98.0f/255, 52.0f/255, 63.0f/255) // pomegranate
	};
	
	private static Vector3 INIT_POS = new Vector3(0f, 25f, 0f);
	
	private static float Y_STEP = 13;
	private static float Y_QUEUE_MAX = 0;

	private static float BALL_QUEUE_MOVE_SPEED = 200f;
	private static float BALL_MOVE_SPEED = 300f;

	private static Color FAILED_COLOR = new Color(200f/255, 99f/255, 99f/255);
	private static Color PASSED_COLOR = new Color(87f/255, 204f/255, 175f/255);

	private AudioSource injectSound;
	private AudioSource passSound;
	private AudioSource failSound;
	private AudioSource bgMusic;

	private bool isPlayFailed;

	private AndroidJavaObject jo;

	void Awake () {
		if (Settings.playCount >= 4) {
			try {
				// The Java object is only built once four or more plays are counted. Any exception
				// is swallowed and jo stays null; its later use is also inside a try.
				jo = new AndroidJavaObject("com.onetouch.freedots.PlayAds");
			}
			catch {
			}
		}
	}
	
	void Start () {
		Application.targetFrameRate = 60;
		
		Color color = CAMERA_COLORS[Random.Range(0, CAMERA_COLORS.Length)];
		mainCamera.GetComponent<Camera>().backgroundColor = color;
		
		if (Params.initBallNum > 0) {
			// With 10 starting balls, gap is 36, giving angles 0, 36, ... 324 degrees.
			float gap = 360f/Params.initBallNum;
			
			for (int i=0; i<Params.initBallNum; i++) {
				GameObject newBall = (GameObject) Instantiate(ballPrefab, INIT_POS, Quaternion.Euler(0, 0, i*gap));
				CircleController newBallScript = newBall.GetComponent<CircleController>();
				newBallScript.doRun();
			}
		}
		
		balls = new GameObject[Params.ballNum];
		for (int i=balls.Length-1; i>=0; i--) {
			// The top index sits at y = Y_QUEUE_MAX and each lower index is Y_STEP further down.
			// With 3 balls, indices 2, 1 and 0 get y values 0, -13 and -26.
			Vector3 initPos = new Vector3(0, Y_QUEUE_MAX-(balls.Length-1-i)*Y_STEP, 0);
			balls[i] = (GameObject) Instantiate(ballPrefab, initPos, ballPrefab.transform.rotation);
			CircleController ballScript = balls[i].GetComponent<CircleController>();
			// Labels run 1..n, so the top ball in the queue shows n.
			ballScript.setText(string.Empty+(i+1));
		}
		
		if (Params.type == 1) { man1.SetActive(true); }
		else if (Params.type == 2) { man2.SetActive(true); }
		
		mainCircleText.GetComponent<TextMesh>().text = string.Empty+Settings.currentLevel;
		
		// Firing starts at the top index and counts down, so balls[0] is fired last and its script
		// decides the pass. This needs ballNum of at least 1.
		currentBall = balls.Length-1;
		latestBallScript = balls[0].GetComponent<CircleController>();
		
		AudioSource[] sounds = GetComponents<AudioSource>();
		// Expects at least four AudioSource components on this object, in this order.
		injectSound = sounds[0];
		passSound = sounds[1];
		failSound = sounds[2];
		bgMusic = sounds[3];

		isPlayFailed = false;

		Settings.playBgMusic(bgMusic);
	}
	
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			Application.LoadLevel(Settings.MENU);
			return;
		}
		
		// The phase is judged by the current speed value, so if both speeds are equal, only
		// rotateTime_1 is ever used.
		if (Params.rotateSpeed == Params.rotateSpeed_1) {
			if (rotateTime >= Params.rotateTime_1) {
				rotateTime = 0;
				Params.rotateSpeed = Params.rotateSpeed_2;
			}
		}
		else {
			if (rotateTime >= Params.rotateTime_2) {
				rotateTime = 0;
				Params.rotateSpeed = Params.rotateSpeed_1;
			}
		}
		rotateTime += Time.deltaTime;
		
		if (!Params.isStop) {
			// Rotate takes degrees, so rotateSpeed is in degrees per second about the world -Z
			// axis.
			mainCircle.transform.Rotate(Vector3.back*Params.rotateSpeed*Time.deltaTime, Space.World);
		}
		
		if (Input.GetMouseButtonDown(0)) {
			if (currentBall < 0 ) { return; }

			if (!Params.isStop) Settings.playSound(injectSound);
			
			for (int i=0; i<currentBall; i++) {
				// Each lower ball moves into the slot above it. One Y_STEP of 13 at 200 per second
				// takes 0.065 s.
				float time = (balls[i+1].transform.localPosition.y-balls[i].transform.localPosition.y)/BALL_QUEUE_MOVE_SPEED;
				StartCoroutine(MoveObject(balls[i], balls[i].transform.localPosition, balls[i+1].transform.localPosition, time));
			}
			
			// Moving from the top slot at y 0 to INIT_POS at y 25 takes 25/300, about 0.083 s.
			// Passing true makes the ball run on arrival.
			float overTime = (INIT_POS.y-balls[currentBall].transform.localPosition.y)/BALL_MOVE_SPEED;
			StartCoroutine(MoveObject(balls[currentBall], balls[currentBall].transform.localPosition, INIT_POS, overTime, true));
			currentBall--;
		}
		
		// Runs every frame while stopped, so the flag keeps the fail sounds to a single play and
		// failedSched to a single start.
		if (Params.isStop && !Params.isPassed) {
			if (!isPlayFailed) {
				isPlayFailed = true;
				Settings.stopBgMusic(bgMusic);
				Settings.playSound(failSound);
				StartCoroutine(failedSched(0.5f));
			}

			if(man1.activeSelf) { man1.SetActive(false); }
			if(man2.activeSelf) { man2.SetActive(false); }
		}
		
		// Setting isStop and isPassed here stops this block from running again and halts any
		// MoveObject still in flight.
		if (latestBallScript.isRunning() && !Params.isStop) {
			Settings.stopBgMusic(bgMusic);
			Settings.playSound(passSound);

			if(man1.activeSelf) { man1.SetActive(false); }
			if(man2.activeSelf) { man2.SetActive(false); }
			Params.isStop = true;
			Params.isPassed = true;
			StartCoroutine(passedSched(1f));
		}
		
		if (Params.closedLevel) {
			// At four or more plays, playCount resets only when an interstitial was loaded and
			// shown; otherwise it grows by one per closed level.
			if (Settings.playCount >= 4) {
				try {
					if (jo.Call<bool>("isInterstitialLoaded")) {
						jo.Call("displayInterstitial");
						Settings.playCount = 0;
					}
				}
				catch {}
			} else {
				Settings.playCount++;
			}
			if (Params.isPassed) {
				Settings.currentLevel++;
				
				// passLevel is raised before the wrap below, so finishing the last level stores
				// TOTAL_LEVEL+1 in it.
				if (Settings.passLevel < Settings.currentLevel) {
					Settings.passLevel = Settings.currentLevel;
					Settings.savePassLevel();
				}
				
				if (Settings.currentLevel > Settings.TOTAL_LEVEL) {
					Settings.currentLevel = 1;
				}
				Settings.saveCurrentLevel();
				
				Application.LoadLevel(Settings.PASSED);
			}
			else {
				Application.LoadLevel(Settings.FAILED);
			}
		}
	}
	
	/// <summary>
	/// Moves linearly from source to target over overTime seconds. A stop leaves the object where
	/// it is and skips both the snap and doRun. An overTime of zero skips the loop and snaps
	/// straight to target.
	/// </summary>
	private IEnumerator MoveObject(GameObject go, Vector3 source, Vector3 target, float overTime, bool isShowLine=false) {
		float startTime = Time.time;
		while (Time.time < startTime + overTime) {
			if(Params.isStop) break;
			go.transform.localPosition = Vector3.Lerp(source, target, (Time.time - startTime)/overTime);
			yield return null;
		}
		
		if (!Params.isStop) {
			go.transform.localPosition = target;
			if (isShowLine) {
				CircleController script = go.GetComponent<CircleController>();
				script.doRun();
			}
		}
	}
	
	/// <summary>
	/// Waits overTime seconds by checking Time.time each frame, then sets isGameOver.
	/// </summary>
	private IEnumerator failedSched(float overTime) {
		float startTime = Time.time;
		while (Time.time < startTime + overTime) {
			yield return null;
		}
		
		Params.isGameOver = true;
	}
	
	private IEnumerator passedSched(float overTime) {
		// Zooms the camera in two halves, toward 80 and then 100, at 0.5 s each for overTime 1.
		// Lerp restarts from the current size each frame, so the change eases. Each half ends with
		// a snap to the exact size before closedLevel is set.
		float part = overTime / 2;
		
		float startTime = Time.time;
		Camera camera = mainCamera.GetComponent<Camera>();
		while (Time.time < startTime + part) {
			camera.orthographicSize = Mathf.Lerp(camera.orthographicSize, 80, (Time.time - startTime)/part);
			yield return null;
		}
		camera.orthographicSize = 80;
		
		startTime = Time.time;
		while (Time.time < startTime + part) {
			camera.orthographicSize = Mathf.Lerp(camera.orthographicSize, 100, (Time.time - startTime)/part);
			yield return null;
		}
		camera.orthographicSize = 100;
		
		Params.closedLevel = true;
	}
}
