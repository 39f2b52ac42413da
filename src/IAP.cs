using UnityEngine;

/// <summary>
/// In-app purchases, asked of the platform's billing store each time; the extra minutes are
/// PURCHASE_EXTRA_MINUTE + 0..4.
/// </summary>
public static class IAP
{
	public const string PURCHASE_EXTRA_LEVEL = "extra_level";
	public const string PURCHASE_REMOVE_AD = "remove_ad";
	public const string PURCHASE_EXTRA_MINUTE = "extra_minute";
	// This is the kind build.
	public static bool EVIL_VERSION = false;

	public static void Init()
	{
		Debug.Log("IAP owned: " + string.Join(", ", BillingStore.OwnedProducts()));
	}

	public static bool IsProductPurchased(string productId)
	{
		return BillingStore.IsOwned(productId);
	}

	public static bool IsLevelDownloaded()
	{
		return IsProductPurchased(PURCHASE_EXTRA_LEVEL);
	}
}
