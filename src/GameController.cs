#define DEBUG_LEVEL_ERROR

#if UNITY_EDITOR
#define DEBUG_LEVEL_LOG
#endif

using UnityEngine;

public class GameController : MonoBehaviour
{
	private const int	DEFAULT_GAME_TIME = 141;

	private int 			gameTime;
	public static GameController mainController;
	private GameController()
	{
		// initialize audio - sounds & music
		AudioFx.Initialize(Settings.GetPref(Settings.Prefs.sound)==(int)ToggleState.ON);
		MusicFx.Initialize(Settings.GetPref(Settings.Prefs.music)==(int)ToggleState.ON);

		MammothTrigger = false;
		mainController= this;
	}

	public GameObject settings;
	public GameObject player;
	public GameObject hallOfFame;

	public GameObject bonusBox;

	public int bonusTime = 20;
	public bool bonusCycle = true;
	
	private FlyBox.BoxColor prevBoxColor = FlyBox.BoxColor.none;
	public bool BoxTrigger(FlyBox.BoxColor color)
	{
		bool res = false;
		
		if ((int)prevBoxColor == (int)color - 1) 
		{
			prevBoxColor = color;
			res = true;
		} 
		else 
		{
			prevBoxColor = FlyBox.BoxColor.none;
		}
		
		if (prevBoxColor == FlyBox.BoxColor.violet) 
		{
			if (bonusCycle)
			{
				GameObject bBox = Instantiate(bonusBox) as GameObject;
				Destroy(bBox, bonusTime);

				Object[] objects = FindObjectsOfType(typeof(FlyBox));
				FlyBox box = null;
				for(int i=0; i<objects.Length; i++)
				{
					box = (FlyBox)objects[i];
					if (box.boxColor == color)
					{
						AchieveCounter.SetAchievePassed(AchieveCounter.Achieves_E01L00.CompliteHarmony, box.gameObject);
						break;
					}
				}
			}

			prevBoxColor = FlyBox.BoxColor.none;
		}

		return res;
	}

	public AudioClip countdownSound;
	public AudioSource countdownSoundSource;
	
	public int frameFreq = 30;

	private int catCount = 3;

	// Text meshes
	public tk2dTextMesh timer;
	public tk2dTextMesh	scoreText;
	// Scene with bounds etc.
	public Rect	scenaRect;

	private void Awake ()
	{
		// adjust text element positions
		float height = Camera.main.pixelHeight;
		float width = Camera.main.pixelWidth;
		timer.transform.position
			= Camera.main.ScreenToWorldPoint(new Vector3(width - 10, height, 1));
		scoreText.transform.position
			= Camera.main.ScreenToWorldPoint(new Vector3(10, height, 1));
	}

	////////////////// Score

	private int score = 0;

	void Start ()
	{
		Cursor.Activate(false);
		
		// show banner
		AdMob.ShowBanner();

		// Initial score
		AddScore (0);
		Time.timeScale = 1;
		
		// Setup audio
		countdownSoundSource.clip = countdownSound;
		countdownSoundSource.loop = false;
		countdownSoundSource.volume = 0.9f;
		MusicFx.PlayAudioMusic (gameObject);
		
		GameState.State = GameState.StateEnum.GAME;
		
		gameTime = InitGameTime();
	}

	private int InitGameTime()
	{
		string productId = IAP.PURCHASE_EXTRA_MINUTE;
		
		int extraTime = 0;
		for(int i=0; i<5; i++)
		{
			if (IAP.IsProductPurchased(productId + i))
			{
				++extraTime;
			}
		}

		return DEFAULT_GAME_TIME + extraTime*60;
	}
	
	// Internal helpers
	private int _min;
	private int _sec;

	private bool isEndSound = false;

	private bool isPaused = false;

	public void StartBonusInCastle(int durationBonus)
	{
		bonusTimeInCastle = gameTime - (int)Time.timeSinceLevelLoad;
		gameTime += durationBonus;
		isBonusInCastle = true;
	}

	public void StopBonusInCastle()
	{
		isBonusInCastle = false;
	}

