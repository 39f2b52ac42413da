// Kind level E01L00 targets: the player throws at them in a level built on Level.Build, frames run, the tests read what the player sees.
using System.Linq;
using UnityEngine;
using Xunit;

public class KindTargetsATests
{
	static GameController game;
	static Transform Plan1 { get { return GameObject.Find("Plan1").transform; } }
	static Transform Plan2 { get { return GameObject.Find("Plan2").transform; } }
	static string Score { get { return game.scoreText.CommittedText; } }
	static int Achieve(string key) { return PlayerPrefs.GetInt(key); }
	static string Clip(Component c) { return c.GetComponent<tk2dAnimatedSprite>().CurrentClip.name; }
	static T[] All<T>() where T : Object { return (T[])Object.FindObjectsOfType(typeof(T)); }

	static void Open(System.Action targets)
	{
		Kit.Reset();
		game = Kit.Level("E01L00", targets);
	}

	// A target on a layer at local (x, y): optional sprite clips, a box collider thick in z, an Animation.
	static T Make<T>(string name, Transform parent, float x, float y, params string[] clips) where T : Component
	{
		GameObject go = parent == null ? Art.Prefab(name) : Art.Obj(name, parent, x, y, 0f);
		if (clips.Length > 0) Art.Animated(go, clips);
		Art.Box(go, 0.4f, 0.4f, 0.6f);
		go.AddComponent<Animation>();
		return go.AddComponent<T>();
	}

	static GameObject Marker(Transform parent, Vector3 world)
	{
		GameObject go = Art.Obj("Aim", parent);
		go.transform.position = world;
		return go;
	}

	[Fact]
	public void WalkingSnowmen()
	{
		SnowMansSpawner line = null;
		SnowManSpawnerBonus bonus = null;
		SnowmanRunFromCastle castle = null;
		Open(() =>
		{
			GameObject prefab = Scenes.SnowmanPrefab().gameObject;
			line = Art.Obj("SnowMansSpawner", Plan1).AddComponent<SnowMansSpawner>();
			line.snowman = prefab;
			line.rotation = Quaternion.identity;
			line.xMinLimit = -1.5f;
			line.xMaxLimit = 1.5f;
			line.max = 3;
			line.deathScore = 5;
			line.spawnPosition = new Vector3(2f, 0f, 4f);
			line.spawnInterval = new Vector2(1f, 1f);
			// The far layer gets snowmen from both edges, at most two; the castle lets three run towards the player.
			bonus = Art.Obj("Bonus", Plan2).AddComponent<SnowManSpawnerBonus>();
			bonus.snowman = prefab;
			bonus.xMinLimit = -3f;
			bonus.xMaxLimit = 3f;
			bonus.zMinLimit = 8f;
			bonus.zMaxLimit = 9f;
			bonus.maxSnowmans = 2;
			bonus.spawnInterval = new Vector2(0.5f, 0.5f);
			castle = Art.Obj("Castle", null, 0f, 0.5f, 5f).AddComponent<SnowmanRunFromCastle>();
			castle.snowman = prefab;
			castle.maxCountSnowmanBonus = 3;
			castle.spawnInterval = new Vector2(0.3f, 0.3f);
			castle.bonusTime = 2f;
		});
		SnowMan[] walkers = line.snowMans.Cast<GameObject>().Select(g => g.GetComponent<SnowMan>()).ToArray();
		Assert.Equal(new[] { -1.5f, -0.5f, 0.5f }, walkers.Select(s => Mathf.Round(s.transform.position.x * 10f) / 10f));
		Engine.Run(1f);
		// At z 4 a Speed 1 snowman walks left 0.5 units a second.
		Assert.Equal(-1f, walkers[1].transform.position.x, 1);
		Assert.Equal("walk", Clip(walkers[1]));

		Kit.ThrowAt(walkers[1].gameObject);
		Assert.Equal(SnowmanState.DEATH, walkers[1].GetState());
		Assert.StartsWith("death", Clip(walkers[1]));
		Assert.Equal("5", Score);
		Engine.Run(0.6f);
		Assert.Equal(4.1f, walkers[1].transform.position.z, 2);
		Engine.Run(0.5f);
		Assert.False(walkers[1]);
		// The line fills the free place with a new snowman from the spawn point, and never goes above max.
		Engine.Run(0.1f);
		Assert.Equal(3, Plan1.GetComponentsInChildren<SnowMan>().Length);
		Assert.Contains(Plan1.GetComponentsInChildren<SnowMan>(), s => s.transform.position.x > 1.5f);
		Engine.Run(1f);
		Assert.Equal(3, Plan1.GetComponentsInChildren<SnowMan>().Length);

		Assert.False(castle);
		SnowMan[] far = Plan2.GetComponentsInChildren<SnowMan>();
		Assert.Equal(2, far.Length);
		Assert.All(far, s => Assert.InRange(s.deathScore, 1, 9));
		SnowMan[] runners = All<SnowMan>().Where(s => s.transform.parent == null).ToArray();
		Assert.Equal(3, runners.Length);
		Assert.All(runners, s => Assert.Equal(50, s.deathScore));
		float[] z = runners.Select(s => s.transform.position.z).ToArray();
		float[] x = far.Select(s => s.transform.position.x).ToArray();
		Engine.Run(1f);
		// Those entering from the left face right and walk right; the castle's come nearer.
		Assert.All(far.Select((s, i) => (s.transform.position.x - x[i]) * (s.transform.localRotation.y == 0f ? -1f : 1f)), d => Assert.True(d > 0f));
		Assert.All(runners.Select((s, i) => s.transform.position.z - z[i]), d => Assert.True(d < 0f));
		Assert.Empty(Engine.Errors);
	}

