// Skulls and mine, zeppelin, eclipse, dog head, artefacts and the castle bonus in E02L00, hit by the player's snowballs.
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using A = AchieveCounter.Achieves_E02L00;
using Object = UnityEngine.Object;

public class EvilTargetsATests
{
	static GameController game;

	// The extra level, owned by the test's own store call, opened directly with the targets in it.
	static void Open(Action targets)
	{
		Kit.Reset();
		BillingStore.SetOwned(IAP.PURCHASE_EXTRA_LEVEL, true);
		game = Kit.Level("E02L00", targets);
	}

	static Transform Plan(int i) { return GameObject.Find("Plan" + i).transform; }
	static string Score { get { return game.scoreText.CommittedText; } }
	static bool Passed(A a) { return PlayerPrefs.GetInt(a + AchieveCounter.levelE02L00AddString) == 1; }

	// An object under parent, with a box collider s wide and 1 deep when s > 0.
	static GameObject Go(string name, Transform parent, float x, float y, float s = 0f, float z = 0f)
	{
		GameObject go = Art.Obj(name, parent, x, y, z);
		if (s > 0f) Art.Box(go, s, s, 1f);
		return go;
	}

	static T Add<T>(string name, Transform parent, float x, float y, float s = 0f) where T : Component
	{
		return Go(name, parent, x, y, s).AddComponent<T>();
	}

	// An editor-made legacy clip (the default one): moves local x by dx over len seconds and calls evt at its end.
	static void Clip(GameObject go, string name, string evt = null, float len = 0.3f, float dx = 0f)
	{
		Animation anim = go.GetComponent<Animation>() ?? go.AddComponent<Animation>();
		AnimationClip clip = new AnimationClip { name = name };
		if (dx != 0f) clip.SetCurve("", typeof(Transform), "localPosition.x", AnimationCurve.Linear(0f, 0f, len, dx));
		if (evt != null) clip.AddEvent(new AnimationEvent { functionName = evt, time = len });
		anim.AddClip(clip, name);
		anim.clip = clip;
		anim.playAutomatically = false;
	}

	static T Artefact<T>(GameObject go, int n) where T : Artefact
	{
		Art.Box(go, 0.4f, 0.4f, 1f);
		T a = go.AddComponent<T>();
		a.artefactNumber = n;
		a.deathScore = 10;
		a.partSounds = new AudioClip[4];
		a.position = new Vector3(0.2f * n - 0.5f, 0.2f, -0.1f);
		return a;
	}

	static Table MakeTable() { return Add<Table>("Table", Plan(1), 0f, -0.6f, 0.5f); }

	static GameObject Explosion()
	{
		GameObject boom = Art.Prefab("MineExplosion");
		Art.Animated(boom, "explosion");
		boom.AddComponent<MineExplosion>();
		return boom;
	}

	static Skull MakeSkull(float x, float kind, float red)
	{
		GameObject go = Go("Skull", Plan(1), x, 0f, 0.5f);
		Clip(go, "SkullShake");
		Skull s = go.AddComponent<Skull>();
		s.skull = Art.Obj("SkullBone", go.transform);
		s.jaw = Art.Obj("Jaw", go.transform);
		s.oneEye = Art.Obj("Eye1", go.transform);
		s.secondEye = Art.Obj("Eye2", go.transform);
		s.fallingSkullPart = Art.Prefab("SkullPart");
		s.fallingSkullPart.AddComponent<FallingSkullPart>();
		s.snowBall = Art.Prefab("SkullBall");
		Art.Sprite(s.snowBall, "snowball");
		s.brokenBallPosition = new Vector3(0f, 0f, -0.5f);
		s.kindTimeInterval = new Vector2(kind, kind);
		s.withRedEyesTimeInterval = new Vector2(red, red);
		s.deathScore = 10;
		return s;
	}

	// The hanger waits above the view; its mine hangs below it, a little nearer.
	static MineSpawner MakeSpawner()
	{
		MineSpawner sp = Add<MineSpawner>("MineSpawner", Plan(1), 0f, 1.5f, 0.4f);
		sp.moveSpeed = 2f;
		sp.yTargetPosition = 0.5f;
		sp.chain = Art.Obj("Chain", sp.transform, 0f, 0.2f);
		sp.chain.AddComponent<Chain>();
		sp.mine = Go("Mine", sp.transform, 0f, -0.8f, 0.4f, -0.6f);
		Mine mine = sp.mine.AddComponent<Mine>();
		mine.deathScore = 50;
		mine.mineExplosion = Explosion();
		return sp;
	}

