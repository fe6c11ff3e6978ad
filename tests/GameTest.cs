using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using UnityEngine;

// Each test starts the game afresh, with its own saved data, and drives it as a player does.
public abstract class GameTest {
	protected GameTest () {
		PlayerPrefs.path = Path.GetTempFileName ();
		Settings.currentLevel = Settings.passLevel = 1;
		Settings.sound = true;
		Settings.playCount = 0;
		Application.quit = false;
		Application.log.Clear ();
		// The promotion server is asked through a proxy: here nothing listens there.
		HttpClient.DefaultProxy = new WebProxy ("http://127.0.0.1:9");
		CrossPromotionController.cp_version = 0;
	}

	protected static void Do (params string[] commands) {
		foreach (string command in commands) Scenes.Command (command);
	}

	protected static GameObject Find (string name) {
		return Application.objects.First (o => o.activeInHierarchy && o.name == name);
	}

	protected static bool Printed (string line) {
		return Application.log.Contains (line);
	}
}
