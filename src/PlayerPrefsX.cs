using UnityEngine;

public class PlayerPrefsX {
	public static void SetBool(string name, bool booleanValue) {
		// Stored as 1 or 0, since PlayerPrefs has no bool type.
		PlayerPrefs.SetInt(name, booleanValue ? 1 : 0);
	}
	
	// Returns true if value is 1
	public static bool GetBool(string name) {
		// A missing key reads as 0, giving false.
		return PlayerPrefs.GetInt(name) == 1 ? true : false;
	}
	
	// Returns defaultValue if key does not exist.
	public static bool GetBool (string name, bool defaultValue) {
		if (PlayerPrefs.HasKey(name)) {
			return PlayerPrefsX.GetBool(name);
		}
		return defaultValue;
	}
}
