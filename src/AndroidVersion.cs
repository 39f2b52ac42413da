/*
 * Returns the Android version number reported by a Java plugin's singleton instance, or -1 when
 * not running on Android.
 */
using UnityEngine;

public class AndroidVersion : MonoBehaviour {
	
	public static int GetAndroidVersion()
	{
		if (Application.platform != RuntimePlatform.Android)
		{
			return -1;
		}

		AndroidJavaClass m_PluginClass = new AndroidJavaClass("com.belnobex.versionplugin.UnityVersionPlugin");
		AndroidJavaObject m_Instance = m_PluginClass.CallStatic<AndroidJavaObject>("instance");
	
		return m_Instance.Call<int>("getAndroidVersion");
	}
}
