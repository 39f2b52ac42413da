// Shared test setup: a fresh engine, store and game statics for each test; tests run one at a time (the engine is static).
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public static class Kit
{
	/// <summary>A fresh engine (prefs in memory), nothing owned in the store, the game's statics as at start.</summary>
	public static void Reset()
	{
		Engine.Reset();
		Engine.LogHandler = line => { };
		BillingStore.Clear();
		AdMobAndroid.Reset();
		foreach (var s in new[] { Tuple.Create(typeof(Joystick), "enumeratedJoysticks", (object)false), Tuple.Create(typeof(Bee), "nextCountLines", (object)0),
			Tuple.Create(typeof(HandUnderSnow), "lastTimeVinilShow", (object)0f), Tuple.Create(typeof(AdMob), "bannerCreated", (object)false) })
			s.Item1.GetField(s.Item2, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, s.Item3);
		DanceSnowmenScenario.isDance = false;
		typeof(Settings).GetProperty("State").SetValue(null, SettingsState.OFF);
		MenuController.ExtraLevel = null;
		GameState.State = GameState.StateEnum.MENU;
		HallOfFame.isDisplayed = false;
	}

	/// <summary>Kit.Level("E01L00", () => { targets, e.g. under GameObject.Find("Plan1") }): opens a level built on Level.Build; returns its GameController.</summary>
	public static GameController Level(string name, Action targets = null)
	{
		GameController game = null;
		global::Level.RegisterPrefabs();
		Engine.RegisterScene(name, () => { game = global::Level.Build(name); if (targets != null) targets(); });
		Engine.LoadScene(name);
		Engine.Step();
		return game;
	}

	/// <summary>Kit.ThrowAt(target): puts the view's middle on the target (its layer's parallax included), taps the throw stick, runs until the ball is past the target.</summary>
	public static void ThrowAt(GameObject target)
	{
		Parallax layer = AchieveCounter.findLayerTransform(target).GetComponent<Parallax>();
		Vector3 d = target.transform.position - Camera.main.transform.position;
		((TouchController)UnityEngine.Object.FindObjectOfType(typeof(TouchController))).transform.position += new Vector3(d.x, d.y, 0f) / (layer != null ? layer.PlanSpeed : 1f);
		float x = Settings.GetPref(Settings.Prefs.left_right) == (int)ToggleState.ON ? 1000f : 280f;
		Engine.SetTouch(9, x, 300f, TouchPhase.Began);
		Engine.Step(2);
		Engine.SetTouch(9, x, 300f, TouchPhase.Ended);
		for (int i = 0; i < 200 && UnityEngine.Object.FindObjectsOfType(typeof(SnowBall)).Any(b => ((SnowBall)b).transform.position.z <= target.transform.position.z); i++)
			Engine.Step();
	}
}
