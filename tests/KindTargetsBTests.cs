// Kind level targets from the player's throw to the scenario's end.
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using A = AchieveCounter.Achieves_E01L00;

public class KindTargetsBTests
{
	static GameController game;
	static string Score { get { return game.scoreText.CommittedText; } }
	static bool Passed(A a) { return PlayerPrefs.GetInt(a.ToString()) == 1; }
	static T Find<T>() where T : UnityEngine.Object { return (T)UnityEngine.Object.FindObjectOfType(typeof(T)); }

	static void Lv(Action targets)
	{
		Kit.Reset();
		game = Kit.Level("E01L00", targets);
	}

	// A target in a layer (null: a prefab): a box thick in z, an Animation, an AudioSource, sprite clips as Art.Animated names them.
	static GameObject Go(string name, string layer, float x, float y, params string[] clips)
	{
		GameObject go = layer == null ? Art.Prefab(name) : Art.Obj(name, GameObject.Find(layer).transform, x, y, 0f);
		if (clips.Length > 0) Art.Animated(go, clips);
		Art.Box(go, 0.3f, 0.3f, 1f);
		go.AddComponent<Animation>();
		go.AddComponent<AudioSource>().clip = Art.Sound(name);
		return go;
	}
	static T Target<T>(string name, string layer, float x, float y, params string[] clips) where T : Component
	{
		return Go(name, layer, x, y, clips).AddComponent<T>();
	}

	// The frame 1 of a sprite clip sends its event (tk2d frame events).
	static void Event(GameObject go, string clip, string info)
	{
		tk2dSpriteAnimation lib = go.GetComponent<tk2dAnimatedSprite>().anim;
		tk2dSpriteAnimationFrame frame = lib.clips[lib.GetClipIdByName(clip)].frames[1];
		frame.triggerEvent = true;
		frame.eventInfo = info;
	}

	// An editor clip on the object's Animation, not playing by itself, whose events come 0.1 s apart.
	static void Clip(GameObject go, params string[] events)
	{
		AnimationClip clip = new AnimationClip();
		for (int i = 0; i < events.Length; i++) clip.AddEvent(new AnimationEvent { functionName = events[i], time = 0.1f * (i + 1) });
		go.animation.clip = clip;
		go.animation.playAutomatically = false;
	}

	static ElectricBox box;
	static Bird bird;
	static BirdOnFence fenceBird;

	// A child part (ice, shock, fly) with its sprite clips and an editor clip (the ice cracks).
	static GameObject Part(Component owner, string name, params string[] clips)
	{
		GameObject go = Art.Obj(name, owner.transform);
		if (clips.Length > 0) Art.Animated(go, clips);
		go.AddComponent<Animation>();
		Clip(go);
		return go;
	}

	// The electric box, a frozen bird and the bird on the fence, whose flight clip ends in ChangeToDeath.
	static void Birds()
	{
		box = Target<ElectricBox>("ElectricBox", "Plan1", 0f, 0f, "spark", "open", "snow");
		box.hit1Sound = Art.Sound("crack");
		box.hit2CycleSound = Art.Sound("hum");
		box.hit3Sound = Art.Sound("zap");
		box.snow = Art.Obj("BoxSnow", box.transform, 0f, 0.2f, 0f);
		box.snow.AddComponent<Rigidbody>().useGravity = false;
		bird = Target<Bird>("Bird", "Plan1", 0.8f, 0.3f);
		bird.shockObject = Part(bird, "Shock", "shock");
		bird.flyObject = Part(bird, "Fly", "fly", "flyshock", "death");
		bird.iceObject = Part(bird, "Ice");
		bird.deathSound = Art.Sound("chirp");
		fenceBird = Target<BirdOnFence>("BirdOnFence", "Plan1", -0.8f, 0.3f);
		fenceBird.ice = Part(fenceBird, "Ice");
		fenceBird.fly = Part(fenceBird, "Fly", "idle*", "fly*", "death");
		fenceBird.deathScore = 2;
		fenceBird.animation.clip = Art.MoveClip(0.5f, 1f, "ChangeToDeath");
		fenceBird.animation.playAutomatically = false;
	}