	[Fact]
	public void SkullsMineChain()
	{
		Skull a = null, b = null;
		MineSpawner sp = null;
		Open(() => { a = MakeSkull(-1f, 99f, 1f); b = MakeSkull(1f, 99f, 1f); sp = MakeSpawner(); });
		Assert.False(sp.mine.active || sp.chain.active);

		// A dark-eyed skull breaks: skull and jaw fly off on two falling parts, and all of it goes.
		Kit.ThrowAt(a.gameObject);
		Transform part = a.skull.transform.parent;
		Assert.NotNull(part.GetComponent<FallingSkullPart>());
		Assert.NotNull(a.jaw.transform.parent.GetComponent<FallingSkullPart>());
		Assert.False(a.collider.enabled);
		Engine.Run(1.6f);
		Assert.False(a || part);
		Assert.False(Passed(A.SkullsOnFences) || sp.mine.active);

		// The last skull: SkullsOnFences, and the mine on its chain comes down.
		Kit.ThrowAt(b.gameObject);
		Assert.True(Passed(A.SkullsOnFences));
		Assert.True(sp.mine.active && sp.chain.active);
		Engine.Run(1f);
		Assert.Equal(0.5f, sp.transform.localPosition.y, 3);

		// The mine explodes where it hung; the empty chain falls and goes.
		Mine mine = sp.mine.GetComponent<Mine>();
		Kit.ThrowAt(sp.mine);
		MineExplosion boom = (MineExplosion)Object.FindObjectOfType(typeof(MineExplosion));
		Assert.Equal("explosion", boom.Anim.CurrentClip.name);
		Assert.Equal(sp.transform, boom.transform.parent);
		Assert.False(mine);
		Assert.False(sp.collider.enabled);
		Assert.Equal("70", Score);
		Engine.Run(1.3f);
		Assert.False(boom || sp.chain);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void SkullAndHangerRules()
	{
		Skull s = null;
		Open(() => { s = MakeSkull(0f, 0.1f, 9f); MakeSpawner(); });
		Engine.Run(0.2f);
		Assert.True(s.oneEye.active && s.secondEye.active);

		// Glowing eyes cost 5 and throw a ball back; the skull shakes and stays.
		Kit.ThrowAt(s.gameObject);
		Assert.Equal("-5", Score);
		Assert.Equal(s.brokenBallPosition, s.transform.Find("SkullBall(Clone)").localPosition);
		Assert.True(s.collider.enabled && s.skull.transform.parent == s.transform);
		Assert.False(Passed(A.SkullsOnFences));
		Assert.Empty(Engine.Errors);

		// A hit on the hanger instead of its mine: the chain drops and the mine flies up and away, unexploded.
		MineSpawner sp = null;
		Open(() => { s = MakeSkull(1f, 99f, 1f); sp = MakeSpawner(); });
		Kit.ThrowAt(s.gameObject);
		Engine.Run(1f);
		Mine mine = sp.mine.GetComponent<Mine>();
		Kit.ThrowAt(sp.gameObject);
		Assert.False(sp.collider.enabled);
		Engine.Run(7f);
		Assert.False(mine || sp.chain);
		Assert.Null(Object.FindObjectOfType(typeof(MineExplosion)));
		Assert.Equal("10", Score);
		Assert.Empty(Engine.Errors);
	}

	static Zeppelin MakeZeppelin(Transform plan, float x, float y, float s, float border)
	{
		GameObject go = Go("Zeppelin", plan, x, y, s);
		Art.Animated(go, "zeppelin*", "zeppelin_damaged*");
		Zeppelin z = go.AddComponent<Zeppelin>();
		z.borders = new Vector2(-border, border);
		z.mineExplosion = Explosion();
		z.artefact = Artefact<Artefact>(Art.Prefab("Artefact"), 1).gameObject;
		z.deathScore = 100;
		return z;
	}

	[Fact]
	public void ZeppelinPatrol()
	{
		Zeppelin z = null;
		Open(() => z = MakeZeppelin(Plan(2), 0f, 0.5f, 2f, 0.5f));

		// Patrol: to the right border, then it turns about (mirrored) and heads left.
		Engine.Run(0.7f);
		Assert.True(z.transform.localScale.x < 0f && z.transform.localPosition.x < 0.5f);
		// A snowball does not bring it down.
		Kit.ThrowAt(z.gameObject);
		Assert.False(Passed(A.Zeppeline));
		Assert.Equal("0", Score);
		Assert.Empty(z.GetComponentsInChildren<MineExplosion>());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void MineMeetsZeppelin()
	{
		MineSpawner sp = null;
		Skull s = null;
		Zeppelin z = null;
		Table table = null;
		Open(() =>
		{
			table = MakeTable();
			s = MakeSkull(3f, 99f, 1f);
			sp = MakeSpawner();
			z = MakeZeppelin(Plan(1), -1.5f, -0.3f, 1f, 1.5f);
		});
		Kit.ThrowAt(s.gameObject);

		// The mine comes down into the zeppelin's way: both blow up (Zeppeline), the mine scores nothing and the hanger keeps its chain.
		// The damaged sprite in flames, the view shakes, the artefact drops to the table.
		for (int i = 0; i < 600 && !Passed(A.Zeppeline); i++) Engine.Step();
		Assert.Equal("110", Score);
		Assert.Equal("zeppelin_damaged", z.Anim.CurrentClip.name);
		Assert.True(z.GetComponentsInChildren<MineExplosion>().Length >= 3);
		Assert.NotEqual(Vector3.zero, Camera.main.transform.localPosition);
		Artefact art = table.GetComponentInChildren<Artefact>();
		Engine.Step();
		Assert.False(sp.mine);
		Assert.True(sp.collider.enabled && sp.chain);

		// The wreck falls and goes; the artefact lands by the table.
		Engine.Run(5f);
		Assert.False(z);
		Assert.True(art.transform.localPosition == new Vector3(3f, -0.55f, -0.5f));
		Assert.Equal(Vector3.zero, Camera.main.transform.localPosition);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Eclipse()
	{
		MoonPlace place = null;
		SnowMan man = null;
		GameObject ghosts = null;
		DarkStar[] stars = new DarkStar[2];
		Grave[] graves = new Grave[2];
		Open(() =>
		{
			GameObject eye = Art.Prefab("EclipseEye");
			Art.Box(eye);
			eye.AddComponent<EclipseEye>();
			Add<EclipseController>("EclipseController", null, 0f, 0f).eclipseEye = eye;
			new GameObject("GraveController").AddComponent<GraveController>();
			new GameObject("SkeletonController").AddComponent<SkeletonController>();
			ghosts = Art.Obj("LakeGhosts");

			GameObject skeleton = Art.Prefab("Skeleton");
			Art.Box(skeleton, 0.4f, 0.4f, 1f);
			Skeleton sk = skeleton.AddComponent<Skeleton>();
			sk.up = Art.Obj("SkeletonUp", skeleton.transform);
			sk.down = Art.Obj("SkeletonDown", skeleton.transform);
			sk.idle1 = Art.Obj("SkeletonIdle1", skeleton.transform);
			sk.idle2 = Art.Obj("SkeletonIdle2", skeleton.transform);
			Clip(sk.idle1, "SkeletonIdle1");
			Clip(sk.idle2, "SkeletonIdle2");
			sk.deathScore = 30;
			for (int i = 0; i < 2; i++)
			{
				stars[i] = Add<DarkStar>("DarkStar", Plan(2), i - 2.5f, 0.8f, 0.4f);
				stars[i].deathScore = 10;
				Grave g = graves[i] = Add<Grave>("Grave", Plan(1), 1f + 2 * i, -0.3f, 0.4f);
				g.grave = Art.Obj("Stone", g.transform);
				g.chain = Art.Obj("GraveChain", g.transform);
				Clip(g.chain, "GraveChainBreak");
				g.skeleton = skeleton;
				g.skeletonScale = 1f;
				g.skeletonPosition = new Vector2(0f, 0.4f);
				g.deathScore = 20;
			}
			GameObject specter = Art.Prefab("Specter");
			Art.Sprite(specter, "specter");
			Specter sp = specter.AddComponent<Specter>();
			sp.targetAlpha = 0.8f;
			sp.scaleInterval = Vector2.one;
			sp.timeOfSpawn = 0.3f;
			IceWhole ice = Add<IceWhole>("IceWhole", Plan(1), 2f, -0.8f);
			ice.numberToSpawn = 2;
			ice.spawnInterval = new Vector2(0.5f, 0.5f);
			ice.specter = specter;

			man = Add<SnowMan>("SnowMan", Plan(2), -4f, -0.8f);
			Art.Animated(man.gameObject, "walk*");
			man.gameObject.AddComponent<Animation>();

			// The sky: the moon far behind the layers, with the shadow disc to its right.
			GameObject p = Go("MoonPlace", null, 0f, 0.3f, 0f, 24f);
			Art.Box(p, 1f, 1f, 3f);
			place = p.AddComponent<MoonPlace>();
			place.moon = Go("Moon", p.transform, 0f, 0f, 0.8f);
			place.moon.AddComponent<Moon>();
			place.eclipse = Art.Obj("EclipseDisc", p.transform, 0.5f, 0f);
			Art.Sprite(place.eclipse, "eclipse");
			place.moonGlow = Add<MoonGlow>("MoonGlow", p.transform, 0f, 0f).gameObject;
			place.eclipsePlane = Add<RageSpline>("EclipsePlane", p.transform, 0f, 0f).gameObject;
			place.artefact = Artefact<Artefact>(Art.Prefab("Artefact"), 2).gameObject;
			place.eclipseSpeed = 1f;
			place.eclipseLength = 3f;
			place.timeWhenHitable = 2f;
			place.moonFallSpeed = 4f;
			place.moonMoveTo = new Vector3(-0.5f, -0.5f, -0.2f);
		});

		// Every dark star (EclipseStars) and every chained grave (EclipseChanisOnGraves).
		foreach (DarkStar s in stars) Kit.ThrowAt(s.gameObject);
		Assert.True(Passed(A.EclipseStars));
		foreach (Grave g in graves) Kit.ThrowAt(g.gameObject);
		Assert.True(Passed(A.EclipseChanisOnGraves));

		// An eclipse left to run out: the moon can be hit again for another.
		Kit.ThrowAt(place.gameObject);
		Engine.Run(4.5f);
		Assert.True(place.collider.enabled);
		// The moon (EclipseHitTheMoon): the shadow slides over it, the moon comes near, the snowmen get eyes.
		Kit.ThrowAt(place.gameObject);
		Assert.True(Passed(A.EclipseHitTheMoon));
		Engine.Run(0.7f);
		Assert.Equal(1f, place.transform.position.z, 3);
		Assert.NotNull(man.GetComponentInChildren<EclipseEye>());
		Assert.False(place.collider.enabled);

		// A ball thrown aside now flies past the far layer until the eclipse ends; the layer copies go without errors.
		((TouchController)Object.FindObjectOfType(typeof(TouchController))).transform.position += new Vector3(-2f, 0f, 0f);
		Engine.SetTouch(9, 1000f, 300f, TouchPhase.Began);
		Engine.Step();
		Engine.SetTouch(9, 1000f, 300f, TouchPhase.Ended);
		// Hittable in the eclipse's last seconds: the moon falls (EclipseMoonFalls), the eyes go, the sky goes back.
		Engine.Run(1.1f);
		Kit.ThrowAt(place.gameObject);
		Assert.True(Passed(A.EclipseMoonFalls));
		Assert.Null(man.GetComponentInChildren<EclipseEye>());
		Engine.Run(1.5f);
		Assert.False(place.moon.active || place.collider.enabled);
		Assert.Equal(24f, place.transform.position.z, 3);
		Assert.NotNull(place.GetComponentInChildren<Artefact>());
		Assert.False(ghosts.active);

		// Specters leave the ice hole for the freed graves; a skeleton rises from each; all shot (EclipseKillAllSkeletons).
		Engine.Run(4f);
		Skeleton[] rose = graves.Select(g => g.GetComponentInChildren<Skeleton>()).ToArray();
		foreach (Skeleton k in rose) Kit.ThrowAt(k.gameObject);
		Assert.True(Passed(A.EclipseKillAllSkeletons));
		Assert.Equal("120", Score);
		Engine.Run(0.5f);
		Assert.All(rose, k => Assert.False(k));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void DogHeadEatsAndSpits()
	{
		DogHead dog = null;
		Table table = null;
		Open(() =>
		{
			table = MakeTable();
			GameObject go = Go("DogHead", Plan(1), -1f, 0f, 0.6f);
			Clip(go, "DogHeadLeft", "RotationStop");
			Clip(go, "DogHeadRight", "RotationStop");
			dog = go.AddComponent<DogHead>();
			dog.body = Art.Obj("DogBody", go.transform);
			Art.Animated(dog.body, "dog_body_1!", "dog_body_2!", "dog_body_3!", "dog_body_4!");
			dog.animatedHead = Art.Obj("DogFace", go.transform);
			Art.Animated(dog.animatedHead, "dog_head!", "dog_head_closed_eye!", "dog_head_opened_mouth!", "dog_head_plevok!");
			dog.nextNodInterval = new Vector2(1f, 2f);
			dog.eatScore = 5;
			dog.eatSpeed = 2f;
			dog.eatTime = 0.3f;
			dog.targetPosition = new Vector2(0.5f, -0.1f);

			// The spat artefact runs off on two legs, jump after jump to the left.
			GameObject legs = dog.artefact = Art.Prefab("ArtefactWithLegs");
			Clip(legs, "ArtefactJumpLeft", "JumpStopped", 0.5f, -0.2f);
			Clip(legs, "ArtefactJump", "JumpStopped", 0.5f, -0.2f);
			ArtefactWithLegs w = legs.AddComponent<ArtefactWithLegs>();
			w.leg1 = Art.Obj("Leg1", legs.transform);
			w.leg2 = Art.Obj("Leg2", legs.transform);
			Artefact<ArtefactWithLegsHead>(Art.Obj("Head", legs.transform, 0f, 0.2f), 3);
		});

		// Every third ball fattens the dog; the ninth (DogSpit) makes it spit the artefact out.
		for (int i = 1; i <= 9; i++)
		{
			Kit.ThrowAt(dog.gameObject);
			if (i % 3 == 0) Assert.Equal("dog_body_" + (i / 3 + 1), dog.bodyAnim.CurrentClip.name);
		}
		Assert.True(Passed(A.DogSpit));
		Assert.Equal("0", Score);
		Engine.Run(0.45f);
		ArtefactWithLegs runner = (ArtefactWithLegs)Object.FindObjectOfType(typeof(ArtefactWithLegs));
		Assert.NotNull(runner);
		Engine.Run(2.5f);
		Assert.Equal("dog_body_1", dog.bodyAnim.CurrentClip.name);
		Assert.InRange(runner.transform.position.x, -0.5f, 0.3f);

		// Shot while running: its head goes onto the table (Artefact3), the legs go.
		ArtefactWithLegsHead head = runner.GetComponentInChildren<ArtefactWithLegsHead>();
		Kit.ThrowAt(head.gameObject);
		Assert.True(Passed(A.Artefact3));
		Assert.Equal(table.transform, head.transform.parent);
		Assert.False(runner);
		Assert.Equal("10", Score);

		// After the spit each eaten ball scores, and the fattening starts over.
		for (int i = 0; i < 3; i++) Kit.ThrowAt(dog.gameObject);
		Assert.Equal("25", Score);
		Assert.Equal("dog_body_2", dog.bodyAnim.CurrentClip.name);
		Assert.Empty(Engine.Errors);
	}

	// A cage plane: a snowman in a cage hanging on a two-segment chain.
	static GameObject CagePlan()
	{
		GameObject plan = Art.Prefab("PlanSnowmanInCage");
		plan.AddComponent<RageSpline>();
		plan.AddComponent<PlanSnowmanInCage>();
		GameObject hang = Art.Obj("SnowmanInCage", plan.transform);
		hang.AddComponent<SnowmanInCage>();
		CageWithSnowman cage = Add<CageWithSnowman>("Cage", hang.transform, 0f, 0f);
		cage.rescuedPrisoner = Art.Prefab("Prisoner");
		Clip(cage.rescuedPrisoner, "PrisonerJoy");
		cage.rescuedPrisoner.AddComponent<PrisonerInCastle>();
		cage.prisoner = Art.Obj("Prisoner", cage.transform);
		Clip(cage.prisoner, "PrisonerSad");
		cage.cageBroken = Art.Obj("CageBroken", cage.transform);
		cage.frontSide = Art.Obj("Front", cage.transform);
		cage.backSide = Art.Obj("Back", cage.transform);
		GameObject chain = Art.Obj("CageChain", hang.transform, 0f, 0.4f);
		chain.AddComponent<ChainOfCage>().theCage = cage;
		for (int i = 0; i < 2; i++)
		{
			GameObject seg = Go("Segment", chain.transform, 0f, 0.2f * i, 0.3f);
			Art.Sprite(seg, "chain", "chain_break");
			Enemy e = seg.AddComponent<Enemy>();
			e.messageObject = chain;
			e.messageHit = "SegmentBroken";
			e.deathScore = 10;
		}
		return plan;
	}

	// The one chain segment that can be hit now.
	static Collider LiveSegment()
	{
		return Object.FindObjectsOfType(typeof(Collider)).Cast<Collider>().Single(c => c.enabled && c.transform.parent && c.transform.parent.GetComponent<ChainOfCage>());
	}

	[Fact]
	public void ArtefactsTableCastleBonus()
	{
		Artefact[] arts = new Artefact[4];
		Table table = null;
		Open(() =>
		{
			table = MakeTable();
			for (int i = 0; i < 4; i++) arts[i] = Artefact<Artefact>(Go("Artefact", Plan(1), i < 2 ? i - 3f : i, 0.5f), i + 1);
			CastleBonusManager bonus = Add<CastleBonusManager>("CastleBonus", null, 0f, 0f);
			bonus.theBonusScenePosition = new Vector3(20f, 0f, 0f);
			bonus.theMinSceneBonusBound = new Vector3(19f, -0.5f, 0f);
			bonus.theMaxSceneBonusBound = new Vector3(21f, 0.5f, 0f);
			bonus.theCastleDoor = new Vector3(0.5f, 0.5f, 0f);
			Add<PlanSnowmanInCageManager>("CagePlans", bonus.transform, 0f, 0f).thePlanSnowmanInCagePrefab = CagePlan();
		});
		TouchController player = (TouchController)Object.FindObjectOfType(typeof(TouchController));

		// Four artefacts onto the table (Artefact1..4); then the table can be hit.
		foreach (Artefact a in arts) Kit.ThrowAt(a.gameObject);
		Assert.Equal(4, AchieveCounter.PassedAchievesE02L00());
		Assert.All(arts, a => Assert.Equal(table.transform, a.transform.parent));
		Assert.Equal("40", Score);
		Assert.True(table.collider.enabled);

		// The table (CastleFree): zoom on the castle door, then the bonus scene with 30 s on the clock.
		Kit.ThrowAt(table.gameObject);
		Assert.True(Passed(A.CastleFree));
		Assert.True(Camera.main.orthographicSize < 1f);
		Engine.Run(0.9f);
		Assert.Equal(1f, Camera.main.orthographicSize);
		Assert.Equal(new Vector3(20f, 0f, 0f), player.transform.position);
		Assert.Matches("^0:(30|29)$", game.timer.CommittedText);

		// Front plane: the marked segment breaks, the cage falls, the prisoner is freed; the next plane comes forward.
		Collider seg = LiveSegment();
		Assert.Equal("chain_break", seg.GetComponent<tk2dSprite>().CurrentSprite.name);
		Kit.ThrowAt(seg.gameObject);
		Engine.Run(0.3f);
		Assert.NotNull(Object.FindObjectOfType(typeof(PrisonerInCastle)));
		Assert.Equal("50", Score);
		Engine.Run(2f);
		Collider next = LiveSegment();
		Assert.NotEqual(seg, next);
		Assert.Equal(0f, next.transform.parent.parent.parent.localPosition.z, 3);
		Assert.Equal(4, Object.FindObjectsOfType(typeof(PlanSnowmanInCage)).Length);

		// No countdown in the bonus's last seconds, nor after it.
		Engine.Run(24f);
		Assert.False(game.countdownSoundSource.isPlaying);
		// Bonus over: planes gone, zoom out, the player back with its limits, the level clock goes on.
		Engine.Run(4.5f);
		Assert.False(game.countdownSoundSource.isPlaying);
		Assert.Empty(Object.FindObjectsOfType(typeof(PlanSnowmanInCage)));
		Assert.Equal(1f, Camera.main.orthographicSize);
		Assert.Equal(new Vector3(-1f, -0.5f, 0f), player.minLimit);
		Assert.Equal(new Vector3(1f, 0.5f, 0f), player.maxLimit);
		Assert.StartsWith("2:", game.timer.CommittedText);
		Assert.Empty(Engine.Errors);
	}
}
