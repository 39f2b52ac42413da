// The scenes the game loads by name, built in code with placeholder art: just the objects the game's scripts look up.
using UnityEngine;

public static class Scenes
{
	public static void Register()
	{
		Level.RegisterPrefabs();
		GameObject about = Art.Prefab("About");
		about.AddComponent<Animation>();
		// The About Close button sends "Hide" to the About prefab itself.
		Button("Close", about.transform, 0.8f, 0.5f, about, "Hide", "close*");
		about.AddComponent<About>();
		Engine.RegisterPrefab("About", about);
		Engine.RegisterPrefab("Market", Art.Prefab("Market"));
		// The object RegisterPrefab returns is used to add Advertising to the registered prefab.
		Engine.RegisterPrefab("Advertising", Art.Prefab("Advertising")).AddComponent<Advertising>();

		GameObject pulse = Art.Prefab("Snowballs");
		// The loading row uses a bare "SnowBall" prefab, with no sprite, collider or SnowBall
		// script, unlike Level.SnowBallPrefab.
		pulse.AddComponent<PulseSnowballs>().snowball = Art.Prefab("SnowBall");
		Engine.RegisterScene("Menu", Menu);
		// Both preload scenes share one pulse prefab and differ only in loadMenu.
		Engine.RegisterScene("Preload", () => Preload(pulse, false));
		Engine.RegisterScene("MenuPreload", () => Preload(pulse, true));
		Engine.RegisterScene("E01L00", () => Game("E01L00"));
		Engine.RegisterScene("E02L00", () => Game("E02L00"));
	}

	// A kvButton with a box collider and an animated sprite ("name*" loops, see Art.Animated).
	static tk2dAnimatedSprite Button(string name, Transform parent, float x, float y, GameObject target, string message, params string[] clips)
	{
		GameObject go = Art.Obj(name, parent, x, y, 0f);
		Art.Box(go, 0.3f, 0.2f, 0.1f);
		kvButton button = go.AddComponent<kvButton>();
		button.target = target;
		button.message = message;
		// The sprite is returned so callers can take its gameObject or keep it as a settings
		// switch.
		return Art.Animated(go, clips);
	}

	// The menu: the player carries the camera (MenuController, music), the fader and the buttons.
	static void Menu()
	{
		GameObject player = Art.Obj("Player");
		player.AddComponent<Animation>();
		TouchController touch = player.AddComponent<TouchController>();
		GameObject cam = Art.Obj("Main Camera", player.transform);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>().orthographicSize = 1f;
		cam.AddComponent<AudioSource>().clip = Art.Sound("music", 60f);
		cam.AddComponent<MusicFx>();
		MenuController menu = cam.AddComponent<MenuController>();
		menu.camera = cam;
		menu.player = player;
		menu.settings = SettingsPrefab();
		GameObject dual = Art.Prefab("DualHallOfFame");
		DualHallOfFame hallOfFame = dual.AddComponent<DualHallOfFame>();
		hallOfFame.kindHallOfFamePrefab = HallOfFamePrefab("E01L00");
		hallOfFame.evilHallOfFamePrefab = HallOfFamePrefab("E02L00");
		// The two board buttons send their messages to the DualHallOfFame object itself.
		hallOfFame.kindHallOfFameButton = Button("KindBoard", dual.transform, -1.2f, 0.8f, dual, "KindHallOfFameButtonClicked", "kind board*").gameObject;
		hallOfFame.evilHallOfFameButton = Button("EvilBoard", dual.transform, 1.2f, 0.8f, dual, "EvilHallOfFameButtonClicked", "evil board*").gameObject;
		menu.hallOfFame = dual;
		// Each play button has a looping clip and a play-once "load" clip, and it messages the
		// camera, which holds MenuController.
		menu.kindPlay = Button("Kind", player.transform, -0.5f, 0f, cam, "StartKind", "kind*", "kind load").gameObject;
		menu.evilPlay = Button("Evil", player.transform, 0.5f, 0f, cam, "StartEvil", "evil*", "evil load").gameObject;
		Button("HallOfFame", player.transform, -1.2f, -0.7f, cam, "DisplayHallOfFame", "hall of fame*");
		Button("Settings", player.transform, 0f, -0.7f, cam, "DisplaySettings", "settings*");
		Button("About", player.transform, 1.2f, -0.7f, cam, "DisplayAbout", "about*");
		GameObject fader = Art.Obj("Fader", cam.transform, 0f, 0f, 0.5f);
		// The fader starts fully transparent, so the menu stays visible until MenuFader raises its
		// alpha.
		Art.Sprite(fader, "fader").color = Color.clear;
		menu.fader = fader.AddComponent<MenuFader>();

		// The sticks go on once About or the settings have been up; a throw then can hit the snowman.
		touch.leftJoystick = Stick("LeftJoystick", Joystick.FillType.Left, cam.transform);
		// Unlike Level's sticks, these get no FingerArrows and no arrow sprites, and they keep
		// Joystick's default dead zone and options.
		touch.rightJoystick = Stick("RightJoystick", Joystick.FillType.Right, cam.transform);
		touch.snowBall = Level.SnowBallPrefab();
		Art.Obj("PlaneScroller").AddComponent<PlaneScroller>();
		// The snowman sits at depth 4 with a looping idle clip and play-once show and death clips;
		// its box collider is what a thrown ball enters.
		GameObject snowman = Art.Obj("Snowman", null, 0f, -0.1f, 4f);
		Art.Animated(snowman, "idle*", "show", "death");
		Art.Box(snowman, 0.4f, 0.6f, 0.6f);
		snowman.AddComponent<Animation>();
		snowman.AddComponent<AudioSource>();
		SnowmanMenuAnimation menuSnowman = snowman.AddComponent<SnowmanMenuAnimation>();
		menuSnowman.hitSound = Art.Sound("hit");
		menuSnowman.messageObject = cam;
		// The snowman targets the same camera and message as the Kind button.
		menuSnowman.messageName = "StartKind";
	}

