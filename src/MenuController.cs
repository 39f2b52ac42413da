/*
 * Runs the main menu scene. Awake loads settings, starts music and sound with volumes from the
 * saved preferences, picks a quality level from the Android version and reapplies the current
 * resolution. Start hides the ad banner, initialises purchases, hides the GUI and sets the MENU
 * state. StartKind and StartEvil fly the camera to the chosen entry, slide the player, store the
 * scene name in the static LevelName read by the preload scene, and set PRELOAD, while LoadLevel
 * opens the Preload scene. The Display methods spawn the hall of fame, market, about and settings
 * overlays and switch GameState to match.
 */
using UnityEngine;

public class MenuController : MonoBehaviour
{
	private const string EXTRA_LEVEL_NAME = "E02L00";
	private const string LEVEL_NAME = "E01L00";

	public GameObject camera;
	public GameObject player;
	public GameObject settings;
	public GameObject hallOfFame;

	public GameObject kindPlay;
	public GameObject evilPlay;

	public MenuFader fader;
	
	public GameObject gui;

	public static AssetBundle ExtraLevel {get; set;}
	
	/// <summary>
	/// Static so it survives the scene change; LevelPreloader reads it to choose which scene to
	/// load.
	/// </summary>
	public static string LevelName {get; private set;}
	
	private TouchController 	touchController;
	
	private void Awake()
	{
		Settings.LoadSettings();

		MusicFx.Initialize(true);
		MusicFx.PlayAudioMusic(gameObject);
		MusicFx.ChangeAllVolumeAudio(Settings.GetPref(Settings.Prefs.music) != (int)ToggleState.OFF);

		AudioFx.Initialize(true);
		AudioFx.ChangeAllVolumeAudio(Settings.GetPref(Settings.Prefs.sound) != (int)ToggleState.OFF);

		SetCorrectQuality();

		Screen.SetResolution (Screen.currentResolution.width, Screen.currentResolution.height, false);
	}
	
	private void SetCorrectQuality()
	{
		int aver = AndroidVersion.GetAndroidVersion ();

		// Android versions below 11 get quality level 0, others level 1.
		QualitySettings.SetQualityLevel(aver < 11 ? 0 : 1);
	}

	// Use this for initialization
	void Start ()
	{
		Cursor.Activate(false);

		AdMob.HideBanner();

		IAP.Init();
		
		// Setup time
		Time.timeScale = 1;
		// And hide UI
		GameController.EnableGUI(false);
		
		// Setup state
		GameState.State = GameState.StateEnum.MENU;
		
		// look for our touches...
		touchController = FindObjectOfType(typeof(TouchController)) as TouchController;
		// Touch pads stay off on the main menu; About and settings turn them on.
		EnableTouchController(false);
	}

	private void StartKind()
	{
		kindPlay.transform.position = new Vector3(kindPlay.transform.position.x,
		                                   kindPlay.transform.position.y,
		                                   0.1f);
		moveCameraToObject(kindPlay);

		tk2dAnimatedSprite sprite = kindPlay.GetComponent<tk2dAnimatedSprite>();
		sprite.Play("kind load");

		loadLevelAnimation();

		LevelName = LEVEL_NAME;

		GameState.State = GameState.StateEnum.PRELOAD;
	}
	
	private void StartEvil()
	{
		// The extra level starts only when IAP.IsLevelDownloaded returns true; otherwise the
		// market opens.
		if (IAP.IsLevelDownloaded())
		{
			Market.DownloadLevelFromURL();
			
			// set new position
			evilPlay.transform.position = new Vector3(evilPlay.transform.position.x,
			                                          evilPlay.transform.position.y,
			                                          0.1f);
			moveCameraToObject(evilPlay);
			
			tk2dAnimatedSprite sprite = evilPlay.GetComponent<tk2dAnimatedSprite>();
			sprite.Play("evil load");
			
			loadLevelAnimation();
			
			LevelName = EXTRA_LEVEL_NAME;
			
			GameState.State = GameState.StateEnum.PRELOAD;
		}
		else
		{
			DisplayMarket();
		}
	}

	private void moveCameraToObject(GameObject moveTo)
	{
		// The camera flies for 1 second to a point 0.1 above the object at z 0, keeping its
		// rotation and scale.
		AnimationFactory.FlyXYZRotateXYZWScaleXYZ(
			camera,
			new Vector3(moveTo.transform.position.x,
			            moveTo.transform.position.y+0.1f,
			            0),
			1.0f,
			camera.transform.rotation,
			camera.transform.localScale,
			"CameraFly");
	}

