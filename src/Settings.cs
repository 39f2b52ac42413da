using UnityEngine;

public enum SettingsState { OFF, ON }
public enum ToggleState { OFF, ON }

public class Settings : MonoBehaviour
{
	public enum Prefs { sound, music, left_right }

	public GameObject boardRestart;
	public GameObject boardBack;

	public static SettingsState State { get; private set; }
	public static void LoadSettings() { }
	public static int GetPref(Prefs pref) { return 1; }
}