	static Joystick Stick(string name, Joystick.FillType fill, Transform cam)
	{
		GameObject go = Art.Obj(name);
		go.tag = "joystick";
		Joystick stick = go.AddComponent<Joystick>();
		stick.fillType = fill;
		// The finger sits 0.7 below and 1 in front of the camera, the same place Level.Stick uses.
		stick.FingerSprite = Art.Sprite(Art.Obj(name + "Finger", cam, 0f, -0.7f, 1f), "finger");
		stick.arrowSprites = new tk2dSprite[0];
		return stick;
	}

	// "Preload" opens MenuController.LevelName, "MenuPreload" (loadMenu) the menu.
	static void Preload(GameObject pulse, bool loadMenu)
	{
		LevelPreloader preloader = Art.Obj("Preloader").AddComponent<LevelPreloader>();
		preloader.loadMenu = loadMenu;
		preloader.snowBallsPrefab = pulse;
		GameObject snowman = Art.Obj("PreloaderSnowman", preloader.transform, 0f, 0.3f, 0f);
		preloader.snowmanPreloader = snowman.AddComponent<SnowmanPreloader>();
		// The percent text is 0.3 above the snowman, so it ends up 0.6 above the preloader.
		Art.Text("Percent", snowman.transform, 0f, 0.3f, 0f);
	}

	/// <summary>The walking snowman prefab: a capsule 0.6 high around its pivot (legs below 40%, head above 80%).</summary>
	public static SnowMan SnowmanPrefab()
	{
		GameObject go = Art.Prefab("SnowMan");
		// Art.Animated gives clip i sprite id i, so this order sets the sprite ids 0 to 5.
		Art.Animated(go, "walk*", "deathLegs", "deathHead", "death1", "death2", "death3");
		CapsuleCollider capsule = go.AddComponent<CapsuleCollider>();
		capsule.height = 0.6f;
		capsule.radius = 0.15f;
		go.AddComponent<Animation>();
		return go.AddComponent<SnowMan>();
	}

