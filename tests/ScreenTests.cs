// The menu, screens, loading screens and purchases, played through the example's scenes (Scenes.Register).
using System.Linq;
using UnityEngine;
using Xunit;
using static ScreenKit;

public static class ScreenKit
{
	/// <summary>Fresh engine, the statics a game start has, setup (prefs, store) and then the scene.</summary>
	public static void Open(string scene = "Menu", System.Action setup = null)
	{
		Kit.Reset();
		if (setup != null) setup();
		Scenes.Register();
		Engine.LoadScene(scene);
		Engine.Step();
	}

	/// <summary>A board's lines, top down, each "rank NAME score" as the columns read; the last is the achievements.</summary>
	public static string[] Board(HallOfFame board)
	{
		return board.GetComponentsInChildren<tk2dTextMesh>().GroupBy(t => Mathf.Round(t.transform.localPosition.y * 1000f))
			.OrderByDescending(g => g.Key).Select(g => string.Join(" ", g.OrderBy(t => t.transform.localPosition.x).Select(t => t.CommittedText))).ToArray();
	}

	public static string[] WhiteLines(HallOfFame board)
	{
		return board.GetComponentsInChildren<tk2dTextMesh>().Where(t => t.CommittedColor == Color.white).Select(t => t.CommittedText).ToArray();
	}
}

public class ScreenTests
{
	static void Press(string name)
	{
		Assert.True(Engine.Click(GameObject.Find(name)), name);
		Engine.Step();
	}

	static bool Clickable(string name) { return Engine.Click(GameObject.Find(name)); }
	static string Text(string name) { return GameObject.Find(name).GetComponent<tk2dTextMesh>().CommittedText; }
	static string Sprite(string name) { return GameObject.Find(name).GetComponent<tk2dSprite>().CurrentSprite.name; }
	static string Clip(string name) { return GameObject.Find(name).GetComponent<tk2dAnimatedSprite>().CurrentClip.name; }
	static T Find<T>() where T : Object { return (T)Object.FindObjectOfType(typeof(T)); }
	// Runs until the level is open and its scripts have started.
	static void RunUntil(string level)
	{
		for (int i = 0; i < 600 && Application.loadedLevelName != level; i++) Engine.Step();
		Engine.Step();
	}

