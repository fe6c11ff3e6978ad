/*
 * Holds three fixed store addresses, and each static method passes one of them to
 * Application.OpenURL, which opens it on the platform.
 */
using UnityEngine;

[System.Serializable]
public class RateUtils {	
	private const string OtherGamesUrl = "market://search?q=pub:RaltaTor";
	private const string RateUrl = "market://details?id=com.raltator.freedots";
	private const string SuperJumpUrl = "market://details?id=com.superjump.zendaza";
	
	public static void Rate ()
	{
		Application.OpenURL(RateUrl);
	}

	public static void OtherGames() {
		Application.OpenURL(OtherGamesUrl);
	}

	public static void SuperJump() {
		Application.OpenURL(SuperJumpUrl);
	}
}
