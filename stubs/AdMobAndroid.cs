// Stand-in for the AdMob Android ads plugin (AdMobAndroid, AdMobAndroidAd): an ad-service stand-in that shows nothing.
public enum AdMobAndroidAd { BANNER }

public static class AdMobAndroid
{
	static bool created, hidden;
	public static bool BannerCreated { get { return created; } }
	public static bool BannerHidden { get { return hidden; } }

	public static void init(string publisherId) { }
	public static void createBanner(AdMobAndroidAd type, float xPos, float yPos) { created = true; hidden = false; }
	public static float getScreenDensity() { return 1f; }
	public static void hideBanner(bool shouldHide) { hidden = shouldHide; }
	internal static void Reset() { created = hidden = false; }
}