	private void loadLevelAnimation()
	{
		// turn the fader on
		fader.fade = true;

		// Turn GUI of
		GameController.EnableGUI(false);

		// A 0.4 s clip slides the player's local x and y to 0 and holds z, played under the name
		// move.
		AnimationCurve posX = AnimationCurve.Linear(0.0f, player.transform.localPosition.x, 0.4f, 0.0f);
		AnimationCurve posY = AnimationCurve.Linear(0.0f, player.transform.localPosition.y, 0.4f, 0.0f);
		AnimationCurve posZ = AnimationCurve.Linear(0.0f, player.transform.localPosition.z, 0.4f, player.transform.localPosition.z);

		AnimationClip clipPosArrow = new AnimationClip();
		clipPosArrow.SetCurve("", typeof(Transform), "localPosition.x", posX);
		clipPosArrow.SetCurve("", typeof(Transform), "localPosition.y", posY);
		clipPosArrow.SetCurve("", typeof(Transform), "localPosition.z", posZ);
		
		player.animation.AddClip(clipPosArrow, "move");

		player.animation.Play("move");
	}
	
	private void LoadLevel()
	{
		Application.LoadLevel("Preload");
	}
	
	// Show hall of fame screen
	private void DisplayHallOfFame()
	{
		// Asserts the hall of fame is not already open, then disables the menu buttons under it.
		D.Assert(GameState.State != GameState.StateEnum.HALLOFFAME, "HoF is already shown");

		GameState.State = GameState.StateEnum.HALLOFFAME;
		
		EnableMenuGameButtons(false);
		
		GameObject hallOfFameInstance = Instantiate (hallOfFame) as GameObject;
		hallOfFameInstance.transform.parent = player.transform;
	}
	
	public void DisplayMarket()
	{
		D.Assert(GameState.State != GameState.StateEnum.MARKET, "Market is already shown");

		GameState.State = GameState.StateEnum.MARKET;
		
		// The market prefab is loaded from Resources on each call and is not parented to the
		// player.
		GameObject marketInstance = Instantiate(Resources.Load("Market") as GameObject) as GameObject;
		marketInstance.transform.localPosition = new Vector3(0f, 0f, 0.9f);
	}
	
	public void EnableMenuGameButtons(bool enable) 
	{		
		// includeInactive follows enable, so enabling also reaches inactive children while
		// disabling reaches only active ones. Each found button has its collider toggled and its
		// animation played or stopped.
		Component[] components = player.GetComponentsInChildren (typeof(kvButton), enable);
		
		foreach (Component comp in components)
		{
			Collider collider = comp.gameObject.collider;
			if (collider != null)
			{
				collider.enabled = enable;
			}
			
			tk2dAnimatedSprite sprite = comp.GetComponent<tk2dAnimatedSprite> ();
			if (sprite != null)
			{
				if (enable)
				{
					sprite.Play();
				}
				else
				{
					sprite.Stop();
				}
			}
		}
	}
	
	private void DisplayAbout()
	{
		GameState.State = GameState.StateEnum.ABOUT;

		EnableMenuGameButtons(false);
		EnableTouchController(true);

		// Loaded from Resources on each call and parented to the player.
		GameObject aboutInstance = Instantiate(Resources.Load ("About") as GameObject) as GameObject;
		aboutInstance.transform.parent = player.transform;
	}
	
	private void EnableTouchController(bool enable)
	{
		if (touchController != null)
		{
			touchController.EnableTouchPads(enable);
		}
	}
	
	private GameObject settingsInstance = null;
	
	private void DisplaySettings()
	{
		// Settings open only while Settings.State is OFF; the instance is created once and reused.
		if (Settings.State == SettingsState.OFF)
		{
			EnableMenuGameButtons(false);
			EnableTouchController(true);
			
			// Hide all GUI element
			GameController.EnableGUI(false);
			
			if (settingsInstance == null)
			{
				settingsInstance = Instantiate (settings) as GameObject;
			}
			
			Settings set = settingsInstance.GetComponent<Settings>();
			set.transform.parent = player.transform;
			// The restart and back boards are hidden in the menu copy of settings.
			set.boardRestart.gameObject.SetActiveRecursively(false);
			set.boardBack.gameObject.SetActiveRecursively(false);
			
			GameState.State = GameState.StateEnum.MENU_SETTINGS;
		}
	}

	private void DisplaySettingsEvil()
	{
			DisplaySettings();
	}
}
