// Stand-in for the AdMob banner plug-in (only called on Android): creating a banner just prints.

public static class AdMobAndroid
{
	public static void createBanner(string adUnitId, AdMobAndroidAd type, AdMobAdPlacement placement)
	{
		UnityEngine.Debug.Log("AdMob banner " + type + " at " + placement);
	}
}

public enum AdMobAndroidAd { smartBanner }

public enum AdMobAdPlacement { BottomCenter }
