// Stand-in for the ad plug-in's Android class, which the game reaches through AndroidJavaObject:
// an interstitial is always loaded, and showing it prints that it is shown.
using UnityEngine;

namespace com.onetouch.freedots {
	public class PlayAds {
		public bool isInterstitialLoaded() { return true; }

		public void displayInterstitial() { Debug.Log("interstitial shown"); }
	}
}
