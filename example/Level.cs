// The base of every level scene: the player (TouchController) carrying the camera and its GUI, the two sticks,
// the snowball prefab, GameController and the parallax layers "Plan1" (near) and "Plan2" (far).
using UnityEngine;

public static class Level
{
	/// <summary>The prefabs a level loads by name: the ParticleFactory particles ("Particles/TYPE") and the achievements' "SecretKey".</summary>
	public static void RegisterPrefabs()
	{
		foreach (ParticleType type in System.Enum.GetValues(typeof(ParticleType)))
		{
			GameObject particle = Art.Prefab(type.ToString());
			particle.AddComponent<ParticleSystem>();
			Engine.RegisterPrefab("Particles/" + type, particle);
		}
		GameObject key = Art.Prefab("SecretKey");
		Art.Sprite(key, "key");
		key.AddComponent<Animation>();
		key.AddComponent<SecretKey>().secretKeySound = Art.Sound("key");
		Engine.RegisterPrefab("SecretKey", key);
	}

	/// <summary>Builds the level's base inside a scene builder; targets go under GameObject.Find("Plan1"/"Plan2").</summary>
	public static GameController Build(string levelName)
	{
		GameObject player = Art.Obj("Player");
		TouchController touch = player.AddComponent<TouchController>();
		touch.minLimit = new Vector3(-1f, -0.5f, 0f);
		touch.maxLimit = new Vector3(1f, 0.5f, 0f);

		// The camera plays the music and holds GameController; the GUI texts sit 1 unit in front of it.
		GameObject cam = Art.Obj("Main Camera", player.transform);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>().orthographicSize = 1f;
		cam.AddComponent<MainCamera>();
		AudioSource music = cam.AddComponent<AudioSource>();
		music.clip = Art.Sound("music", 60f);
		cam.AddComponent<MusicFx>();
		GameObject gui = Art.Obj("GUI", cam.transform, 0f, 0f, 1f);
		GameController game = cam.AddComponent<GameController>();
		game.timer = Art.Text("Timer", gui.transform);
		game.scoreText = Art.Text("Score", gui.transform);
		game.player = player;
		game.settings = Scenes.SettingsPrefab();
		game.hallOfFame = Scenes.HallOfFamePrefab(levelName);
		game.bonusBox = Art.Prefab("BonusBox");
		game.countdownSound = Art.Sound("countdown", 10f);
		game.countdownSoundSource = Art.Obj("Countdown", cam.transform).AddComponent<AudioSource>();
		game.scenaRect = new Rect(-4f, -3f, 8f, 7f);

		touch.leftJoystick = Stick("LeftJoystick", Joystick.FillType.Left, cam.transform, true);
		touch.rightJoystick = Stick("RightJoystick", Joystick.FillType.Right, cam.transform, false);
		touch.snowBall = SnowBallPrefab();

		PlaneScroller scroller = Art.Obj("PlaneScroller").AddComponent<PlaneScroller>();
		scroller.planes.Add(Layer("Plan1", scroller.transform, 4f, 1f, 0));
		scroller.planes.Add(Layer("Plan2", scroller.transform, 8f, 0.5f, 1));
		return game;
	}

	/// <summary>The thrown snowball: a round trigger, a "fly" sprite clip and the Animation its flight plays on.</summary>
	public static GameObject SnowBallPrefab()
	{
		GameObject ball = Art.Prefab("SnowBall");
		ball.AddComponent<SnowBall>();
		Art.Animated(ball, "fly*");
		CapsuleCollider round = ball.AddComponent<CapsuleCollider>();
		round.radius = 0.1f;
		round.height = 0.2f;
		ball.AddComponent<Animation>();
		return ball;
	}

	// Sticks sit at the world origin (Joystick shifts its zone by its position); their fingers ride with the camera.
	static Joystick Stick(string name, Joystick.FillType fill, Transform cam, bool moveFinger)
	{
		GameObject go = Art.Obj(name);
		go.tag = "joystick";
		Joystick stick = go.AddComponent<Joystick>();
		stick.fillType = fill;
		stick.fadeGUI = true;
		stick.normalize = true;
		stick.deadZone = new Vector2(0.2f, 0.2f);
		GameObject finger = Art.Obj(name + "Finger", cam, 0f, -0.7f, 1f);
		stick.FingerSprite = Art.Sprite(finger, "finger");
		FingerArrows arrows = finger.AddComponent<FingerArrows>();
		arrows.moveFinger = moveFinger;
		arrows.deltaTime = 1f;
		stick.arrowSprites = new tk2dSprite[0];
		if (moveFinger)
		{
			arrows.left = Arrow("left", finger, -0.15f, 0f);
			arrows.right = Arrow("right", finger, 0.15f, 0f);
			arrows.top = Arrow("top", finger, 0f, 0.15f);
			arrows.bottom = Arrow("bottom", finger, 0f, -0.15f);
			stick.arrowSprites = System.Array.ConvertAll(new[] { arrows.left, arrows.right, arrows.top, arrows.bottom }, a => a.GetComponent<tk2dSprite>());
		}
		return stick;
	}

	static GameObject Arrow(string name, GameObject finger, float x, float y)
	{
		GameObject arrow = Art.Obj(name, finger.transform, x, y, 0f);
		Art.Sprite(arrow, "arrow");
		arrow.AddComponent<Animation>();
		return arrow;
	}

	static Parallax Layer(string name, Transform parent, float z, float speed, int index)
	{
		Parallax layer = Art.Obj(name, parent, 0f, 0f, z).AddComponent<Parallax>();
		layer.PlanSpeed = speed;
		layer.PlanIndex = index;
		return layer;
	}
}
