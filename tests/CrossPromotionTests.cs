/*
 * Runs the menu against a local promotion server, then with none, and checks which icons show,
 * where, with which sprite, and what a tap opens.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using UnityEngine;
using Xunit;

public class CrossPromotionTests : GameTest {
	[Fact]
	public void MenuShowsTheServedIconsAndOpensTheirLinks () {
		string stubs = Path.Combine (AppContext.BaseDirectory, "../../../../stubs/promo/");
		using (Process server = Process.Start (new ProcessStartInfo ("python3", stubs + "server.py 0") { RedirectStandardOutput = true })) {
			try {
				// The first line the server prints becomes the proxy's port, so promotion requests
				// reach it.
				HttpClient.DefaultProxy = new WebProxy ("http://127.0.0.1:" + server.StandardOutput.ReadLine ());
				Scenes.Start ();
				// Six frames, since 0.1 × 60 = 6; a frame waits for a pending download.
				Do ("wait 0.1");
				Assert.Equal (new[] { "icon1", "icon2" }, Application.objects.Where (o => o.activeInHierarchy && o.name.StartsWith ("icon")).Select (o => o.name));
				// Scenes builds them at -26 and 0, so these were re-placed.
				Assert.Equal ((-13, 13), (Find ("icon1").transform.localPosition.x, Find ("icon2").transform.localPosition.x));
				Assert.Equal ("icon_2", Find ("sprite2").GetComponent<SpriteRenderer> ().sprite.name);
				Do ("tap icon2");
				Assert.Equal ("open " + File.ReadAllLines (stubs + "bundle/url")[1], Application.log.Last ());
			} finally {
				// Stops the server even when an assertion throws.
				server.Kill ();
			}
		}
	}

	[Fact]
	public void WithNoServerTheErrorIsLoggedAndNoIconShows () {
		Scenes.Start ();
		Do ("wait 0.1");
		Assert.Contains (Application.log, l => l.StartsWith ("WWW Error: "));
		Assert.False (Application.objects.First (o => o.name == "crossPromotionObj").activeSelf);
	}
}