	[Fact]
	public void MenuStart()
	{
		Open("Menu", () => PlayerPrefs.SetInt("music", 0));
		// First run: the prefs are saved, sound on; music off as saved, yet playing.
		Assert.Equal(new[] { 1, 0, 1 }, new[] { "sound", "music", "left_right" }.Select(k => PlayerPrefs.GetInt(k, -1)));
		Assert.True(AudioFx.VolumeAudio);
		Assert.True(Camera.main.audio.isPlaying);
		Assert.Equal(0f, Camera.main.audio.volume);
		Assert.True(AdMobAndroid.BannerHidden);
		Assert.Equal(GameState.StateEnum.MENU, GameState.State);
		Assert.Null(GameObject.Find("LeftJoystick"));
		// A button sends its message; the screen it opens switches the menu's buttons off.
		Press("HallOfFame");
		Assert.Equal(GameState.StateEnum.DUALHALLFFAME, GameState.State);
		Assert.False(Clickable("Kind"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PlayKind()
	{
		Open();
		Press("Kind");
		Assert.Equal(GameState.StateEnum.PRELOAD, GameState.State);
		Assert.Equal("kind load", Clip("Kind"));
		Engine.Run(0.5f);
		// The camera flies to the button while the screen fades out.
		Assert.InRange(Camera.main.transform.position.x, -0.5f, -0.1f);
		Assert.InRange(GameObject.Find("Fader").GetComponent<tk2dSprite>().color.a, 0.4f, 0.6f);
		RunUntil("Preload");
		Engine.Step();
		Assert.Equal("23%", Text("Percent"));
		RunUntil("E01L00");
		Assert.Equal("2:21", Text("Timer"));
		Assert.Equal("0", Text("Score"));
		Assert.True(AdMobAndroid.BannerCreated && !AdMobAndroid.BannerHidden);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void EvilButton()
	{
		Open();
		Press("Evil");
		Assert.Equal(GameState.StateEnum.MARKET, GameState.State);
		Assert.NotNull(GameObject.Find("Market(Clone)"));
		Engine.Run(2f);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Null(MenuController.ExtraLevel);

		Open("Menu", () => BillingStore.SetOwned(IAP.PURCHASE_EXTRA_LEVEL, true));
		Press("Evil");
		Assert.NotNull(MenuController.ExtraLevel);
		Assert.Equal("evil load", Clip("Evil"));
		RunUntil("E02L00");
		Assert.Equal("2:21", Text("Timer"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TimedRound()
	{
		Open("E01L00");
		GameController game = Find<GameController>();
		Kit.ThrowAt(GameObject.Find("SnowMan(Clone)"));
		Assert.Equal("5", Text("Score"));
		Engine.Run(131f - Time.timeSinceLevelLoad);
		Assert.Equal("0:10", Text("Timer"));
		Assert.True(game.countdownSoundSource.isPlaying);
		Engine.Run(10.05f);
		HallOfFame board = Find<HallOfFame>();
		Assert.Equal("0:00", Text("Timer"));
		Assert.Equal(GameState.StateEnum.HALLOFFAME, GameState.State);
		// It falls in from above and takes the round's score.
		Assert.True(board.transform.localPosition.y > 1.5f);
		Assert.Equal(new[] { "5", "YOU", "11" }, WhiteLines(board));
		Engine.Run(1.3f);
		Assert.Equal(0f, board.transform.localPosition.y, 3);

		// Two extra minutes owned: 4:21.
		Open("E01L00", () => { BillingStore.SetOwned(IAP.PURCHASE_EXTRA_MINUTE + 0, true); BillingStore.SetOwned(IAP.PURCHASE_EXTRA_MINUTE + 3, true); });
		Assert.Equal("4:21", Text("Timer"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void HallOfFameBoard()
	{
		string prefs = System.IO.Path.GetTempFileName();
		Open("E01L00", () => PlayerPrefs.FilePath = prefs);
		Kit.ThrowAt(GameObject.Find("SnowMan(Clone)"));
		Find<GameController>().DisplayHallOfFame();
		Engine.Step();
		// Presets saved on the first run; 8 lines, then the latest own score with its true rank, in white.
		Assert.Equal(new[] { 300, 250, 200, 160, 120, 90, 60, 40, 20, 10 }, PlayerPrefsX.GetIntArray("scores"));
		Assert.Equal(new[] { "1 SANTA 300", "2 RUDOLPH 250", "3 FROSTY 200", "4 OLAF 160", "5 ELF 120", "6 YETI 90", "7 PENGUIN 60", "8 ICICLE 40", "11 YOU 5", "0/23" },
			Board(Find<HallOfFame>()));
		Assert.Equal(new[] { "5", "YOU", "11" }, WhiteLines(Find<HallOfFame>()));
		Press("Repeat");
		Engine.Step();
		Assert.Equal("2:21", Text("Timer"));

		// Next run: the prefs come back from the file and the new score is appended.
		PlayerPrefs.FilePath = prefs;
		Find<GameController>().DisplayHallOfFame();
		Engine.Step();
		Assert.Equal(new[] { 5, 0 }, PlayerPrefsX.GetIntArray("myScores"));
		Assert.Equal("12 YOU 0", Board(Find<HallOfFame>())[8]);
		Press("Menu");
		Assert.Equal("MenuPreload", Application.loadedLevelName);
		RunUntil("Menu");
		Assert.Equal(GameState.StateEnum.MENU, GameState.State);
		System.IO.File.Delete(prefs);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void MenuHallOfFame()
	{
		Open();
		Press("HallOfFame");
		Assert.Null(GameObject.Find("EvilBoard"));
		Assert.Equal("1 SANTA 300", Board(Find<HallOfFame>())[0]);

		Open("Menu", () => BillingStore.SetOwned(IAP.PURCHASE_EXTRA_LEVEL, true));
		Press("HallOfFame");
		Assert.Null(GameObject.Find("Repeat"));
		// The kind board is still falling in: the switch waits.
		Press("EvilBoard");
		Assert.Single(Object.FindObjectsOfType(typeof(HallOfFame)));
		Engine.Run(1.3f);
		Press("EvilBoard");
		HallOfFame[] boards = (HallOfFame[])Object.FindObjectsOfType(typeof(HallOfFame));
		Assert.Equal(new[] { "1 SANTA 300", "1 KRAMPUS 400" }, boards.Select(b => Board(b)[0]));
		Assert.True(boards[0].IsMoving() && boards[1].IsMoving());
		Engine.Run(1.3f);
		Assert.Equal(-2f, boards[0].transform.localPosition.y, 3);
		Press("Menu");
		Assert.Null(Find<DualHallOfFame>());
		Assert.Equal(GameState.StateEnum.MENU, GameState.State);
		Assert.True(Clickable("Kind"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void SettingsScreen()
	{
		Open();
		Press("Settings");
		Assert.Equal(SettingsState.ON, Settings.State);
		Assert.Equal(GameState.StateEnum.MENU_SETTINGS, GameState.State);
		Assert.Null(GameObject.Find("Restart"));
		Assert.Null(GameObject.Find("Back"));
		Assert.Equal("on", Sprite("Sound"));
		// Each switch is saved and applied at once.
		Press("Sound");
		Press("Music");
		Press("LeftRight");
		Assert.Equal(new[] { "off", "off", "off" }, new[] { "Sound", "Music", "LeftRight" }.Select(Sprite));
		Assert.Equal(new[] { 0, 0, 0 }, new[] { "sound", "music", "left_right" }.Select(k => PlayerPrefs.GetInt(k)));
		Assert.Equal(0f, GameObject.Find("Snowman").audio.volume);
		Assert.Equal(0f, Camera.main.audio.volume);
		Assert.True(GameObject.Find("LeftJoystickFinger").transform.position.x > 0f);
		Press("Close");
		Assert.Equal(SettingsState.OFF, Settings.State);
		Assert.Equal(GameState.StateEnum.MENU, GameState.State);
		Assert.True(Clickable("Kind"));

		// In game it pauses the round, hides the GUI and offers restart and back.
		Open("E01L00");
		Engine.Run(2f);
		Press("Pause");
		Assert.Equal(GameState.StateEnum.SETTINGS, GameState.State);
		Assert.Equal(0f, Time.timeScale);
		Assert.Null(GameObject.Find("Timer"));
		Engine.Run(5f);
		Press("Close");
		Assert.Equal("2:19", Text("Timer"));
		Assert.Equal(GameState.StateEnum.GAME, GameState.State);
		Assert.Equal(1f, Time.timeScale);
		Press("Pause");
		Press("Restart");
		Engine.Step();
		Assert.Equal("2:21", Text("Timer"));
		Press("Pause");
		Press("Back");
		Assert.Equal("MenuPreload", Application.loadedLevelName);
		Assert.Equal(SettingsState.OFF, Settings.State);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AboutScreen()
	{
		Open();
		Press("About");
		Assert.Equal(GameState.StateEnum.ABOUT, GameState.State);
		Assert.False(Clickable("Kind"));
		Engine.Run(0.2f);
		Assert.True(About.isDisplayed);
		Assert.Equal(0f, Time.timeScale);
		Press("Close");
		Assert.Null(Find<About>());
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Clickable("Kind"));
		Assert.Empty(Engine.Errors);
	}

	static float[] Pulse() { return Find<PulseSnowballs>().GetComponentsInChildren<Transform>().Skip(1).Select(t => t.localScale.x).ToArray(); }

	[Fact]
	public void LoadingScreens()
	{
		Open();
		Press("Kind");
		RunUntil("Preload");
		Engine.Step();
		// Five balls 0.4 apart, centred; the wave runs left to right.
		Assert.Equal(new[] { -0.8f, -0.4f, 0f, 0.4f, 0.8f }, Find<PulseSnowballs>().GetComponentsInChildren<Transform>().Skip(1).Select(t => (float)System.Math.Round(t.localPosition.x, 3)));
		Assert.Equal(new[] { 1.5f, 1f, 1f, 1f, 1f }, Pulse());
		Assert.Equal("23%", Text("Percent"));
		Engine.Step(5);
		Assert.Equal(new[] { 1f, 1.5f, 1f, 1f, 1f }, Pulse());
		RunUntil("E01L00");
		Engine.Run(2f);
		Press("Pause");
		Press("Back");
		Engine.Step(2);
		Assert.Equal(new[] { 1f, 1f, 1f, 1f, 1.5f }, Pulse());
		RunUntil("Menu");
		Assert.Equal(GameState.StateEnum.MENU, GameState.State);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Achievements()
	{
		Open("E01L00");
		TouchController player = Find<TouchController>();
		for (int i = 0; i < 7; i++)
		{
			// Each box is in the player's reach.
			Assert.InRange(GameObject.Find("FlyBox" + i).transform.position.x, player.minLimit.x, player.maxLimit.x);
			Kit.ThrowAt(GameObject.Find("FlyBox" + i));
			if (i < 6) Assert.Equal(0, PlayerPrefs.GetInt("CompliteHarmony"));
		}
		// The harmony is passed: the star plays, the key flies out; the board counts it.
		Assert.Equal(1, PlayerPrefs.GetInt("CompliteHarmony"));
		Assert.NotNull(GameObject.Find("STAR(Clone)"));
		Assert.NotNull(GameObject.Find("SecretKey(Clone)"));
		Assert.Equal("70", Text("Score"));
		Find<GameController>().DisplayHallOfFame();
		Engine.Step();
		Assert.Equal("1/23", Board(Find<HallOfFame>()).Last());
		AchieveCounter.ClearAchivements();
		Assert.Equal(0, AchieveCounter.PassedAchievesE01L00());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void SoundAndMusic()
	{
		Open("E01L00", () => { PlayerPrefs.SetInt("sound", 0); PlayerPrefs.SetInt("music", 0); });
		Assert.False(AudioFx.VolumeAudio || MusicFx.VolumeMusic);
		Assert.Equal(0f, Camera.main.audio.volume);
		// A hit box plays its note at volume 0 and its broken propeller on its own source, muted.
		FlyBox box = GameObject.Find("FlyBox0").GetComponent<FlyBox>();
		Kit.ThrowAt(box.gameObject);
		Assert.Equal(0f, GameObject.Find("One shot audio").audio.volume);
		Assert.True(box.audio.isPlaying);
		Assert.Equal(0f, box.audio.volume);
		// Played again while muted, they keep the volumes saved before.
		box.PlayAudioSource();
		MusicFx.PlayAudioMusic(Camera.main.gameObject);
		// The settings pause every sound; switched on they come back at their own volumes.
		Press("Pause");
		Assert.False(box.audio.isPlaying || Camera.main.audio.isPlaying);
		Press("Sound");
		Press("Music");
		Press("Close");
		Assert.True(box.audio.isPlaying && Camera.main.audio.isPlaying);
		Assert.Equal(0.7f, box.audio.volume);
		Assert.Equal(1f, Camera.main.audio.volume);
		// PlayAudioSource calls back when its clip ends; FadeOut when the volume reaches 0.
		FlyBox other = GameObject.Find("FlyBox1").GetComponent<FlyBox>();
		bool played = false, faded = false;
		other.PlayAudioSource(Art.Sound("note", 0.5f), () => played = true);
		Engine.Run(0.45f);
		Assert.False(played);
		Engine.Run(0.1f);
		Assert.True(played);
		other.StartCoroutine(other.audio.FadeOut(Art.Sound("note", 2f), 1f, () => faded = true));
		Engine.Run(0.5f);
		Assert.InRange(other.audio.volume, 0.4f, 0.6f);
		Engine.Run(0.6f);
		Assert.True(faded);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AdsBanner()
	{
		Open();
		Assert.False(AdMobAndroid.BannerCreated);
		Engine.LoadScene("E01L00");
		Engine.Step();
		Assert.True(AdMobAndroid.BannerCreated && !AdMobAndroid.BannerHidden);
		Open("E01L00", () => BillingStore.SetOwned(IAP.PURCHASE_REMOVE_AD, true));
		Assert.False(AdMobAndroid.BannerCreated || AdMobAndroid.BannerHidden);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void MenuSnowmen()
	{
		Open();
		Transform snowman = GameObject.Find("Snowman").transform;
		Engine.Run(0.05f);
		Assert.Equal("show", Clip("Snowman"));
		Engine.Run(0.3f);
		Assert.Equal("idle", Clip("Snowman"));
		for (int i = 0; i < 360 && Clip("Snowman") != "show"; i++) Engine.Step();
		Assert.Equal("show", Clip("Snowman"));
		// The sticks are on once the settings have been up; a throw hits the snowman in the middle.
		Press("Settings");
		Press("Close");
		Engine.SetTouch(1, 1000f, 300f, TouchPhase.Began);
		Engine.Step(2);
		Engine.SetTouch(1, 1000f, 300f, TouchPhase.Ended);
		Engine.Run(0.4f);
		Assert.Equal("death", Clip("Snowman"));
		Assert.Equal(4.03f, snowman.position.z, 3);
		Engine.Run(0.3f);
		Assert.Equal(4f, snowman.position.z, 3);
		// Its message starts the kind level.
		Assert.Equal(GameState.StateEnum.PRELOAD, GameState.State);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void FpsAndRenderQueue()
	{
		Open();
		Renderer renderer = null;
		Engine.Build(() =>
		{
			Art.Obj("FPS").AddComponent<FPSDisplayScript>();
			renderer = Art.Obj("Glow").AddComponent<MeshRenderer>();
			renderer.materials = new[] { new Material(), new Material() };
			renderer.gameObject.AddComponent<SetRenderQueue>();
		});
		Assert.Equal(new[] { 3000, 2000 }, renderer.materials.Select(m => m.renderQueue));
		Engine.Run(2.1f);
		Assert.Equal("61", Engine.GuiLabels.Single());
		Assert.Empty(Engine.Errors);
	}
}
