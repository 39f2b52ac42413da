public static class IAP
{
	public const string PURCHASE_EXTRA_LEVEL = "extra_level";
	public const string PURCHASE_REMOVE_AD = "remove_ad";
	public const string PURCHASE_EXTRA_MINUTE = "extra_minute";
	public static bool EVIL_VERSION = false;

	public static void Init() { }
	public static bool IsProductPurchased(string productId) { return false; }
	public static bool IsLevelDownloaded() { return false; }
}
