/*
 * Holds global game settings in statics: scene build indices, the sound flag, and the current and
 * highest passed level, all persisted through PlayerPrefs. readDataSaved loads stored values and
 * keeps the defaults for any key not yet written; each save method writes one value.
 */
using UnityEngine;

[System.Serializable]
public class Settings {

	private static string currentLevelKey = "com.raltator.freedots.currentLevelKey";
	private static string passLevelKey = "com.raltator.freedots.passLevelKey";
	private static string soundSettingsKey = "com.raltator.freedots.soundSettingsKey";

	/// <summary>
	/// Set when the class is first initialised, from the length of the level table.
	/// </summary>
	public static int TOTAL_LEVEL = LevelFactory.levels.Length;

	public static int MENU = 0;
	public static int GAME = 1;
	public static int CHOOSE = 2;
	public static int PASSED = 3;
	public static int FAILED = 4;

	public static bool sound = true;
	public static int currentLevel = 1;
	public static int passLevel = 1;
	public static int playCount = 0;

	/// <summary>
	/// Sound effects that go through this method are silenced while sound is off, without callers
	/// checking the flag themselves.
	/// </summary>
	public static void playSound(AudioSource au){		
		if(sound){
			au.Play ();
		}
	}

	public static void playBgMusic(AudioSource au){			
		if(sound && !au.isPlaying){
			au.Play ();
		}	
	}
	
	public static void stopBgMusic(AudioSource au){		
		if(sound && au.isPlaying){			
			au.Stop ();
		}	
	}

	public static void readDataSaved(){
		if(PlayerPrefs.HasKey(currentLevelKey)){
			currentLevel = PlayerPrefs.GetInt(currentLevelKey);
		}

		if(PlayerPrefs.HasKey(passLevelKey)){
			passLevel = PlayerPrefs.GetInt(passLevelKey);
		}
			
		if(PlayerPrefs.HasKey(soundSettingsKey)){
			// Sound is saved as 1 or 0, and any nonzero stored value reads as on.
			sound = PlayerPrefs.GetInt(soundSettingsKey) != 0;
		}
	}

	public static void saveCurrentLevel(){
		PlayerPrefs.SetInt(currentLevelKey, currentLevel);
	}

	public static void savePassLevel(){
		PlayerPrefs.SetInt(passLevelKey, passLevel);
	}
	
	public static void saveSoundSettings(){
		PlayerPrefs.SetInt(soundSettingsKey, sound? 1: 0);
	}
}
