// Stand-in for the ChartBoost ad plug-in: there is no ad network here, so no interstitial is
// ever cached and no event is raised; the manager's events are plain static delegates, so a
// test's own call can raise them.
using System;
using UnityEngine;

public static class ChartBoostAndroid
{
	public static void init(string szAppId, string szAppSignature)
	{
		Engine.Log("ChartBoost init " + szAppId + " " + szAppSignature);
	}

	public static void cacheInterstitial(string szLocation)
	{
		Engine.Log("ChartBoost cacheInterstitial");
	}

	public static bool hasCachedInterstitial(string szLocation)
	{
		return false;
	}

	public static void showInterstitial(string szLocation)
	{
	}
}

public static class ChartBoostAndroidManager
{
	public static Action<string> didFinishInterstitialEvent;
	public static Action didFailToLoadInterstitialEvent;
}
