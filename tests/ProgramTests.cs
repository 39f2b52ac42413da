// The README's sample session, played through the example host: what it prints must be what README shows ("..." stands for lines left out).
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

public class ProgramTests
{
	[Fact]
	public void ReadmeSession()
	{
		string dir = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(dir, "README.md"))) dir = Path.GetDirectoryName(dir);
		string[] readme = File.ReadAllLines(Path.Combine(dir, "README.md"));
		int start = Array.FindIndex(readme, l => l.StartsWith("$ printf '"));
		string input = readme[start].Split('\'')[1].Replace("\\n", "\n");
		string[] expected = readme.Skip(start + 1).TakeWhile(l => l != "```").ToArray();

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

		string[] actual = output.ToString().Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l != "").ToArray();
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
}