	bool isBonusInCastle = false;
	int bonusTimeInCastle = 0;
	void Update ()
	{
		int timeLeft = gameTime - (int) Time.timeSinceLevelLoad - (isBonusInCastle ? bonusTimeInCastle : 0);

		// Update timer
		int min = timeLeft / 60;
		int sec = timeLeft % 60;
		// Adjust displayed  time for pretty display
		if ((gameTime - Time.timeSinceLevelLoad) < 0.3) 
		{
			sec = 0;
			min = 0;
		}
			
		if (min != _min || sec != _sec)
		{
			timer.text = string.Format ("{0}:{1:00}", min		, sec);
			timer.Commit();
			
			_min = min;
			_sec = sec;
		}
		if (Time.frameCount % frameFreq == 0) 
		{
			System.GC.Collect ();
		}

		if (!isBonusInCastle && timeLeft <= 0 && !isPaused)
		{
			DisplayHallOfFame ();
		}

		if (isBonusInCastle)
		{
			if (countdownSoundSource.isPlaying)
			{
				countdownSoundSource.Pause();
				isEndSound = false;
			}
		}

		if (Settings.GetPref (Settings.Prefs.sound) == (int)ToggleState.ON) {
			if (timeLeft <= 10 && timeLeft != 0 && !isEndSound && !isBonusInCastle) {
				isEndSound = true;
				countdownSoundSource.loop = false;
				countdownSoundSource.volume = 0.9f;
				if (!isBonusInCastle && !countdownSoundSource.isPlaying) {
					countdownSoundSource.Play ();
				}
			}
		}

		if (isEndSound) {
			if (Settings.State != SettingsState.OFF) {
				if (countdownSoundSource.isPlaying) {
					countdownSoundSource.Pause ();
				}
			} else {
				if (!countdownSoundSource.isPlaying) {
					countdownSoundSource.Play ();
				}
			}
		} 
	}


	public void DisplayHallOfFame ()
	{
		// correct orthographic size
		Camera.main.orthographicSize = 1.0f;
		
		GameState.State = GameState.StateEnum.HALLOFFAME;

		MusicFx.StopAudioMusic (gameObject);
		
		isPaused = true;

		GameObject hallOfFameInstance = Instantiate (hallOfFame) as GameObject;
		hallOfFameInstance.transform.parent = player.transform;
		
			HallOfFame hof = hallOfFameInstance.GetComponent<HallOfFame> ();
			if (hof) {
				hof.FallAnimation ();
			}
			hof.PushNewMyScore (score);
	}

	public void DisplaySettings ()
	{
		bool showSettings = true;
		
		if ( (gameTime - (int)Time.timeSinceLevelLoad > 1) && showSettings )
		{
			GameState.State = GameState.StateEnum.SETTINGS;
			
			// Hide all GUI element
			EnableGUI (false);
			
			GameObject settingsInstance = Instantiate (settings) as GameObject;
			settingsInstance.transform.parent = player.transform;
		}
	}

	// Add number to score
	public void AddScore (int count)
	{
		score += count;
		if (scoreText != null)
		{
			scoreText.text = score + "";
			scoreText.Commit ();
		}
	}
	
	///// MAMMOTH /////

	private bool _mammothTrigger;
	public bool MammothTrigger 
	{ 
		get
		{
			return _mammothTrigger;
		}
		set
		{
			_mammothTrigger = value;
			if (_mammothTrigger)
			{
				MammothGroup mammothGrp = (MammothGroup) FindObjectOfType(typeof(MammothGroup));
				mammothGrp.BroadcastMessage("ActivateMammoth");
			}
		}
	}
	
	public void OnCatDeath()
	{
		--catCount;
		if (catCount <= 0)
		{
			MammothTrigger = true;
		}
	}
	
	public static void EnableGUI(bool enable)
	{
		if(!enable)
		{
			GameObject gui = GameObject.Find("GUI");
			if (gui)
			{
				gui.SetActiveRecursively(enable);
			}
		}
		else
		{
			Camera.main.gameObject.SetActiveRecursively(true);
		}
	}
}
