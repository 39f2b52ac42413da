// Shared test setup: a fresh engine, store and game statics for each test; tests run one at a time (the engine is static).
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
		typeof(Joystick).GetField("enumeratedJoysticks", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
		GameState.State = GameState.StateEnum.MENU;
		HallOfFame.isDisplayed = false;
	}
}