	[Fact]
	public void ElectricBoxBirds()
	{
		Lv(() => { Birds(); Aliens(); });
		GameObject snow = box.snow;
		Kit.ThrowAt(box.gameObject);
		Engine.Run(1.1f);
		Assert.False(snow);
		Kit.ThrowAt(box.gameObject);
		Assert.Equal("open", box.Anim.CurrentClip.name);
		Assert.True(box.audio.loop && box.audio.isPlaying);
		// The third hit shocks every bird (5 each): ShootTransformer.
		Kit.ThrowAt(box.gameObject);
		Assert.Equal("snow", box.Anim.CurrentClip.name);
		Assert.False(box.audio.loop);
		Assert.True(Passed(A.ShootTransformer));
		Assert.Equal("8", Score);
		Engine.Run(0.5f);
		Assert.True(bird.flyObject.active && bird.animation.IsPlaying("fly"));
		Kit.ThrowAt(box.gameObject);
		Assert.Equal("8", Score);
		// The flying bird hit: 50, it falls and is gone.
		Kit.ThrowAt(bird.gameObject);
		Assert.Equal("death", bird.flyObject.GetComponent<tk2dAnimatedSprite>().CurrentClip.name);
		Assert.Equal("58", Score);
		Engine.Run(2f);
		Assert.False(bird);
		// The shocked bird on the fence flies up: 25, FindAlien, the alien's door opens.
		Kit.ThrowAt(fenceBird.gameObject);
		Engine.Run(1.1f);
		Assert.True(Passed(A.FindAlien));
		Assert.Equal("83", Score);
		Assert.Equal("door", alien.Anim.CurrentClip.name);
		Assert.False(fenceBird);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void FrozenBirds()
	{
		Lv(Birds);
		Kit.ThrowAt(bird.gameObject);
		Kit.ThrowAt(fenceBird.gameObject);
		Assert.Equal("7", Score);
		Engine.Run(1f);
		Assert.False(bird || fenceBird);
		Assert.False(Passed(A.FindAlien));
		Assert.Empty(Engine.Errors);
	}

	static AlienInBox alien;
	static Antenna antenna;
	static GameObject tower;

	// A prefab sprite playing one clip whose frame 1 sends info.
	static GameObject Sprite(string name, string info)
	{
		GameObject go = Art.Prefab(name);
		Art.Animated(go, name);
		go.AddComponent<Animation>();
		Event(go, name, info);
		return go;
	}

	// The alien chain: the alien in the box, the antenna, the run-and-smoke clip that brings the dynamite and the
	// pressing alien, the ice with the UFO under it, the castle the UFO crashes into.
	static void Aliens()
	{
		alien = Target<AlienInBox>("AlienInBox", "Plan1", 1.6f, -0.4f, "door", "exit_out", "exit_antenna", "exit_in", "signal_success", "close");
		Event(alien.gameObject, "signal_success", "jump");
		alien.deathScore = 10;
		alien.waveObj = Sprite("wave", "");
		alien.alienJump = Target<AlienJump>("AlienJump", null, 0f, 0f).gameObject;
		alien.alienJump.animation.clip = Art.MoveClip(0.5f, -1f);
		antenna = Target<Antenna>("Antenna", "Plan1", 0.4f, 0.8f, "signal*");
		antenna.waveObj = alien.waveObj;

		AlienRunSmoke run = Target<AlienRunSmoke>("AlienRunSmoke", "Plan1", 1.2f, -0.9f);
		Clip(run.gameObject, "AlienRunSmokeAnim", "ShowDinamit", "ShowAlienOnDinamitTrigger");
		run.alienRun = Target<AlienRun>("AlienRun", null, 0f, 0f, "run").gameObject;
		run.dinamitObj = Target<Dinamit>("Dinamit", null, 0f, 0f).gameObject;
		run.dinamitObj.GetComponent<Dinamit>().deathScore = 5;
		run.positionDinamitObj = new Vector3(-1.2f, -0.6f, 0f);
		run.dinamitTriggerObj = Art.Prefab("DinamitTrigger");
		run.dinamitTriggerObj.AddComponent<DinamitTrigger>();
		run.positionDinamitTriggerObj = new Vector3(0f, 0.2f, 0f);
		AlienPressTrigger press = Target<AlienPressTrigger>("AlienPress", null, 0f, 0f, "press");
		Event(press.gameObject, "press", "press");
		run.alienOnTriggerObj = press.gameObject;
		run.positionAlienOnTrigger = new Vector3(-1.2f, 0.1f, 0f);
		press.deathScore = 30;
		press.alienBlackObj = Target<AlienBlack>("AlienBlack", null, 0f, 0f).gameObject;
		press.alienBlackObj.animation.clip = Art.MoveClip(0.5f, 0.5f, "UFOMove");
		press.explosionObj = Sprite("explosion", "boom");
		press.positionExplosion = run.positionDinamitObj;
		UfoInWater water = Target<UfoInWater>("UfoInWater", null, 0f, 0f, "emerge");
		press.ufoObj = water.gameObject;
		press.positionUfo = new Vector3(-1.8f, -0.8f, 0f);
		water.ufoPosY = 0.3f;
		UfoFly ufo = Target<UfoFly>("UfoFly", null, 0f, 0f, "alien_in_ufo*", "ufo_broken*");
		water.ufoFlyObj = ufo.gameObject;
		ufo.deathScore = 100;
		ufo.castleName = "Castle";
		ufo.explosionObj = press.explosionObj;
		ufo.positionCastle = new Vector3(2.5f, 0.5f, 0f);
		SnowmanRunFromCastle exit = Art.Prefab("SnowmanRunFromCastle").AddComponent<SnowmanRunFromCastle>();
		exit.snowman = Target<SnowMan>("SnowMan", null, 0f, 0f, "walk*").gameObject;
		exit.spawnInterval = new Vector2(0.1f, 0.2f);
		ufo.snowmanSpawner = exit.gameObject;
		ufo.snowmanSponerPos = new Vector3(2.5f, 0f, 5f);

		Smoke smoke = Art.Obj("Smoke", run.transform).AddComponent<Smoke>();
		smoke.gameObject.AddComponent<Animation>();
		Clip(smoke.gameObject, "ShowSmoke");
		smoke.smokePuffObj = Target<SmokePuff>("SmokePuff", null, 0f, 0f, "puff").gameObject;
		Art.Animated(Art.Obj("Ice", GameObject.Find("Plan1").transform, -1.8f, -0.8f), "break").gameObject.AddComponent<IceBreak>();
		tower = Art.Obj("Tower", Art.Obj("Castle", GameObject.Find("Plan2").transform, 2.5f, 0.5f).transform);
		tower.tag = "Castle";
		Art.Animated(tower, "whole!", "destroy");
	}

	[Fact]
	public void AlienChain()
	{
		Lv(Aliens);
		GameObject.Find("Plan1").transform.position += new Vector3(0f, 0.5f, 0f);
		// The door opens (the bird on the fence); the antenna is hit and still sends when the alien waves: the link.
		alien.PlayOpenDoor();
		Kit.ThrowAt(antenna.gameObject);
		Assert.False(antenna.collider.enabled);
		Engine.Run(10f);
		// The alien jumps out (10), runs, the dynamite and the pressing alien come: ShootinLocator.
		Assert.Equal("10", Score);
		Assert.True(Passed(A.ShootinLocator));
		Dinamit dinamit = Find<Dinamit>();
		Kit.ThrowAt(dinamit.gameObject);
		Assert.Equal("15", Score);
		Engine.Run(2f);
		// Boom (30): ShootInTnT, the antenna and the dynamite go, the ice breaks, the black alien takes the UFO out of the water.
		Assert.True(Passed(A.ShootInTnT));
		Assert.Equal("45", Score);
		Assert.False(antenna.gameObject.active);
		Assert.False(dinamit);
		Engine.Run(1f);
		UfoFly ufo = Find<UfoFly>();
		Assert.Null(Find<UfoInWater>());
		// The crash starts where the UFO was hit, in its layer raised by 0.5.
		float y = ufo.transform.localPosition.y;
		Kit.ThrowAt(ufo.gameObject);
		Assert.True(Passed(A.ShootInUFO));
		Assert.Equal("ufo_broken", ufo.Anim.CurrentClip.name);
		Assert.Equal(y, ufo.transform.localPosition.y, 1);
		Assert.Equal("145", Score);
		// It crashes into the castle: the tower breaks and the snowmen run out.
		Engine.Run(3f);
		Assert.Equal("destroy", tower.GetComponent<tk2dAnimatedSprite>().CurrentClip.name);
		Assert.NotEmpty(UnityEngine.Object.FindObjectsOfType(typeof(SnowMan)));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AntennaSendsFirst()
	{
		Lv(Aliens);
		// The antenna already sends when the alien comes out to wave: the alien makes the link, and the antenna stays off.
		Kit.ThrowAt(antenna.gameObject);
		alien.PlayOpenDoor();
		Engine.Run(10f);
		Assert.True(Passed(A.ShootinLocator));
		Assert.False(antenna.collider.enabled);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AlienWithoutSignal()
	{
		Lv(Aliens);
		alien.upsetSound = Art.Sound("upset");
		alien.closeDoorSound = Art.Sound("close");
		// No antenna sends: after its waves the alien goes back in, upset, and comes out again.
		alien.PlayOpenDoor();
		Engine.Run(9f);
		Assert.Equal("upset", alien.audio.clip.name);
		Assert.Null(Find<AlienJump>());
		// Hit while it waves: the door shuts, the waves go.
		for (int i = 0; i < 600 && alien.transform.childCount == 0; i++) Engine.Step();
		Kit.ThrowAt(alien.gameObject);
		Engine.Step();
		Assert.Equal("close", alien.Anim.CurrentClip.name);
		Assert.Equal(0, alien.transform.childCount);
		Assert.False(alien.collider.enabled);
		Assert.Equal("0", Score);
		Assert.Empty(Engine.Errors);
	}

	static Owl owl;
	static Enemy[] flags;
	static SnowManInCastle owner;
	static CastleTable table;
	static CastleWall[] walls;

	// The castle: four flags and two windows under the owl, the owl (whose hit calls the owner out), the owner and his table.
	static void Castle()
	{
		owl = Target<Owl>("Owl", "Plan1", 0f, 0.6f, "idle*", "wake_up");
		owl.hitSound = Art.Sound("hoot");
		flags = new Enemy[6];
		for (int i = 0; i < 6; i++)
		{
			flags[i] = i < 4 ? (Enemy)Target<Flag>("Flag", "Plan1", i * 0.6f - 1.5f, -0.6f, "wave*", "death") : Target<CastleWindow>("Window", "Plan1", i * 0.6f - 1.5f, -0.6f);
			flags[i].deathScore = 1;
		}
		owner = Target<SnowManInCastle>("CastleOwner", "Plan1", 0.8f, 0f, "exit", "idle*", "hit", "in");
		owner.deathScore = 20;
		owner.messageObject = owl.gameObject;
		owl.messageObject = owner.gameObject;
		owl.messageHit = "DoExitAnimation";
		table = Target<CastleTable>("CastleTable", "Plan1", -0.8f, 0f, "stand!", "fall");
		table.animation.AddClip(Art.MoveClip(0.5f, 0.1f), "TableRoll");
		// The castle's walls, pinned to the view's edges and the castle bonus bounds.
		CastleBonusManager bonus = Art.Obj("CastleBonus").AddComponent<CastleBonusManager>();
		bonus.theMinSceneBonusBound = new Vector3(0.2f, 0f, 0f);
		bonus.theMaxSceneBonusBound = new Vector3(-0.2f, 0f, 0f);
		walls = new CastleWall[2];
		for (int i = 0; i < 2; i++)
		{
			walls[i] = Art.Sprite(Art.Obj("Wall", GameObject.Find("Plan1").transform, 0f, 0.5f), "wall").gameObject.AddComponent<CastleWall>();
			walls[i].right = i == 1;
		}
	}

	[Fact]
	public void FlagsCastleWindowsOwl()
	{
		Lv(Castle);
		Assert.Equal(-16f / 9 + 0.7f, walls[0].transform.position.x, 3);
		Assert.Equal(16f / 9 - 0.7f, walls[1].transform.position.x, 3);
		float z = owl.transform.position.z;
		foreach (Enemy flag in flags.Take(5)) Kit.ThrowAt(flag.gameObject);
		Assert.Equal(z, owl.transform.position.z);
		Kit.ThrowAt(flags[5].gameObject);
		Engine.Run(0.5f);
		Assert.Equal("6", Score);
		Assert.All(flags, f => Assert.False(f));
		Assert.Equal(z - 20f, owl.transform.position.z, 3);
		Assert.True(Passed(A.ShootInAllFlag));
		Kit.ThrowAt(owl.gameObject);
		Assert.Equal("wake_up", owl.Anim.CurrentClip.name);
		Assert.True(Passed(A.ShootInOwl));
		Engine.Run(1.5f);
		Assert.Equal("idle", owl.Anim.CurrentClip.name);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void SnowmanInCastleAndTable()
	{
		Lv(Castle);
		foreach (Enemy flag in flags) Kit.ThrowAt(flag.gameObject);
		// While the owner is in, the table only rolls.
		Kit.ThrowAt(table.gameObject);
		Assert.True(table.animation.IsPlaying("TableRoll"));
		// The owl's hit calls him out; a hit on him sends him back in, and the owl can be hit again.
		Kit.ThrowAt(owl.gameObject);
		Assert.False(owl.collider.enabled);
		Engine.Run(0.5f);
		Assert.Equal("idle", owner.Anim.CurrentClip.name);
		Kit.ThrowAt(owner.gameObject);
		Engine.Run(0.5f);
		Assert.Equal("in", owner.Anim.CurrentClip.name);
		Assert.True(owl.collider.enabled);
		// Out again, the table falls on him: ShootInCastleOwner, he goes in and is gone.
		Kit.ThrowAt(owl.gameObject);
		Engine.Run(0.5f);
		Kit.ThrowAt(table.gameObject);
		Assert.Equal("fall", table.Anim.CurrentClip.name);
		Assert.True(Passed(A.ShootInCastleOwner));
		Engine.Run(0.5f);
		Assert.Equal("in", owner.Anim.CurrentClip.name);
		Assert.True(owl.collider.enabled);
		Assert.Equal("26", Score);
		Engine.Run(2f);
		Assert.False(owner);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void GopherShot()
	{
		Gopher gopher = null;
		Lv(() => { gopher = Target<Gopher>("Gopher", "Plan2", 0.5f, -0.3f); gopher.deathScore = 15; });
		Assert.NotEqual(Gopher.StageType.DEATH, gopher.Stage);
		Kit.ThrowAt(gopher.gameObject);
		Assert.Equal(Gopher.StageType.DEATH, gopher.Stage);
		Engine.Step();
		Assert.False(gopher);
		Assert.Equal("15", Score);
		Assert.True(Passed(A.ShootInGopher));
		Assert.Empty(Engine.Errors);
	}

	static int Points { get { return int.Parse(Score); } }
	static DanceSnowmenScenario dance;
	static GameObject mobile;

	// The slopes: parachute snowmen (sold), a skiing snowman, a walking line for the dance, the snowman mobile's prefab.
	static void Slopes()
	{
		Transform plan = GameObject.Find("Plan1").transform;
		SnowmanParashut chute = Target<SnowmanParashut>("Parashut", null, 0f, 0f);
		chute.deathScore = 7;
		chute.Fly = Art.Obj("Fly", chute.transform);
		chute.Falls = Art.Obj("Falls", chute.transform);
		chute.Death = Art.Obj("Death", chute.transform);
		SnowmanParashutSpawner chutes = Art.Obj("ParashutSpawner", plan).AddComponent<SnowmanParashutSpawner>();
		chutes.snowmanParashut1 = chutes.snowmanParashut2 = chute.gameObject;
		chutes.spawnInterval = new Vector2(0.5f, 1f);
		chutes.max = 1;

		SnowManSkiing skier = Target<SnowManSkiing>("Skier", null, 0f, 0f, "ski*", "death");
		skier.deathScore = 4;
		skier.shoutSound = Art.Sound("shout");
		AnimationClip run = new AnimationClip();
		run.SetCurve("", typeof(Transform), "localPosition.x", AnimationCurve.Linear(0f, -1.5f, 12f, 1.5f));
		run.SetCurve("", typeof(Transform), "localPosition.y", AnimationCurve.Linear(0f, -0.9f, 12f, -0.9f));
		run.AddEvent(new AnimationEvent { functionName = "ShoutSound", time = 0.3f });
		skier.animation.clip = run;
		SnawManSkiingSpawner skiers = Art.Obj("SkiingSpawner", plan).AddComponent<SnawManSkiingSpawner>();
		skiers.snowmanSkiing = skier.gameObject;
		skiers.spawnInterval = new Vector2(0.5f, 1f);

		SnowMansSpawner line = Art.Obj("SnowMansSpawner", plan).AddComponent<SnowMansSpawner>();
		line.snowman = Target<SnowMan>("SnowMan", null, 0f, 0f, "walk*", "death1", "death2", "death3").gameObject;
		line.max = 2;
		line.rotation = Quaternion.identity;
		line.spawnPosition = new Vector3(0f, -0.4f, 4f);
		line.spawnInterval = new Vector2(1f, 2f);
		dance = Art.Obj("DanceScenario").AddComponent<DanceSnowmenScenario>();
		dance.danceSnowManLeft = dance.danceSnowManRight = Target<DanceSnowman>("Dancer", null, 0f, 0f, "dance*").gameObject;
		dance.danceSnowManLeft.GetComponent<Enemy>().deathScore = 9;
		dance.theDurationDance = 3f;

		mobile = Target<SnowManMobile>("SnowmanMobile", null, 0f, 0f).gameObject;
		Art.Obj("Wheel", mobile.transform).AddComponent<SnowmanMobileWheel>();
	}

	[Fact]
	public void ParachuteSkiingMobileDance()
	{
		// Unpaid, no parachute snowman comes.
		Lv(Slopes);
		Engine.Run(3f);
		Assert.Null(Find<SnowmanParashut>());
		BillingStore.SetOwned(IAP.PURCHASE_EXTRA_LEVEL, true);
		game = Kit.Level("E01L00", Slopes);
		// Owned, one drops under the view, opens its parachute, is hit (7) and falls out.
		Engine.Run(2f);
		SnowmanParashut chute = Find<SnowmanParashut>();
		Assert.True(chute.Fly.active && !chute.Falls.active);
		Kit.ThrowAt(chute.gameObject);
		Assert.Equal(7, Points);
		Assert.True(chute.Death.active);
		Engine.Run(1.5f);
		Assert.False(chute);

		// The skier shouts on his run; hit (4), he is gone and another comes.
		SnowManSkiing skier = Find<SnowManSkiing>();
		Assert.Equal("shout", skier.audio.clip.name);
		Kit.ThrowAt(skier.gameObject);
		Assert.Equal(11, Points);
		Assert.Equal("death", skier.Anim.CurrentClip.name);
		Engine.Run(2f);
		Assert.False(skier);
		Assert.NotNull(Find<SnowManSkiing>());

		// The dance (the gramophone starts it): dancers take the walkers' places; a hit dancer kills its snowman (9).
		dance.StartDanceSnowmen();
		Engine.Step();
		DanceSnowman[] dancers = (DanceSnowman[])UnityEngine.Object.FindObjectsOfType(typeof(DanceSnowman));
		Assert.Equal(2, dancers.Length);
		Assert.Null(Find<SnowMan>());
		Kit.ThrowAt(dancers[0].gameObject);
		Assert.Equal(20, Points);
		Assert.Equal(SnowmanState.DEATH, dancers[0].snowMan.GetState());
		Engine.Run(3f);
		SnowMan walker = dancers[1].snowMan;
		Assert.False(dancers[1]);
		Assert.True(walker.gameObject.active && walker.animation.IsPlaying("walk"));

		// The snowman mobile drives through the line, knocks the walker away and leaves.
		GameObject car = (GameObject)UnityEngine.Object.Instantiate(mobile);
		car.transform.parent = GameObject.Find("Plan1").transform;
		car.transform.localPosition = new Vector3(1.5f, -0.4f, 0f);
		Engine.Run(1.5f);
		Assert.Equal(SnowmanState.DEATH, walker.GetState());
		Assert.True(Points > 20);
		Assert.NotEqual(Quaternion.identity, car.GetComponentInChildren<SnowmanMobileWheel>().transform.localRotation);
		Engine.Run(2f);
		Assert.False(car);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void CamSnowObjectFallSnowballBroken()
	{
		CamSnowAnim snow = null;
		Enemy icicle = null;
		SnowBallBroken ball = null;
		Lv(() =>
		{
			// Snow stuck on the view, an icicle to knock down, a broken ball whose clip calls Invoke.
			snow = Art.Obj("CamSnow", GameObject.Find("Main Camera").transform, 0f, 0.5f, 1.1f).AddComponent<CamSnowAnim>();
			icicle = (Enemy)Go("Icicle", "Plan1", 0.5f, 0.5f).AddComponent("ObjectFall");
			icicle.gameObject.AddComponent<Rigidbody>().useGravity = false;
			icicle.deathScore = 3;
			ball = Target<SnowBallBroken>("BrokenBall", "Plan1", -0.5f, 0f, "explode");
			Clip(ball.gameObject, "Invoke");
		});
		Engine.Run(1f);
		Assert.Equal(0.5f, snow.transform.localPosition.y);
		Engine.Run(1.5f);
		Assert.InRange(snow.transform.localPosition.y, -1.5f, 0f);
		Engine.Run(1.5f);
		Assert.False(snow);

		Kit.ThrowAt(icicle.gameObject);
		Assert.Equal("3", Score);
		float y = icicle.transform.position.y;
		Engine.Run(1f);
		Assert.True(icicle.transform.position.y < y - 3f);
		Engine.Run(4f);
		Assert.False(icicle);

		ball.animation.Play();
		Engine.Run(0.2f);
		Assert.True(ball.GetComponent<tk2dAnimatedSprite>().isPlaying());
		Engine.Run(1.2f);
		Assert.False(ball);
		Assert.Empty(Engine.Errors);
	}
}
