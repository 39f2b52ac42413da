// Stand-in for the PlayerPrefsX array helper script: int and string arrays kept in UnityEngine.PlayerPrefs as strings.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class PlayerPrefsX
{
	// Ints: "i:" + comma-separated values. Strings: "s" + count + ":" + comma-separated Base64 of the UTF-8 bytes ("~" for null).
	public static bool SetIntArray(string key, int[] intArray)
	{
		if (intArray == null) return false;
		string[] parts = Array.ConvertAll(intArray, i => i.ToString(CultureInfo.InvariantCulture));
		PlayerPrefs.SetString(key, "i:" + string.Join(",", parts));
		return true;
	}

	public static int[] GetIntArray(string key)
	{
		string s = PlayerPrefs.HasKey(key) ? PlayerPrefs.GetString(key) : null;
		if (s == null || !s.StartsWith("i:") || s.Length == 2) return new int[0];
		return Array.ConvertAll(s.Substring(2).Split(','), p => int.Parse(p, CultureInfo.InvariantCulture));
	}

	public static bool SetStringArray(string key, string[] stringArray)
	{
		if (stringArray == null) return false;
		string[] parts = Array.ConvertAll(stringArray, p => p == null ? "~" : Convert.ToBase64String(Encoding.UTF8.GetBytes(p)));
		PlayerPrefs.SetString(key, "s" + parts.Length.ToString(CultureInfo.InvariantCulture) + ":" + string.Join(",", parts));
		return true;
	}

	public static string[] GetStringArray(string key)
	{
		string s = PlayerPrefs.HasKey(key) ? PlayerPrefs.GetString(key) : null;
		int colon = s == null ? -1 : s.IndexOf(':');
		int count;
		if (colon < 1 || s[0] != 's' || !int.TryParse(s.Substring(1, colon - 1), NumberStyles.None, CultureInfo.InvariantCulture, out count) || count == 0) return new string[0];
		return Array.ConvertAll(s.Substring(colon + 1).Split(','), p => p == "~" ? null : Encoding.UTF8.GetString(Convert.FromBase64String(p)));
	}
}
