// The host's part. Unity's scenes are engine assets and are not written: each scene's objects are
// built here in code, as the controllers' fields name them, and registered under their build
// indexes; typed commands give the input and run the frames.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Scenes {
	public static void Start (int index = 0) {
		Application.scenes[Settings.MENU] = Menu;
		Application.scenes[Settings.GAME] = Round;
		Application.scenes[Settings.CHOOSE] = ChooseLevel;
		Application.scenes[Settings.PASSED] = Result<PassedLevelController>;
		Application.scenes[Settings.FAILED] = Result<FailedLevelController>;
		Application.Load (index);
		Application.Frame ();
	}

	public static void Command (string line) {
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 2 && words[0] == "tap") {
			GameObject target = Application.objects.FirstOrDefault (o => o.activeInHierarchy && o.name == words[1]);
			if (target == null) Console.WriteLine ("no active object " + words[1]);
			else Tap (target.transform.position);
		} else if (words.Length == 3 && words[0] == "tap") {
			Tap (new Vector3 (float.Parse (words[1]), float.Parse (words[2])));
		} else if (words.Length == 1 && words[0] == "back") {
			Input.keyDown = KeyCode.Escape;
			Application.Frame ();
		} else if (words.Length == 2 && words[0] == "wait") {
			for (int i = (int)Math.Round (float.Parse (words[1]) * 60); i > 0; i--) Application.Frame ();
		} else if (words.Length == 1 && words[0] == "show") {
			foreach (GameObject o in Application.objects.Where (o => o.activeInHierarchy)) Console.WriteLine (Describe (o));
		} else if (words.Length > 0) {
			Console.WriteLine ("commands: tap NAME, tap X Y, back, wait SECONDS, show");
		}
	}

	// The mouse pressed at a point for one frame, then released there for one frame.
	static void Tap (Vector3 position) {
		Input.mousePosition = position;
		Input.mouseDown = true;
		Application.Frame ();
		Input.mouseUp = true;
		Application.Frame ();
	}

	static string Describe (GameObject o) {
		string line = o.name + " " + o.transform.position;
		TextMesh text = o.GetComponent<TextMesh> ();
		SpriteRenderer sprite = o.GetComponent<SpriteRenderer> ();
		if (text != null) line += " \"" + text.text + "\" " + text.color;
		if (sprite != null && sprite.sprite != null) line += " " + sprite.sprite.name;
		if (sprite != null) line += " " + sprite.color;
		return line;
	}

	static void Menu () {
		GameObject menu = Controller ("menu", "click");
		Text ("levelText", 0, 40);
		Text ("passedLevelText", 0, 32);
		Button ("playBt", 0, 15, 30);
		Button ("chooseBt", 0, 0, 30);
		Make ("soundIcon", 0, 0, Button ("soundBt", -20, -15).transform).AddComponent<SpriteRenderer> ();
		Button ("rateBt", 0, -15);
		Button ("moreBt", 20, -15);
		GameObject promotion = Make ("crossPromotionObj", 0, -40);
		for (int i = 1; i <= 3; i++) {
			GameObject icon = Button ("icon" + i, 26 * (i - 2), 0, 10, promotion.transform);
			Make ("sprite" + i, 0, 0, icon.transform).AddComponent<SpriteRenderer> ();
			icon.SetActive (false);
		}
		promotion.SetActive (false);
		Wire (menu.AddComponent<MenuController> ());
		Wire (menu.AddComponent<CrossPromotionController> ());
	}

	// The ball's pivot is the main circle's centre, INIT_POS: its collider sits off the pivot by the
	// circle's radius, so a ball sent there sits on the circle and turns with it.
	static void Round () {
		GameObject game = Controller ("game", "inject", "pass", "fail", "music");
		GameObject ball = Make ("ballPrefab", 0, 0);
		ball.prefab = true;
		ball.AddComponent<Rigidbody2D> ();
		ball.AddComponent<SpriteRenderer> ();
		CircleCollider2D collider = ball.AddComponent<CircleCollider2D> ();
		collider.radius = 2;
		collider.offset = new Vector2 (0, -20);
		GameObject line = Make ("line", 0, -10, ball.transform);
		line.AddComponent<SpriteRenderer> ();
		line.SetActive (false);
		Text ("textNum", 0, -20, ball.transform);
		Wire (ball.AddComponent<CircleController> ());
		Make ("mainCircle", 0, 25);
		Text ("mainCircleText", 0, 25);
		Make ("man1", -25, -45).SetActive (false);
		Make ("man2", 25, -45).SetActive (false);
		Wire (game.AddComponent<GameController> ());
	}

	static void ChooseLevel () {
		GameObject choose = Controller ("choose", "click");
		GameObject button = Button ("levelBtPrefab", 0, 0);
		button.prefab = true;
		button.AddComponent<SpriteRenderer> ();
		Text ("text", 0, 0, button.transform);
		Wire (button.AddComponent<LevelButtonController> ());
		Make ("board", 0, 0);
		Button ("previewBt", -25, -50);
		Button ("homeBt", 0, -50);
		Button ("nextBt", 25, -50);
		Wire (choose.AddComponent<ChooseLevelController> ());
	}

	static void Result<T> () where T : MonoBehaviour, new() {
		GameObject screen = Controller (typeof (T).Name, "click");
		Text ("passedLevelText", 0, 40);
		Text ("currentLevelText", 0, 32);
		Button ("playBt", 0, 15, 30);
		Button ("chooseLevelBt", 0, 0, 30);
		Button ("homeBt", -20, -15);
		Button ("rateBt", 0, -15);
		Button ("moreBt", 20, -15);
		Wire (screen.AddComponent<T> ());
	}

	// The scene's camera, and the controller's object with its sounds in the order given.
	static GameObject Controller (string name, params string[] sounds) {
		Make ("mainCamera", 0, 0).AddComponent<Camera> ().orthographicSize = 60;
		GameObject controller = Make (name, 0, 0);
		foreach (string sound in sounds) controller.AddComponent<AudioSource> ().name = sound;
		return controller;
	}

	// Sets the controller's public fields as the scene would: each object by the field's name,
	// each sprite named after the field.
	static void Wire (MonoBehaviour controller) {
		foreach (var field in controller.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)) {
			if (field.FieldType == typeof (GameObject)) field.SetValue (controller, Application.objects.First (o => o.name == field.Name));
			if (field.FieldType == typeof (Sprite)) field.SetValue (controller, new Sprite { name = field.Name });
		}
	}

	static GameObject Make (string name, float x, float y, Transform parent = null) {
		GameObject o = new GameObject (name);
		o.transform.parent = parent;
		o.transform.localPosition = new Vector3 (x, y);
		return o;
	}

	static GameObject Text (string name, float x, float y, Transform parent = null) {
		GameObject o = Make (name, x, y, parent);
		o.AddComponent<TextMesh> ();
		return o;
	}

	static GameObject Button (string name, float x, float y, float width = 10, Transform parent = null) {
		GameObject o = Make (name, x, y, parent);
		o.AddComponent<BoxCollider2D> ().size = new Vector2 (width, 10);
		return o;
	}
}
