public static class Market
{
	public static void DownloadLevelFromURL() { }
}
