// Rule tests for the screens: the loading percent's pieces, the Hall of Fame's ninth line, achievement keys per level.
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class ScreenRuleTests
{
	[Fact]
	public void LevelPreloader_RealPercentPieces()
	{
		Kit.Reset();
		LevelPreloader preloader = new GameObject("Preloader").AddComponent<LevelPreloader>();
		MethodInfo real = typeof(LevelPreloader).GetMethod("GetRealPercent", BindingFlags.Instance | BindingFlags.NonPublic);
		// Each piece maps linearly (rounded down) between its corners; past 100 there is none.
		int[] loader = { 0, 1, 2, 5, 9, 10, 16, 26, 36, 40, 41, 70, 100, 101 };
		int[] shown = { 0, 2, 5, 13, 22, 23, 74, 75, 76, 90, 95, 97, 100, -1 };
		Assert.Equal(shown, loader.Select(p => (int)real.Invoke(preloader, new object[] { p })));
	}

	// The E01L00 board in a level, with these own scores saved before (the last is this round's).
	static HallOfFame Board(params int[] myScores)
	{
		ScreenKit.Open("E01L00", () => PlayerPrefsX.SetIntArray("myScores", myScores));
		GameObject board = (GameObject)Object.Instantiate(Scenes.HallOfFamePrefab("E01L00"));
		Engine.Step();
		return board.GetComponent<HallOfFame>();
	}

	[Fact]
	public void HallOfFame_NinthLine()
	{
		// The latest score in the top eight: white there, and line 9 goes to the next one; an older own score is listed once, brown.
		HallOfFame board = Board(210, 210, 500);
		Assert.Equal(new[] { "1 YOU 500", "2 SANTA 300", "3 RUDOLPH 250", "4 YOU 210", "5 FROSTY 200", "6 OLAF 160", "7 ELF 120", "8 YETI 90", "9 PENGUIN 60", "0/23" },
			ScreenKit.Board(board));
		Assert.Equal(new[] { "500", "YOU", "1" }, ScreenKit.WhiteLines(board));
		// Below the top eight: line 9 with its true rank; the older own scores between are skipped.
		Assert.Equal("13 YOU 3", ScreenKit.Board(Board(35, 15, 3))[8]);
	}

	[Fact]
	public void AchieveCounter_KeysPerLevel()
	{
		ScreenKit.Open("E01L00");
		GameObject target = GameObject.Find("FlyBox0");
		AchieveCounter.SetAchievePassed(AchieveCounter.Achieves_E01L00.ShootInGopher, target);
		AchieveCounter.SetAchievePassed(AchieveCounter.Achieves_E02L00.DarkGopher, target);
		Assert.Equal(new[] { 1, 1 }, new[] { "ShootInGopher", "DarkGopherE02L00" }.Select(k => PlayerPrefs.GetInt(k)));
		Assert.Equal(new[] { 1, 23, 1, 27 }, new[] { AchieveCounter.PassedAchievesE01L00(), AchieveCounter.TotalAchievesE01L00(), AchieveCounter.PassedAchievesE02L00(), AchieveCounter.TotalAchievesE02L00() });
		// A star each time; the key only the first time.
		Engine.Step();
		AchieveCounter.SetAchievePassed(AchieveCounter.Achieves_E01L00.ShootInGopher, target);
		Assert.Equal(2, Object.FindObjectsOfType(typeof(SecretKey)).Length);
		Assert.Equal(3, Object.FindObjectsOfType(typeof(ParticleSystem)).Length);
		AchieveCounter.ClearAchivements();
		Assert.Equal(0, AchieveCounter.PassedAchievesE01L00() + AchieveCounter.PassedAchievesE02L00());
		Assert.Empty(Engine.Errors);
	}
}
