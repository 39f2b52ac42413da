// The evil level's coffin, prisoner cage, hands and gramophone, dark gopher and wicked cannon,
// wicked windows and bats, birds with bombs; each hit by the player's thrown snowballs.
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using A = AchieveCounter.Achieves_E02L00;
using Obj = UnityEngine.Object;

public class EvilTargetsBTests
{
	// E02L00 opened directly with the targets, the extra level owned (it is sold as an extra).
	static void Open(Action targets)
	{
		Kit.Reset();
		BillingStore.SetOwned(IAP.PURCHASE_EXTRA_LEVEL, true);
		Kit.Level("E02L00", targets);
	}

	static Transform Plan(int i) { return GameObject.Find("Plan" + i).transform; }
	static string Score { get { return GameObject.Find("Score").GetComponent<tk2dTextMesh>().CommittedText; } }
	static bool Passed(A a) { return PlayerPrefs.GetInt(a + "E02L00") == 1; }
	static T[] All<T>() where T : Obj { return Obj.FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
	static string Clip(Component c) { return c.GetComponent<tk2dAnimatedSprite>().CurrentClip?.name; }

	static void RunUntil(Func<bool> done, float seconds = 20f)
	{
		for (int i = 0; i < seconds * 60 && !done(); i++) Engine.Step();
		Assert.True(done());
	}

	/// <summary>A target T at (x, y, z) under parent: sprite (or animated sprite with these clips), box collider.</summary>
	static T Make<T>(string name, Transform parent, float x, float y, float z, float size, params string[] clips) where T : Component
	{
		GameObject go = Art.Obj(name, parent, x, y, z);
		if (clips.Length > 0) Art.Animated(go, clips); else Art.Sprite(go, name);
		Art.Box(go, size, size, 0.4f);
		return go.AddComponent<T>();
	}

	static T Prefab<T>(string name, float size, params string[] clips) where T : Component
	{
		T t = Make<T>(name, null, 0f, 0f, 0f, size, clips);
		Engine.MakeAsset(t.gameObject);
		return t;
	}

	/// <summary>Editor-made legacy clips: "name:length:dx:dy:Event" moves local x, y from 0 by dx, dy and sends Event at its end; "name*" loops.</summary>
	static Animation Clips(GameObject go, params string[] specs)
	{
		Animation anim = go.animation ?? go.AddComponent<Animation>();
		foreach (string spec in specs)
		{
			string[] s = spec.Split(':');
			float len = float.Parse(s[1]), dx = float.Parse(s[2]), dy = float.Parse(s[3]);
			AnimationClip clip = new AnimationClip { name = s[0].TrimEnd('*'), wrapMode = s[0].EndsWith("*") ? WrapMode.Loop : WrapMode.Once };
			// A still clip keeps its length through a curve on no object.
			string path = dx != 0f || dy != 0f ? "" : "none";
			clip.SetCurve(path, typeof(Transform), "localPosition.x", AnimationCurve.Linear(0f, 0f, len, dx));
			clip.SetCurve(path, typeof(Transform), "localPosition.y", AnimationCurve.Linear(0f, 0f, len, dy));
			if (s.Length > 4) clip.AddEvent(new AnimationEvent { functionName = s[4], time = len });
			anim.AddClip(clip, clip.name);
		}
		return anim;
	}

	[Fact]
	public void CoffinEyesJawsHunnyBees()
	{
		SnowMansSpawner line = null;
		Open(() =>
		{
			Transform p = Plan(1);
			CoffinSpawner coffin = Art.Obj("Coffin", p, 0f, -0.5f, -0.4f).AddComponent<CoffinSpawner>();
			Clips(coffin.gameObject, "CoffinCover:0.3:0:0:CoffinCoverOpened");
			coffin.maxNumber = 3;
			coffin.spawnInterval = new Vector2(1f, 1f);
			coffin.localPositionRespawn = new Vector3(0f, -0.5f, -0.4f);
			CoffinEye eye = Prefab<CoffinEye>("CoffinEye", 0.4f);
			Clips(eye.gameObject, "EyeFlyOut:0.5:0.8:0.6:EyeFlyOutStoped", "EyeFlyOutLeft:0.5:-0.8:0.6:EyeFlyOutStoped", "EyeMove:1:0.2:0:MoveStoped");
			eye.deathScore = 5;
			coffin.eye1 = coffin.eye2 = eye.gameObject;
			CoffinJaw jaw = Prefab<CoffinJaw>("CoffinJaw", 0.4f);
			Clips(jaw.gameObject, "JawFlyOut:0.5:0:1.8:JawFlyOutStoped", "JawMove:1:0.2:0:MoveStoped", "JawDie:0.5:0:-1:JawDieStoped");
			jaw.deathScore = 7;
			coffin.jaw = jaw.gameObject;
			HunnyEvil hunny = Prefab<HunnyEvil>("HunnyEvil", 0.4f);
			Clips(hunny.gameObject, "HunnyEvilFlyOut:0.5:-1.5:-1:HunnyEvilFlyOutStoped", "HunnyEvilMove:1:0.1:0:MoveStoped");
			hunny.deathScore = 10;
			coffin.hunny = hunny.gameObject;
			hunny.beeSpawner = BeeSpawnerPrefab(4);

			EyeSpawner eyes = Art.Obj("EyeSpawner", p, 1.5f, -1.5f, 0f).AddComponent<EyeSpawner>();
			for (int i = 0; i < 3; i++) Art.Obj("EyePlace", eyes.transform, i - 1f, 0f, 0f);
			eyes.maxNumberInTime = 2;
			eyes.eyeNumberInGame = 4;
			Eye e = Prefab<Eye>("Eye", 0.4f, "open!", "close!");
			e.eyeLifeTime = new Vector2(100f, 100f);
			e.deathScore = 3;
			eyes.eye1 = eyes.eye2 = e.gameObject;

			Art.Obj("BeeController", p).AddComponent<BeeController>().massRespawnTime = 3f;
			line = SnowmanLine(p, 1);
		});
		RunUntil(() => All<HunnyEvil>().Length == 1 && All<CoffinEye>().Length + All<CoffinJaw>().Length == 2, 5f);
		Engine.Run(1f);
		// A coffin eye starts the eyes on their places; one of them dies when hit while open, and another takes its place.
		Kit.ThrowAt(All<CoffinEye>()[0].gameObject);
		Assert.True(Passed(A.CoffinEyes));
		Assert.Equal("5", Score);
		Eye eye = All<Eye>()[0];
		for (int i = 0; i < 20 && eye; i++)
		{
			RunUntil(() => Clip(eye) == "open");
			Kit.ThrowAt(eye.gameObject);
			Engine.Step();
		}
		Assert.Equal("8", Score);
		Assert.Equal(2, All<Eye>().Length);
		// The jaw dies; the hunny lets out the bees.
		Kit.ThrowAt(All<CoffinJaw>()[0].gameObject);
		Assert.True(All<CoffinJaw>()[0].animation.IsPlaying("JawDie"));
		Kit.ThrowAt(All<HunnyEvil>()[0].gameObject);
		Assert.True(Passed(A.Hunny));
		Assert.Equal("25", Score);
		// The coffin goes on sending eyes and jaws in place of the dead, the hunny only once.
		Engine.Run(1.5f);
		Assert.Empty(All<HunnyEvil>());
		Assert.NotEmpty(All<CoffinEye>().Concat<Enemy>(All<CoffinJaw>()));
		// The four bees, hit in line order, bring the mass snowman spawn for massRespawnTime.
		Assert.Equal(4, All<Bee>().Length);
		for (int i = 0; i < 4; i++)
		{
			Bee bee = All<Bee>().First(b => Clip(b.beBody.transform) == "fly_" + i);
			Kit.ThrowAt(bee.gameObject);
			Assert.True(bee.deadBee.active);
			Assert.Equal(i == 3, Passed(A.Bee1234));
		}
		Assert.Equal("41", Score);
		Assert.Equal(30, line.max);
		Engine.Run(3f);
		Assert.Equal(1, line.max);
		Assert.True(line.snowMans.Count > 2);
		Assert.Empty(Engine.Errors);
	}

	// Twelve bees, three a line, hit in the given line order.
	static SnowMansSpawner HitBees(params string[] lines)
	{
		SnowMansSpawner line = null;
		Open(() =>
		{
			Art.Obj("BeeController", Plan(1)).AddComponent<BeeController>().massRespawnTime = 3f;
			Obj.Instantiate(BeeSpawnerPrefab(12));
			line = SnowmanLine(Plan(1), 1);
		});
		Engine.Step(2);
		Bee[] bees = All<Bee>();
		foreach (string l in lines)
		{
			Bee bee = bees.First(b => b && b.collider.enabled && Clip(b.beBody.transform) == "fly_" + l);
			Kit.ThrowAt(bee.gameObject);
			Assert.False(bee.collider.enabled);
		}
		return line;
	}

	[Fact]
	public void BeeController_OutOfOrderBeeResetsCount()
	{
		// Lines 0, 1, 2, then the second bee of line 0 resets the count, so line 3 no longer completes it.
		SnowMansSpawner line = HitBees("0", "1", "2", "0", "3");
		Assert.False(Passed(A.Bee1234));
		Assert.Equal(1, line.max);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void BeeController_SecondRunDuringMassSpawn()
	{
		// The count starts again and four more come in order while the mass spawn runs: the line still gets its own values back.
		SnowMansSpawner line = HitBees("0", "1", "2", "3", "1", "0", "1", "2", "3");
		Assert.Equal(30, line.max);
		Engine.Run(3f);
		Assert.Equal(1, line.max);
		Assert.Equal(new Vector2(5f, 5f), line.spawnInterval);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PrisonerCageFreedom()
	{
		PrisonerCage cage = null;
		Bonfire fire = null;
		ParticleSystem drops = null;
		Open(() =>
		{
			Transform p = Plan(1);
			cage = Make<PrisonerCage>("PrisonerCage", p, 0f, 0.8f, 0f, 0.8f);
			cage.gameObject.AddComponent<Animation>();
			GameObject[] parts = new[] { "Prisoner", "CageBroken", "BackSide", "FrondSide", "Chain" }.Select(n => Art.Obj(n, cage.transform)).ToArray();
			cage.prisoner = parts[0];
			cage.cageBroken = parts[1];
			cage.backSide = parts[2];
			cage.frondSide = parts[3];
			cage.chain = parts[4];
			cage.cageBroken.active = false;
			cage.rescuedPrisoner = Art.Prefab("RescuedPrisoner");
			Art.Sprite(cage.rescuedPrisoner);
			cage.rescuedPrisoner.AddComponent<Animation>();
			cage.fallTo = -1f;
			cage.deathScore = 20;
			GameObject man = SnowMan();
			for (int i = 0; i < 2; i++)
			{
				Guardian g = Make<Guardian>("Guardian", p, 3f * i - 1.5f, -0.5f, 0f, 0.6f);
				g.snowman = man;
				g.deathScore = 6;
			}
			fire = Make<Bonfire>("Bonfire", p, 0f, -1.5f, 0f, 0.6f);
			Art.Animated(Art.Obj("Fire", fire.transform), "big*", "medium*", "little*");
			drops = Art.Obj("Drops", p).AddComponent<ParticleSystem>();
		});
		// Shut until the two guardians and the bonfire are down.
		Kit.ThrowAt(cage.gameObject);
		Assert.Equal("0", Score);
		foreach (Guardian g in All<Guardian>())
		{
			Kit.ThrowAt(g.gameObject);
			Assert.False(g);
		}
		Assert.Equal(2, All<SnowMan>().Count(m => Clip(m).StartsWith("death")));
		Assert.Equal("12", Score);
		foreach (string size in new[] { "medium", "little" })
		{
			Kit.ThrowAt(fire.gameObject);
			Assert.Equal(size, Clip(fire.transform.GetChild(0)));
		}
		Kit.ThrowAt(fire.gameObject);
		Assert.Equal(0, fire.transform.childCount);
		Assert.Equal(1f, drops.emissionRate);
		// The hit drops the cage; the prisoner is freed and fades out with the broken cage.
		Kit.ThrowAt(cage.gameObject);
		Assert.True(Passed(A.PrisonerFreedom));
		Engine.Run(0.6f);
		Assert.Equal(-0.2f, cage.transform.localPosition.y, 3);
		Assert.True(cage.cageBroken.active && !cage.prisoner.active && !cage.chain.active);
		Assert.NotNull(GameObject.Find("RescuedPrisoner(Clone)"));
		Assert.Equal("32", Score);
		Engine.Run(0.5f);
		Assert.NotNull(GameObject.Find("BLUE_PARTICLE(Clone)"));
		Engine.Run(0.5f);
		Assert.False(cage);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void HandsGramophoneDance()
	{
		SnowMansSpawner line = null;
		AudioSource music = null;
		Open(() =>
		{
			Transform p = Plan(1);
			HandUnderSnowSpawner hands = Art.Obj("HandUnderSnowSpawner", p, 0f, -1f, 0f).AddComponent<HandUnderSnowSpawner>();
			for (int i = 0; i < 2; i++) Art.Obj("Place", hands.transform, i, 0f, 0f).AddComponent<HandUnderSnowPlace>();
			hands.maxHands = 1;
			hands.spawnInterval = new Vector2(0.2f, 0.3f);
			HandUnderSnow hand = Prefab<HandUnderSnow>("HandUnderSnow", 0.6f);
			hands.theHandUnderSnow = hand.gameObject;
			Clips(hand.gameObject, "show:0.3:0:0", "idle*:1:0:0", "death:0.3:0:0");
			hand.messageObject = hand.gameObject;
			hand.messageHit = "HitHand";
			hand.destroyTime = 1f;
			hand.deathScore = 2;
			hand.theShoulderGroup = Art.Obj("ShoulderGroup", hand.transform);
			Transform h = Art.Obj("Hand", Art.Obj("Arm", hand.theShoulderGroup.transform).transform).transform;
			hand.theBrokenGroup = Art.Obj("BrokenGroup", hand.transform);
			Transform lamp = Art.Obj("LampBroken", hand.theBrokenGroup.transform).transform;
			foreach (string n in new[] { "Horseshoe", "Lamp", "Vinil" }) { Art.Obj(n, h); Art.Obj(n + "Broken", lamp); }
			Gramophone g = Art.Prefab("Gramophone").AddComponent<Gramophone>();
			hand.gramophone = g.gameObject;
			g.gameObject.AddComponent<AudioSource>().clip = Art.Sound("dance", 10f);
			Clips(g.gameObject, "GramophoneFadeIn:0.5:0:0:FadeInStop", "Take 001*:1:0:0", "GramophoneFadeOut:0.5:0:0:FadeOutStop");
			g.animation.clip = g.animation.GetClip("GramophoneFadeIn");
			g.note1 = Art.Obj("Note", g.transform);
			g.note2 = Art.Obj("Note", g.transform);
			g.note3 = Art.Obj("Note", g.transform);
			g.note4 = Art.Obj("Note", g.transform);
			DanceSnowmenScenario dance = Art.Obj("DanceSnowmenScenario", p).AddComponent<DanceSnowmenScenario>();
			DanceSnowman dancer = Prefab<DanceSnowman>("DanceSnowman", 0.5f, "dance*");
			dancer.deathScore = 4;
			dance.danceSnowManLeft = dance.danceSnowManRight = dancer.gameObject;
			line = SnowmanLine(p, 2);
			music = GameObject.Find("Main Camera").audio;
		});
		// Hands come up one at a time holding a lamp, a horseshoe or, now and then, the vinyl; each hit breaks it.
		RunUntil(() => All<HandUnderSnow>().Length == 1);
		var places = new System.Collections.Generic.HashSet<Transform>();
		for (int i = 0; i < 60 && All<Gramophone>().Length == 0; i++)
		{
			RunUntil(() => All<HandUnderSnow>().Any(x => x.theShoulderGroup.active));
			HandUnderSnow hand = All<HandUnderSnow>().First(x => x.theShoulderGroup.active);
			places.Add(hand.transform.parent);
			Kit.ThrowAt(hand.gameObject);
			Assert.True(hand.theBrokenGroup.active && !hand.theShoulderGroup.active);
		}
		Assert.True(Passed(A.Gramophone));
		Assert.Equal(2, places.Count);
		Assert.True(GameObject.Find("VinilBroken").active);
		// The gramophone pauses the music, plays with its notes and the snowmen dance; then it fades out and the music comes back.
		Assert.False(music.isPlaying);
		Engine.Run(0.6f);
		Gramophone gram = All<Gramophone>()[0];
		Assert.True(gram.note1.active && gram.animation.IsPlaying("Take 001"));
		Assert.Equal(2, All<DanceSnowman>().Length);
		Assert.Empty(All<SnowMan>());
		string score = Score;
		Kit.ThrowAt(All<DanceSnowman>()[0].gameObject);
		Assert.Equal(int.Parse(score) + 4, int.Parse(Score));
		Assert.StartsWith("death", Clip(All<SnowMan>()[0]));
		Engine.Run(4f);
		Assert.True(music.isPlaying);
		Assert.False(gram);
		// The dance ends: the other snowman walks on, the line fills up again.
		Engine.Run(3f);
		Assert.Empty(All<DanceSnowman>());
		Assert.All(All<SnowMan>(), m => Assert.True(m.animation.IsPlaying("walk")));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void DarkGopherWickedCannonGunners()
	{
		Gopher gopher = null;
		WickedCanon cannon = null;
		Open(() =>
		{
			Transform p = Plan(1);
			gopher = Make<Gopher>("Gopher", p, 0f, -1f, 0f, 0.6f);
			gopher.deathScore = 10;
			GameObject go = Art.Obj("WickedCanon", p, 1f, 0f, 0f);
			Art.Sprite(go);
			Clips(go, "WickedCannonShow:0.5:0:0", "WickedCannonDeath:0.5:0:0");
			go.animation.clip = go.animation.GetClip("WickedCannonShow");
			cannon = go.AddComponent<WickedCanon>();
			cannon.deathScore = 30;
			cannon.camSnow = Art.Prefab("CamSnow");
			cannon.snowBall = Art.Prefab("CannonBall");
			Art.Sprite(cannon.snowBall);
			Art.Box(cannon.snowBall);
			cannon.snowBall.AddComponent<Animation>();
			cannon.snowballInYourFaceSound = Art.Sound("face");
			for (int i = 0; i < 2; i++)
			{
				Gunner g = Make<Gunner>("Gunner", go.transform, i - 0.5f, 0.3f, 0f, 0.4f);
				g.GetComponent<tk2dSprite>().Collection = tk2dSpriteCollectionData.Create("wicked", "wicked_death");
				g.wantToHideTime = 1f;
				g.deathScore = 10;
			}
		});
		// The wicked cannon's gunners stay down until the dark gopher is hit.
		Engine.Run(1f);
		Assert.Empty(All<Gunner>());
		Kit.ThrowAt(gopher.gameObject);
		Assert.True(Passed(A.DarkGopher));
		Assert.Equal("10", Score);
		Engine.Step(2);
		Assert.Equal(2, All<Gunner>().Length);
		Assert.True(cannon.animation.IsPlaying("WickedCannonShow"));
		// Its shot snows the player's face: -5.
		RunUntil(() => Camera.main.transform.Find("CamSnow(Clone)") != null, 9f);
		Assert.Equal("5", Score);
		// Each gunner takes two hits, ducking in between; two dead gunners end the cannon.
		foreach (Gunner g in All<Gunner>())
		{
			Kit.ThrowAt(g.gameObject);
			RunUntil(() => g.collider.enabled, 3f);
			Kit.ThrowAt(g.gameObject);
			Assert.Equal("wicked_death", g.GetComponent<tk2dSprite>().CurrentSprite.name);
		}
		Assert.True(Passed(A.WickedCannon));
		Assert.Equal("55", Score);
		Engine.Run(1.1f);
		Assert.True(cannon.animation.IsPlaying("WickedCannonDeath"));
		Engine.Run(2f);
		Assert.False(cannon);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void WickedWindowsAndBats()
	{
		WindowWicked[] windows = new WindowWicked[2];
		Bat[] tree = new Bat[2];
		Open(() =>
		{
			Transform p = Plan(1);
			Art.Obj("BatController", p).AddComponent<BatController>();
			Art.Obj("WindowWickedController", p).AddComponent<WindowWickedController>();
			GameObject bat = Engine.MakeAsset(MakeBat(null, 0f, 0f).gameObject);
			for (int i = 0; i < 2; i++)
			{
				tree[i] = MakeBat(p, i - 1.5f, 1.5f);
				windows[i] = Make<WindowWicked>("WindowWicked", p, 2f * i + 1f, 0f, 0f, 0.6f);
				windows[i].houseNumber = 1;
				windows[i].theBat = bat;
				windows[i].theBatScale = 1f;
				windows[i].deathScore = 5;
			}
		});
		// Every bat on the tree woken: AllMiceOnTree.
		foreach (Bat b in tree)
		{
			Assert.False(Passed(A.AllMiceOnTree));
			Kit.ThrowAt(b.gameObject);
			Assert.Equal("wake", Clip(b));
		}
		Assert.True(Passed(A.AllMiceOnTree));
		// The house's last window breaks: WindowsInHouse1; each window lets out two bats.
		foreach (WindowWicked w in windows)
		{
			Assert.False(Passed(A.WindowsInHouse1));
			Kit.ThrowAt(w.gameObject);
			Assert.False(w.renderer.enabled);
		}
		Assert.True(Passed(A.WindowsInHouse1));
		Assert.Equal("10", Score);
		Assert.Equal(6, All<Bat>().Count(b => Clip(b) == "fly"));
		// A flying bat hit falls dead, a window's bat too.
		Bat flying = tree[0], fromWindow = All<Bat>().First(b => b != tree[0] && b != tree[1]);
		for (int i = 0; i < 10 && !flying.animation.IsPlaying("fall"); i++) Kit.ThrowAt(flying.gameObject);
		Kit.ThrowAt(fromWindow.gameObject);
		Assert.True(fromWindow.animation.IsPlaying("fall"));
		Assert.Equal("26", Score);
		Engine.Run(3f);
		Assert.False(flying || fromWindow);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void BirdsWithBombsNestBirdsEggs()
	{
		StartingHouse house = null;
		Egg egg = null;
		Open(() =>
		{
			house = Make<StartingHouse>("StartingHouse", Plan(2), -3f, 0f, 0f, 1f);
			house.spawnInterval = 5f;
			house.localPositionRespawn = new Vector2(0.5f, 0.5f);
			BirdWithBomb bird = Prefab<BirdWithBomb>("BirdWithBomb", 1.2f, "fly*", "shocked*", "fly_without_bomb*");
			house.bird = bird.gameObject;
			bird.rightBorder = 6f;
			bird.shockTime = 1f;
			bird.deathScore = 15;
			BombSpawner bomb = Art.Obj("BombSpawner", bird.transform, 0f, -0.3f, 0f).AddComponent<BombSpawner>();
			bomb.gameObject.AddComponent<Animation>();
			Art.Sprite(Art.Obj("Bomb", bomb.transform));
			bomb.explosion = Art.Prefab("Explosion");
			Art.Sprite(bomb.explosion);
			bomb.explosionRadius = 20f;
			SnowmanLine(Plan(1), 2);
			egg = Make<Egg>("Egg", Plan(1), 0f, -1f, -0.8f, 0.6f);
			egg.color = Color.blue;
			egg.deathScore = 3;
			NestBird nest = Prefab<NestBird>("NestBird", 1f);
			nest.deathScore = 4;
			egg.bird = nest.gameObject;
		});
		Assert.Equal(Color.blue, egg.GetComponent<tk2dSprite>().color);
		// The starting house lets out a bird with a bomb; its first hit drops the bomb on the snowmen.
		Kit.ThrowAt(house.gameObject);
		Assert.True(Passed(A.BirdWithBombFly));
		Engine.Run(1.5f);
		BirdWithBomb flier = All<BirdWithBomb>().Single();
		Kit.ThrowAt(flier.gameObject);
		Assert.True(Passed(A.BirdWithBombBomb));
		Assert.Equal("shocked", Clip(flier));
		RunUntil(() => GameObject.Find("Explosion(Clone)") != null, 3f);
		Assert.All(All<SnowMan>(), m => Assert.StartsWith("death", Clip(m)));
		Assert.Equal("2", Score);
		Engine.Run(1f);
		Assert.Equal("fly_without_bomb", Clip(flier));
		// The second hit kills the bird.
		Kit.ThrowAt(flier.gameObject);
		Assert.Equal("17", Score);
		Engine.Run(2f);
		Assert.False(flier);
		// An egg hit (its score counted twice: Egg.OnHit's own and Death's) hatches a nest bird, which flies out and can be shot down.
		Kit.ThrowAt(egg.gameObject);
		Assert.Equal("23", Score);
		Engine.Run(0.4f);
		NestBird nestBird = All<NestBird>().Single();
		Kit.ThrowAt(nestBird.gameObject);
		Assert.True(Passed(A.BirdFromNest));
		Assert.Equal("27", Score);
		Assert.Empty(Engine.Errors);
	}

	static Bat MakeBat(Transform parent, float x, float y)
	{
		GameObject go = Art.Obj("Bat", parent, x, y, -0.8f);
		Art.Animated(go, "idle*", "wake", "fly*");
		CapsuleCollider c = go.AddComponent<CapsuleCollider>();
		c.radius = 0.2f;
		c.height = 0.5f;
		Bat bat = go.AddComponent<Bat>();
		bat.deathScore = 8;
		return bat;
	}

	static GameObject BeeSpawnerPrefab(int count)
	{
		GameObject bee = Prefab<Bee>("Bee", 0.6f).gameObject;
		Bee b = bee.GetComponent<Bee>();
		b.deadBee = Art.Obj("DeadBee", bee.transform);
		b.flyBee = Art.Obj("FlyBee", bee.transform);
		b.ice = Art.Obj("Ice", bee.transform);
		Clips(b.ice, "IceBreak:0.3:0:0").clip = b.ice.animation.GetClip("IceBreak");
		b.beBody = Art.Obj("Body", b.flyBee.transform);
		Art.Animated(b.beBody, "fly_0*", "fly_1*", "fly_2*", "fly_3*");
		b.deathScore = 4;
		BeeSpawner bees = Art.Prefab("BeeSpawner").AddComponent<BeeSpawner>();
		bees.beeLeft = bees.beeRight = bee;
		bees.maxNumber = bees.maxNumberInTime = count;
		bees.borders = new Vector2(-5f, 5f);
		bees.heightFlyInterval = new Vector2(-1f, 2.6f);
		return bees.gameObject;
	}

	static GameObject SnowMan()
	{
		SnowMan man = Prefab<SnowMan>("SnowMan", 0.5f, "walk*", "death1", "death2", "death3", "deathLegs", "deathHead");
		man.gameObject.AddComponent<Animation>();
		return man.gameObject;
	}

	/// <summary>A walking snowman line, max alive at start, walking in from x 9 at the depth of Plan2.</summary>
	static SnowMansSpawner SnowmanLine(Transform p, int max)
	{
		SnowMansSpawner line = Art.Obj("SnowMansSpawner", p, 0f, 0f, 2f).AddComponent<SnowMansSpawner>();
		line.snowman = SnowMan();
		line.rotation = Quaternion.identity;
		line.max = max;
		line.spawnInterval = new Vector2(5f, 5f);
		line.spawnPosition = new Vector3(9f, -2.5f, 6f);
		return line;
	}
}
