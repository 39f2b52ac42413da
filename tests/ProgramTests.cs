// The README's sample session, played through the example host: what it prints must be what README shows ("..." stands for lines left out).
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

public class ProgramTests
{
	// Runs the example host on the input (a fresh prefs file), returns the lines it printed.
	static string[] Play(string input)
	{
		Kit.Reset();
		string prefs = Path.GetTempFileName();
		File.Delete(prefs);
		Environment.SetEnvironmentVariable("SNOWBALL_PREFS", prefs);
		TextWriter stdout = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetIn(new StringReader(input));
		Console.SetOut(output);
		try { Program.Main(new string[0]); }
		finally
		{
			Console.SetOut(stdout);
			Environment.SetEnvironmentVariable("SNOWBALL_PREFS", null);
			File.Delete(prefs);
			typeof(tk2dTextMesh).GetField("Committed", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
			typeof(UnityEngine.Engine).GetField("SceneOpened", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		}
		return output.ToString().Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l != "").ToArray();
	}

	[Fact]
	public void ReadmeSession()
	{
		string dir = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(dir, "README.md"))) dir = Path.GetDirectoryName(dir);
		string[] readme = File.ReadAllLines(Path.Combine(dir, "README.md"));
		int start = Array.FindIndex(readme, l => l.StartsWith("$ printf '"));
		string[] expected = readme.Skip(start + 1).TakeWhile(l => l != "```").ToArray();

		string[] actual = Play(readme[start].Split('\'')[1].Replace("\\n", "\n"));
		int a = 0;
		for (int e = 0; e < expected.Length; e++)
		{
			if (expected[e] == "...")
			{
				while (a < actual.Length && actual[a] != expected[e + 1]) a++;
				continue;
			}
			Assert.True(a < actual.Length, "README line missing: " + expected[e]);
			Assert.Equal(expected[e], actual[a++]);
		}
		Assert.Equal(actual.Length, a);
	}

	// The first tap acts on the started menu; a word or a comma where a number belongs prints the usage and runs nothing.
	[Fact]
	public void CommandsAsTyped()
	{
		string[] lines = Play("press Settings\nshow\nwait 1,5\ntouch 1 abc 300 began\nwait x\n");
		Assert.Contains("level Menu, state MENU_SETTINGS, time scale 1", lines);
		Assert.Equal(3, lines.Count(l => l.StartsWith("? press NAME")));
	}
}
