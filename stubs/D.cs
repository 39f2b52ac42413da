// Stand-in for the game's outside debug helper D (conditional log, error and assert through UnityEngine.Debug).
using System.Diagnostics;

public static class D
{
	static string Text(object format, object[] args)
	{
		string s = format == null ? "null" : format.ToString();
		return args != null && args.Length > 0 ? string.Format(s, args) : s;
	}

	[Conditional("DEBUG_LEVEL_LOG")]
	public static void Log(object format, params object[] args) { UnityEngine.Debug.Log(Text(format, args)); }

	[Conditional("DEBUG_LEVEL_LOG"), Conditional("DEBUG_LEVEL_ERROR")]
	public static void Error(object format, params object[] args) { UnityEngine.Debug.LogError(Text(format, args)); }

	[Conditional("DEBUG_LEVEL_LOG"), Conditional("DEBUG_LEVEL_ERROR")]
	public static void Assert(bool condition) { if (!condition) UnityEngine.Debug.LogError("Assertion failed"); }

	[Conditional("DEBUG_LEVEL_LOG"), Conditional("DEBUG_LEVEL_ERROR")]
	public static void Assert(bool condition, string assertString) { if (!condition) UnityEngine.Debug.LogError(assertString ?? "Assertion failed"); }

	[Conditional("DEBUG_LEVEL_LOG"), Conditional("DEBUG_LEVEL_ERROR")]
	public static void Assert(bool condition, string assertString, bool pauseOnFail) { if (!condition) UnityEngine.Debug.LogError(assertString ?? "Assertion failed"); }
}