	// Hit height on the capsule: below 40% the legs, above 80% the head (a tenth of head hits play deathHead, the rest a body death).
	[Fact]
	public void SnowManHitZones()
	{
		SnowMan[] men = new SnowMan[4];
		Open(() =>
		{
			for (int i = 0; i < men.Length; i++)
			{
				men[i] = (Object.Instantiate(Scenes.SnowmanPrefab().gameObject) as GameObject).GetComponent<SnowMan>();
				men[i].transform.parent = Plan1;
				men[i].transform.localPosition = new Vector3(i - 1.5f, 0f, 0f);
			}
		});
		float[] aim = { -0.2f, 0f, 0.22f, 0.22f };
		for (int i = 0; i < men.Length; i++)
		{
			men[i].SnowManStand();
			Kit.ThrowAt(Marker(Plan1, men[i].transform.position + Vector3.up * aim[i]));
		}
		// Random seed 1: the first head hit falls through to a body death, the second plays the head death.
		Assert.Equal(new[] { "deathLegs", "death2", "death2", "deathHead" }, men.Select(m => Clip(m)));
		Assert.Empty(Engine.Errors);
	}

	static AudioClip[] tunes;
	static AudioClip plainHit;
	static bool Heard(AudioClip clip) { return All<AudioSource>().Any(a => a.clip == clip && a.isPlaying); }

	// A row of propeller boxes, 0.5 apart on the near layer, in the given colours.
	static FlyBox[] Boxes(params FlyBox.BoxColor[] colors)
	{
		tunes = Enumerable.Range(0, 7).Select(i => Art.Sound("tune" + i)).ToArray();
		plainHit = Art.Sound("boxHit");
		return colors.Select((c, i) =>
		{
			FlyBox box = Make<FlyBox>("FlyBox", Plan1, i * 0.5f - 1.5f, 0.5f);
			box.gameObject.AddComponent<AudioSource>();
			box.box = Art.Obj("box", box.transform);
			Art.Sprite(box.box, "box", "box_death");
			box.flyModule = Art.Obj("vint", box.transform, 0f, 0.2f, 0f);
			Art.Animated(box.flyModule, "vint*", "parashut*", "vint_death", "parashut_death");
			box.boxColor = c;
			box.boxSounds = tunes;
			box.boxHitSound = plainHit;
			box.vintBrokenSound = Art.Sound("vintBroken");
			box.deathScore = 2;
			return box;
		}).ToArray();
	}

