using UnityEngine;

public enum SettingsState { OFF, ON }
public enum ToggleState { OFF, ON }

/// <summary>
/// The settings screen (sound, music and left/right switches; restart and back in game) and the
/// saved prefs, 1 = on. In game the round waits while the screen is up.
/// </summary>
public class Settings : MonoBehaviour
{
	public enum Prefs { sound, music, left_right }

	public GameObject boardRestart;
	public GameObject boardBack;
	// One switch sprite per pref, in Prefs order, showing "on" or "off".
	public tk2dSprite[] switches;

	public static SettingsState State { get; private set; }

	/// <summary>
	/// Saves the prefs as read, so the first run stores all three ON.
	/// </summary>
	public static void LoadSettings()
	{
		foreach (Prefs pref in System.Enum.GetValues(typeof(Prefs)))
		{
			PlayerPrefs.SetInt(pref.ToString(), GetPref(pref));
		}
	}

	// Read straight from PlayerPrefs, so it works before any scene object wakes.
	public static int GetPref(Prefs pref)
	{
		return PlayerPrefs.GetInt(pref.ToString(), (int)ToggleState.ON);
	}

	private bool InGame()
	{
		return GameState.State == GameState.StateEnum.SETTINGS;
	}

	void Awake()
	{
		State = SettingsState.ON;
		if (InGame())
		{
			Time.timeScale = 0;
			AudioFx.PauseAll();
			MusicFx.PauseAll();
		}
		for (int i = 0; i < switches.Length; i++)
		{
			ShowSwitch((Prefs)i);
		}
	}

	private void ShowSwitch(Prefs pref)
	{
		tk2dSprite sprite = switches[(int)pref];
		sprite.spriteId = sprite.GetSpriteIdByName(GetPref(pref) == (int)ToggleState.ON ? "on" : "off");
	}

	private bool Toggle(Prefs pref)
	{
		PlayerPrefs.SetInt(pref.ToString(), 1 - GetPref(pref));
		ShowSwitch(pref);
		return GetPref(pref) == (int)ToggleState.ON;
	}

	// The switches' kvButton messages; TouchController and Joystick read left_right each frame.
	void SwitchSound()
	{
		AudioFx.ChangeAllVolumeAudio(Toggle(Prefs.sound));
	}

	void SwitchMusic()
	{
		MusicFx.ChangeAllVolumeAudio(Toggle(Prefs.music));
	}

	void SwitchLeftRight()
	{
		Toggle(Prefs.left_right);
	}

	void Restart()
	{
		Close();
		Application.LoadLevel(Application.loadedLevelName);
	}

	void Back()
	{
		Close();
		Application.LoadLevel("MenuPreload");
	}

	void OnDestroy()
	{
		State = SettingsState.OFF;
	}

	void Close()
	{
		Destroy(gameObject);
		if (InGame())
		{
			Time.timeScale = 1;
			AudioFx.UnpauseAll();
			MusicFx.UnpauseAll();
			GameState.State = GameState.StateEnum.GAME;
			GameController.EnableGUI(true);
		}
		else
		{
			GameState.State = GameState.StateEnum.MENU;
			(FindObjectOfType(typeof(MenuController)) as MenuController).EnableMenuGameButtons(true);
		}
	}
}
