// The scenes the game loads by name, built in code with placeholder art: just the objects the game's scripts look up.
using UnityEngine;

public static class Scenes
{
	public static void Register()
	{
	}
}