	[Fact]
	public void FlyBoxes()
	{
		FlyBox[] boxes = null;
		Open(() => boxes = Boxes(Enumerable.Range(0, 7).Select(i => (FlyBox.BoxColor)i).ToArray()));
		Assert.Equal(Color.magenta, boxes[6].box.GetComponent<tk2dSprite>().color);
		Assert.Equal("vint", Clip(boxes[0].flyModule.transform));
		for (int i = 0; i < 7; i++)
		{
			Assert.False(GameObject.Find("BonusBox(Clone)"));
			Kit.ThrowAt(boxes[i].gameObject);
			// Each colour in rainbow order plays its own tune; the box breaks and falls.
			Assert.True(Heard(tunes[i]));
			Assert.Equal("vint_death", Clip(boxes[i].flyModule.transform));
			Assert.Equal("box_death", boxes[i].box.GetComponent<tk2dSprite>().CurrentSprite.name);
			Assert.Equal((2 * i + 2).ToString(), Score);
		}
		Assert.False(Heard(plainHit));
		// Violet completes the harmony: the bonus box comes and CompliteHarmony is passed.
		Assert.True(GameObject.Find("BonusBox(Clone)"));
		Assert.Equal(1, Achieve("CompliteHarmony"));
		Assert.True(boxes[6].transform.position.y < 0.5f);
		Engine.Run(2f);
		Assert.All(boxes, b => Assert.False(b));
		Assert.Empty(Engine.Errors);
	}

	// A colour out of rainbow order plays the plain hit and resets the harmony: the run starts again from red.
	[Fact]
	public void FlyBoxOutOfOrderResetsHarmony()
	{
		FlyBox[] boxes = null;
		Open(() => boxes = Boxes(FlyBox.BoxColor.red, FlyBox.BoxColor.orange, FlyBox.BoxColor.green, FlyBox.BoxColor.yellow, FlyBox.BoxColor.red));
		string[] heard = boxes.Select(b =>
		{
			Kit.ThrowAt(b.gameObject);
			return Heard(tunes[(int)b.boxColor]) ? "tune" : Heard(plainHit) ? "plain" : "";
		}).ToArray();
		Assert.Equal(new[] { "tune", "tune", "plain", "plain", "tune" }, heard);
		Assert.Equal(0, Achieve("CompliteHarmony"));
		Assert.Equal("10", Score);
		Assert.Empty(Engine.Errors);
	}

	// An editor-made legacy clip the script plays by name.
	static void Named(Component c, string name, AnimationClip clip) { c.animation.AddClip(clip, name); }

	// The mammoth in ice under five snow pieces, four petards below.
	static MammothGroup group;
	static MammothSnow[] snow;
	static Petard[] petards;
	static void MammothScene()
	{
		group = Art.Obj("MammothGroup", Plan1, 0f, 0f).AddComponent<MammothGroup>();
		group.snowParent = Art.Obj("Snow", group.transform);
		group.iceParent = Art.Obj("Ice", group.transform);
		group.mammoth = Make<Mammoth>("Mammoth", group.transform, 0f, 0f, "stand!", "run*");
		group.mammoth.deathScore = 20;
		group.mammoth.transform.localScale = new Vector3(3f, 1f, 1f);
		Rigidbody body = group.mammoth.gameObject.AddComponent<Rigidbody>();
		body.mass = 0.5f;
		body.useGravity = false;
		snow = Enumerable.Range(0, 5).Select(i =>
		{
			MammothSnow piece = Make<MammothSnow>("MammothSnow", group.snowParent.transform, i * 0.5f - 1f, 0f);
			piece.animation.clip = Art.MoveClip(0.5f, -0.3f);
			piece.animation.playAutomatically = false;
			piece.messageObject = group.gameObject;
			piece.messageDestroy = "OnSnowDestroy";
			piece.deathScore = 1;
			return piece;
		}).ToArray();
		for (int i = 0; i < 3; i++)
		{
			Enemy ice = Art.Obj("Ice" + i, group.iceParent.transform).AddComponent<Enemy>();
			ice.messageObject = group.gameObject;
			ice.messageDestroy = "OnIceDestroy";
		}
		group.iceParent.active = group.mammoth.gameObject.active = false;
		petards = Enumerable.Range(0, 4).Select(i =>
		{
			Petard petard = Make<Petard>("Petard", Plan1, i - 1.5f, -0.6f, "petard!", "start");
			petard.fire = Art.Animated(Art.Obj("fire", petard.transform), "fire!", "start");
			petard.destroyTime = 1.5f;
			return petard;
		}).ToArray();
	}

