using System;
using UnityEngine;

// Starts the game on the menu, then runs frames from typed commands until the input ends or the
// game quits.
public static class Program {
	public static void Main () {
		Scenes.Start ();
		string line;
		while (!Application.quit && (line = Console.ReadLine ()) != null) {
			Scenes.Command (line);
		}
	}
}
