using UnityEngine;

public static class Market
{
	// Where the bought extra level is kept; loaded once a session.
	private const string EXTRA_LEVEL_FILE = "E02L00.unity3d";

	public static void DownloadLevelFromURL()
	{
		if (MenuController.ExtraLevel == null)
		{
			MenuController.ExtraLevel = AssetBundle.CreateFromFile(EXTRA_LEVEL_FILE);
		}
	}
}
