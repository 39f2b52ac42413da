/*
 * Keeps the banner ad object alive across scene loads and creates the banner on the first Start
 * and again each time the app resumes. The static ShowBanner and HideBanner toggle visibility, and
 * showing is skipped once the remove-ad product is purchased.
 */
using UnityEngine;

public class AdMob : MonoBehaviour {

	string adMobPubliserId = "YOUR_ADMOB_PUBLISHER_ID";
	
	static bool bannerCreated = false;
	
	// Use this for initialization
	void Start ()
	{
		if(gameObject.transform.parent)
		{
			DontDestroyOnLoad(gameObject.transform.parent);
		}
		DontDestroyOnLoad(gameObject);
		// The static flag limits this to the first Start, but OnApplicationPause still calls
		// CreateBanner on every resume.
		if(!bannerCreated)
		{
			CreateBanner();
		}
	}
	
	void OnApplicationPause(bool isPaused)
	{
		if(!isPaused)
		{
			CreateBanner();
		}
	}
	
	void CreateBanner()
	{
		if (IAP.EVIL_VERSION)
		{
			return;
		}
		var purchased = IAP.IsProductPurchased(IAP.PURCHASE_REMOVE_AD);
		D.Log("Create banner, purchased: " + purchased);
		if(!purchased && Application.loadedLevelName != "Menu")
		{
			AdMobAndroid.init(adMobPubliserId);
			const int adWidth = 320;
			// Centers a 320-unit-wide banner at the top of the screen: with a 1080-pixel screen
			// and density 2, x is (1080 - 640) / 2 = 220.
			AdMobAndroid.createBanner(AdMobAndroidAd.BANNER, (Screen.width - (adWidth * AdMobAndroid.getScreenDensity())) / 2, 0);
			bannerCreated = true;
		}
	}
	
	public static void ShowBanner()
	{
		D.Log("Show banner, product purchased = {0}", IAP.IsProductPurchased(IAP.PURCHASE_REMOVE_AD));
		if(!IAP.IsProductPurchased(IAP.PURCHASE_REMOVE_AD))
		{
			AdMobAndroid.hideBanner(false);
		}
	}
	
	public static void HideBanner()
	{
		AdMobAndroid.hideBanner(true);
		D.Log("Hide banner");
	}
}