	[Fact]
	public void HousesWindowsCats()
	{
		House[] houses = null;
		Open(() =>
		{
			MammothScene();
			houses = Enumerable.Range(1, 3).Select(h =>
			{
				House house = Art.Obj("House" + h, Plan1, h * 1.4f - 2.8f, 0.6f).AddComponent<House>();
				for (int w = 0; w < 3; w++) Make<Window>("Window", house.transform, w * 0.45f - 0.45f, 0.3f).deathScore = 1;
				Cat cat = Make<Cat>("Cat", house.transform, 0f, -0.2f);
				Art.Sprite(cat.gameObject, "cat", "cat_death").scale = Vector3.one * 0.4f;
				cat.messageObject = house.gameObject;
				cat.messageDestroy = "OnCatDeath";
				cat.deathScore = 10;
				house.cat = cat.gameObject;
				return house;
			}).ToArray();
		});
		Cat[] cats = houses.Select(h => h.cat.GetComponent<Cat>()).ToArray();
		Assert.All(cats, c => Assert.False(c.gameObject.active));
		for (int h = 0; h < 3; h++)
		{
			foreach (Window window in houses[h].GetComponentsInChildren<Window>()) Kit.ThrowAt(window.gameObject);
			// The third window frees the cat: after a pause it comes up behind the window, to be hit.
			Assert.Equal(1, Achieve("ShootInWindow" + (h + 1)));
			Assert.True(cats[h].gameObject.active);
			float low = cats[h].transform.position.y;
			for (int i = 0; i < 400 && !cats[h].collider.enabled; i++) Engine.Step();
			Engine.Run(0.5f);
			Assert.Equal(low + 0.4f, cats[h].transform.position.y, 3);
			Kit.ThrowAt(cats[h].gameObject);
			Assert.Equal("cat_death", cats[h].GetComponent<tk2dSprite>().CurrentSprite.name);
			Assert.Equal(1, Achieve("ShootInCat" + (h + 1)));
			Assert.Equal((13 * h + 13).ToString(), Score);
			// A second after its death the dead cat drops back behind the window.
			Engine.Run(1.6f);
			Assert.Equal(low, cats[h].transform.position.y, 3);
		}
		// Three dead cats set MammothTrigger: the snow can be hit, the ice and the mammoth show.
		Assert.True(game.MammothTrigger);
		Assert.True(group.iceParent.active && group.mammoth.gameObject.active && snow[0].collider.enabled);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void MammothSnowAndPetard()
	{
		Open(MammothScene);
		Mammoth mammoth = group.mammoth;
		Assert.False(snow[0].collider.enabled);
		// A petard lit before the snow is gone flies and booms, but no ice breaks.
		Kit.ThrowAt(petards[0].gameObject);
		Assert.Equal("start", Clip(petards[0].fire));
		Engine.Run(2f);
		Assert.True(petards[0].transform.position.y > 3f);
		Assert.False(snow[0].collider.enabled);

		game.MammothTrigger = true;
		Assert.True(group.iceParent.active && mammoth.gameObject.active && snow[0].collider.enabled);
		foreach (MammothSnow piece in snow) Kit.ThrowAt(piece.gameObject);
		Assert.Equal("5", Score);
		Assert.Equal(1, Achieve("ShootInSnowMamont"));
		Assert.True(group.IceActive);
		for (int i = 1; i < 4; i++)
		{
			Assert.Equal(0, Achieve("DefrostMamont"));
			Kit.ThrowAt(petards[i].gameObject);
			Engine.Run(2f);
			Assert.Equal(3 - i, group.iceParent.GetComponentsInChildren<Enemy>().Length);
		}
		// The third ice piece frees the mammoth: it runs left, roaring.
		Assert.Equal(1, Achieve("DefrostMamont"));
		Assert.Equal("run", Clip(mammoth));
		float x = mammoth.transform.position.x;
		Engine.Run(0.5f);
		Assert.True(mammoth.transform.position.x < x - 0.3f);
		Kit.ThrowAt(mammoth.gameObject);
		Assert.Equal(1, Achieve("ShootInMamont"));
		Assert.Equal("25", Score);
		Engine.Run(10f);
		Assert.False(mammoth);
		Assert.Empty(Engine.Errors);
	}

	// The three gifts under the tree, the violet button and the alien it shows.
	static GreenGift green;
	static RedGift red;
	static VioletGift violet;
	static VioletButton button;
	static Alien_part2 alien;
	static void Gifts()
	{
		green = Make<GreenGift>("GreenGift", Plan1, -1.5f, -0.5f, "green_open");
		Named(green, "GreenGiftMove", Art.MoveClip(0.3f, 0.05f));
		Balloon balloon = Make<Balloon>("Balloon", null, 0f, 0f, "pop");
		balloon.deathScore = 3;
		green.balloonPref = balloon.gameObject;
		red = Make<RedGift>("RedGift", Plan1, 0f, -0.5f, "red_open");
		red.birdCountMax = 3;
		red.yMax = 4.5f;
		red.bird = Make<BirdGift>("BirdGift", null, 0f, 0f, "fly*", "death").gameObject;
		red.bird.GetComponent<BirdGift>().deathScore = 4;
		violet = Make<VioletGift>("VioletGift", Plan1, 1.5f, -0.5f, "violet_open");
		Named(violet, "VioletGiftJump", Art.MoveClip(0.3f, 0.1f));
		button = Make<VioletButton>("VioletButton", Plan1, 1.5f, 0.5f, "button_press");
		violet.violetButton = button.gameObject;
		alien = Art.Obj("Alien", Plan1, 2.5f, 0f).AddComponent<Alien_part2>();
		Art.Obj("AlienBody", alien.transform);
	}

	[Fact]
	public void SantaAndDeers()
	{
		SantaWithDeers sleigh = null;
		Open(() =>
		{
			Gifts();
			sleigh = Make<SantaWithDeers>("SantaWithDeers", Plan1, 0.5f, 0.8f);
			sleigh.deathScore = 10;
			sleigh.santa = Art.Obj("santa", sleigh.transform);
			Art.Sprite(sleigh.santa, "santa", "santa_death");
			sleigh.deerObjs = new[] { -1f, -0.5f }.Select(x =>
			{
				Deer deer = Make<Deer>("Deer", sleigh.transform, x, 0f, "cycle*", "death");
				deer.deathScore = 5;
				return deer.gameObject;
			}).ToArray();
		});
		Assert.Equal("cycle", Clip(sleigh.deerObjs[0].transform));
		// Before Santa falls the violet gift only jumps.
		Kit.ThrowAt(violet.gameObject);
		Assert.True(violet.animation.IsPlaying("VioletGiftJump"));
		for (int i = 1; i >= 0; i--)
		{
			Kit.ThrowAt(sleigh.gameObject);
			Assert.Equal("death", Clip(sleigh.deerObjs[i].transform));
		}
		Assert.Equal("santa_death", sleigh.santa.GetComponent<tk2dSprite>().CurrentSprite.name);
		Assert.Equal(1, Achieve("ShootInSanta"));
		Assert.Equal("20", Score);
		float y = sleigh.transform.position.y;
		Engine.Run(0.5f);
		Assert.True(sleigh.transform.position.y < y - 0.5f);
		Engine.Run(0.6f);
		Assert.False(sleigh);
		// Now a hit opens the violet gift and shows its button.
		Kit.ThrowAt(violet.gameObject);
		Engine.Run(0.3f);
		Assert.False(violet.renderer.enabled);
		Assert.True(button.gameObject.active);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void GreenRedVioletGifts()
	{
		Open(Gifts);
		Assert.False(button.gameObject.active || alien.transform.GetChild(0).gameObject.active);
		// A closed green gift wiggles; opened (the star fell) it lets out three balloons in rainbow order.
		Kit.ThrowAt(green.gameObject);
		Assert.True(green.animation.IsPlaying("GreenGiftMove"));
		Assert.Empty(All<Balloon>());
		green.Enable();
		Kit.ThrowAt(green.gameObject);
		Assert.Equal(1, Achieve("OpenGreenPresent"));
		Balloon[] balloons = All<Balloon>();
		Assert.Equal(3, balloons.Length);
		Assert.All(new[] { 0, 1 }, i => Assert.Equal(((int)balloons[i].color + 1) % 7, (int)balloons[i + 1].color));
		Assert.Equal(3, balloons.Select(b => b.GetComponent<tk2dSprite>().color).Where(c => c != Color.white).Distinct().Count());
		Engine.Run(1f);
		Kit.ThrowAt(balloons[0].gameObject);
		Assert.Equal("3", Score);
		Engine.Run(0.5f);
		Assert.False(balloons[0]);
		// The red gift lets out birds once; a hit bird falls.
		Kit.ThrowAt(red.gameObject);
		Assert.False(red.collider.enabled);
		BirdGift[] birds = All<BirdGift>();
		Assert.Equal(3, birds.Length);
		Engine.Run(1f);
		Kit.ThrowAt(birds[0].gameObject);
		Assert.Equal("death", Clip(birds[0]));
		Assert.Equal("7", Score);
		// The violet gift (Santa fell) opens; its button shows the alien.
		violet.Enable(true);
		Kit.ThrowAt(violet.gameObject);
		Assert.Equal("violet_open", Clip(violet));
		Engine.Run(0.3f);
		Kit.ThrowAt(button.gameObject);
		Assert.Equal(1, Achieve("ShootInButton"));
		Assert.True(alien.transform.GetChild(0).gameObject.active);
		Engine.Run(12f);
		Assert.Empty(All<Balloon>());
		Assert.Empty(All<BirdGift>());
		Assert.Empty(Engine.Errors);
	}

	// Seven toys on the tree tell the star of their hit; the star falls after the seventh. The snowman mobile comes only when the extra level is owned.
	[Fact]
	public void TreeToysAndStar()
	{
		foreach (bool owned in new[] { false, true })
		{
			Star star = null;
			Toy[] toys = null;
			SnowMan walker = null;
			Open(() =>
			{
				Gifts();
				star = Make<Star>("Star", Plan1, 0f, 1.2f);
				Named(star, "StarFall", Art.MoveClip(1f, -2f));
				star.snowmanMobilePrefab = Make<SnowManMobile>("SnowManMobile", null, 0f, 0f, "mobile*").gameObject;
				star.snowmanMobilePrefab.transform.localPosition = new Vector3(3f, -1.3f, 0f);
				toys = Enumerable.Range(0, 7).Select(i =>
				{
					Toy toy = Make<Toy>("Toy", Plan1, i * 0.5f - 1.5f, 0.4f);
					toy.animation.clip = Art.MoveClip(0.5f, -0.2f);
					toy.animation.playAutomatically = false;
					toy.messageObject = star.gameObject;
					toy.messageHit = "ToyBroken";
					toy.deathScore = 1;
					return toy;
				}).ToArray();
				walker = (Object.Instantiate(Scenes.SnowmanPrefab().gameObject) as GameObject).GetComponent<SnowMan>();
				walker.transform.parent = Plan1;
				walker.transform.localPosition = new Vector3(1f, -1.3f, 0f);
				walker.deathScore = 7;
			});
			if (owned) BillingStore.SetOwned(IAP.PURCHASE_EXTRA_LEVEL, true);
			// Before the seventh toy the star only shakes.
			Kit.ThrowAt(star.gameObject);
			Assert.True(star.animation.IsPlaying("shake"));
			foreach (Toy toy in toys) Kit.ThrowAt(toy.gameObject);
			// Toy.Death scores its deathScore twice.
			Assert.Equal("14", Score);
			Engine.Run(1.1f);
			Assert.All(toys, t => Assert.False(t));
			Kit.ThrowAt(star.gameObject);
			Assert.True(star.animation.IsPlaying("StarFall"));
			Assert.Equal(1, Achieve("ShootInStar"));
			Engine.Run(3f);
			Assert.False(star);
			SnowManMobile[] mobiles = All<SnowManMobile>();
			Assert.Equal(owned ? 1 : 0, mobiles.Length);
			// It drives left along the near layer and knocks down the walking snowman it passes.
			Assert.All(mobiles, m => Assert.Equal(0.7f, m.transform.localPosition.z));
			Assert.Equal(owned ? SnowmanState.DEATH : SnowmanState.WALK, walker.GetState());
			Assert.Equal(owned ? "21" : "14", Score);
			// The fallen star opened the green gift.
			Kit.ThrowAt(green.gameObject);
			Assert.Equal(1, Achieve("OpenGreenPresent"));
			Engine.Run(2f);
			Assert.Empty(All<SnowManMobile>());
			Assert.Empty(Engine.Errors);
		}
	}
}