	// A level: Level.Build's base, the pause button, a walking snowman line, the ads and, in E01L00, the fly boxes.
	static void Game(string levelName)
	{
		GameController game = Level.Build(levelName);
		// The pause button sits on the GUI object (the timer's parent) and sends DisplaySettings
		// to the camera that holds GameController.
		Button("Pause", game.timer.transform.parent, 1.6f, 0.85f, game.gameObject, "DisplaySettings", "pause*");
		Transform plan1 = GameObject.Find("Plan1").transform;
		// The spawner is placed under Plan1, so it scrolls with the near layer.
		SnowMansSpawner line = Art.Obj("SnowMansSpawner", plan1).AddComponent<SnowMansSpawner>();
		line.snowman = SnowmanPrefab().gameObject;
		line.rotation = Quaternion.identity;
		line.xMinLimit = -1.5f;
		line.xMaxLimit = 1.5f;
		// With these values, at most 4 snowmen are out at once, each worth 5 points; they spawn at
		// (3, 0, 4) every 2 to 4 seconds and stay between x = -1.5 and 1.5.
		line.max = 4;
		line.deathScore = 5;
		line.spawnPosition = new Vector3(3f, 0f, 4f);
		line.spawnInterval = new Vector2(2f, 4f);
		Art.Obj("AdMob").AddComponent<AdMob>();
		// Only E01L00 gets fly boxes; every other level returns here.
		if (levelName != "E01L00")
		{
			return;
		}
		// ConvertAll over new int[7] only supplies seven slots, and all boxes share this one array
		// of seven note sounds.
		AudioClip[] sounds = System.Array.ConvertAll(new int[7], i => Art.Sound("note"));
		for (int i = 0; i < 7; i++)
		{
			// The boxes are placed at x = -0.9 + 0.3i, which gives -0.9, -0.6 and so on up to 0.9,
			// all at height 0.6.
			GameObject go = Art.Obj("FlyBox" + i, plan1, -0.9f + i * 0.3f, 0.6f, 0f);
			Art.Box(go, 0.25f, 0.4f, 0.6f);
			go.AddComponent<Animation>();
			go.AddComponent<AudioSource>();
			FlyBox box = go.AddComponent<FlyBox>();
			// Box i gets the colour whose enum value is i.
			box.boxColor = (FlyBox.BoxColor)i;
			box.deathScore = 10;
			box.boxSounds = sounds;
			box.boxHitSound = Art.Sound("box hit");
			box.vintBrokenSound = Art.Sound("vint broken");
			box.flyModule = Art.Obj("Vint", go.transform, 0f, 0.25f, 0f);
			// The Vint child sits 0.25 above the box and carries the looping propeller and
			// parachute clips with their death clips.
			Art.Animated(box.flyModule, "vint*", "vint_death", "parashut*", "parashut_death");
			box.box = Art.Obj("Box", go.transform);
			Art.Sprite(box.box, "box", "box_death");
		}
	}

	public static GameObject SettingsPrefab()
	{
		GameObject screen = Art.Prefab("Settings");
		Settings settings = screen.AddComponent<Settings>();
		// Settings reads switches by (int)Prefs, so this order of Sound, Music, LeftRight must
		// stay in the Prefs order; the "on!" and "off!" clips become sprites named "on" and "off",
		// which ShowSwitch looks up.
		settings.switches = new tk2dSprite[]
		{
			Button("Sound", screen.transform, 0.3f, 0.4f, screen, "SwitchSound", "on!", "off!"),
			Button("Music", screen.transform, 0.3f, 0.15f, screen, "SwitchMusic", "on!", "off!"),
			Button("LeftRight", screen.transform, 0.3f, -0.1f, screen, "SwitchLeftRight", "on!", "off!"),
		};
		settings.boardRestart = Button("Restart", screen.transform, -0.4f, -0.5f, screen, "Restart", "restart*").gameObject;
		settings.boardBack = Button("Back", screen.transform, 0.4f, -0.5f, screen, "Back", "back*").gameObject;
		// Close sends "Close" to the settings screen itself.
		Button("Close", screen.transform, 0.8f, 0.6f, screen, "Close", "close*");
		return screen;
	}

	// The Hall of Fame board of a level, with its first-run names and scores.
	public static GameObject HallOfFamePrefab(string levelName)
	{
		GameObject board = Art.Prefab("HallOfFame");
		board.AddComponent<Animation>();
		HallOfFame hof = board.AddComponent<HallOfFame>();
		hof.LEVEL_NAME = levelName;
		hof.textPrefab = Art.Prefab("Line");
		hof.textPrefab.AddComponent<tk2dTextMesh>();
		hof.topYPosition = 0.7f;
		hof.leftColXPosition = -0.6f;
		hof.middleColXPosition = -0.45f;
		hof.rightColXPosition = 0.6f;
		// Only E01L00 gets the kind list; any other level name gets the evil list.
		bool kind = levelName == "E01L00";
		hof.namesInit = kind
			? new[] { "Santa", "Rudolph", "Frosty", "Olaf", "Elf", "Yeti", "Penguin", "Icicle", "Sleigh", "Mitten" }
			: new[] { "Krampus", "Grinch", "Jack Frost", "Wraith", "Ghoul", "Banshee", "Gargoyle", "Imp", "Bat", "Rat" };
		// Each list holds ten names and ten scores, with the scores in falling order.
		hof.scoresInit = kind
			? new[] { 300, 250, 200, 160, 120, 90, 60, 40, 20, 10 }
			: new[] { 400, 320, 260, 200, 150, 110, 80, 50, 30, 15 };
		// Repeat and Menu send their messages to the board itself.
		hof.repeatButton = Button("Repeat", board.transform, -0.4f, -0.9f, board, "Repeat", "repeat*").gameObject;
		Button("Menu", board.transform, 0.4f, -0.9f, board, "Menu", "menu*");
		return board;
	}
}
