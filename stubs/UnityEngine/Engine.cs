// Stand-in for the Unity engine's player loop and services (UnityEngine.Application, Time,
// Input, Physics2D, Debug, PlayerPrefs): frames at a fixed 1/60 s, scenes by build index, and
// the members that the host (example/, tests/) uses to register scenes, give input and run frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace UnityEngine {
	public static class Application {
		public static int targetFrameRate;
		public static bool quit;
		// Scene builders by build index, the running scene's objects, and every printed line.
		public static Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		public static List<GameObject> objects = new List<GameObject>();
		public static List<string> log = new List<string>();

		static List<Coroutine> coroutines = new List<Coroutine>();
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
		static int? next;

		public static void LoadLevel(int index) { next = index; }

		public static void Quit() {
			quit = true;
			Debug.Log("quit");
		}

		public static void OpenURL(string url) { Debug.Log("open " + url); }

		internal static IEnumerable<T> Active<T>() {
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<T>()).ToList();
		}

		public static void Frame() {
			Time.frameCount++;
			Time.time = Time.frameCount * Time.deltaTime;
			List<MonoBehaviour> behaviours = Active<MonoBehaviour>().Where(b => b.enabled).ToList();
			foreach (MonoBehaviour b in behaviours.Where(b => !b.awoken)) {
				b.awoken = true;
				b.Send("Awake");
			}
			foreach (MonoBehaviour b in behaviours.Where(b => !b.started)) {
				b.started = true;
				b.Send("Start");
			}
			foreach (MonoBehaviour b in behaviours) {
				if (b.gameObject.activeInHierarchy) b.Send("Update");
			}
			foreach (Coroutine c in coroutines.ToList()) {
				if (c.frame < Time.frameCount) Resume(c);
			}
			CheckTriggers();
			Input.keyDown = null;
			Input.mouseDown = Input.mouseUp = false;
			if (next != null) Load(next.Value);
		}

		// Drops the running scene and builds the one registered under that build index.
		public static void Load(int index) {
			objects.Clear();
			coroutines.Clear();
			touching.Clear();
			next = null;
			Debug.Log("scene " + index);
			scenes[index]();
		}

		internal static Coroutine StartCoroutine(IEnumerator routine) {
			Coroutine c = new Coroutine { routine = routine };
			coroutines.Add(c);
			Resume(c);
			return c;
		}

		// A coroutine waiting on a download resumes once it is done: the frame waits for it, so a
		// run repeats exactly.
		static void Resume(Coroutine c) {
			c.frame = Time.frameCount;
			if (c.routine.Current is WWW www) Task.WaitAny(www.download);
			if (!c.routine.MoveNext()) coroutines.Remove(c);
		}

		// A trigger fires when two circle colliders start to overlap and one of them has a
		// Rigidbody2D.
		static void CheckTriggers() {
			List<CircleCollider2D> circles = Active<CircleCollider2D>().Where(c => c.enabled).ToList();
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < circles.Count; i++) {
				for (int j = i + 1; j < circles.Count; j++) {
					CircleCollider2D a = circles[i], b = circles[j];
					if (!Overlap(a, b)) continue;
					now.Add((a, b));
					if (touching.Contains((a, b)) || (a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null)) continue;
					a.gameObject.SendMessage("OnTriggerEnter2D", b);
					b.gameObject.SendMessage("OnTriggerEnter2D", a);
				}
			}
			touching = now;
		}

		static bool Overlap(CircleCollider2D a, CircleCollider2D b) {
			Vector3 ca = a.transform.TransformPoint(a.offset), cb = b.transform.TransformPoint(b.offset);
			float ra = (a.transform.TransformPoint(a.offset + new Vector3(a.radius, 0)) - ca).magnitude;
			float rb = (b.transform.TransformPoint(b.offset + new Vector3(b.radius, 0)) - cb).magnitude;
			return (ca - cb).magnitude < ra + rb;
		}
	}

	public static class Time {
		public static int frameCount;
		public static float time;
		public static float deltaTime = 1f / 60;
	}

	public enum KeyCode { Escape = 27 }

	// The host sets these for one frame.
	public static class Input {
		public static Vector3 mousePosition;
		public static KeyCode? keyDown;
		public static bool mouseDown, mouseUp;

		public static bool GetKeyDown(KeyCode key) { return keyDown == key; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
	}

	public static class Physics2D {
		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction) {
			return Application.Active<Collider2D>()
				.Where(c => c.enabled && c.Holds(c.transform.InverseTransformPoint(origin) - c.offset))
				.Select(c => new RaycastHit2D { collider = c }).ToArray();
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Application.log.Add(message.ToString());
			Console.WriteLine(message);
		}
	}

	// Kept in a file, so saved values outlast a restart; its place is the PLAYERPREFS setting.
	public static class PlayerPrefs {
		public static string path = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.txt";

		static Dictionary<string, int> Read() {
			if (!File.Exists(path)) return new Dictionary<string, int>();
			return File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]));
		}

		public static bool HasKey(string key) { return Read().ContainsKey(key); }

		public static int GetInt(string key) {
			Dictionary<string, int> values = Read();
			return values.ContainsKey(key) ? values[key] : 0;
		}

		public static void SetInt(string key, int value) {
			Dictionary<string, int> values = Read();
			values[key] = value;
			File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));
		}
	}
}
