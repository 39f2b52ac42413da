// Stand-in for the platform billing store the game's IAP class asks: nothing is owned unless a test says so.
using System.Collections.Generic;
using System.Linq;

public static class BillingStore
{
	static readonly HashSet<string> owned = new HashSet<string>();

	public static bool IsOwned(string productId) { lock (owned) return productId != null && owned.Contains(productId); }
	public static string[] OwnedProducts() { lock (owned) return owned.OrderBy(p => p, System.StringComparer.Ordinal).ToArray(); }

	internal static void SetOwned(string productId, bool isOwned) { lock (owned) { if (isOwned) owned.Add(productId); else owned.Remove(productId); } }
	internal static void Clear() { lock (owned) owned.Clear(); }
}
