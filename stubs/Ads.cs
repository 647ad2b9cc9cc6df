// Stand-ins for the ad SDKs (Chartboost, AdMob, LeadBolt, HeyZap) and the game's ad network settings: no ad network here, so each call prints what it would show.
using UnityEngine;

namespace Chartboost
{
	public static class CBBinding
	{
		public static void showInterstitial(string location)
		{
			Debug.Log("Chartboost interstitial: " + location);
		}
	}
}

public static class AdMob
{
	public static void showInterstitial()
	{
		Debug.Log("AdMob interstitial");
	}
}

public static class LeadBoltWrapper
{
	public static void LoadAlert()
	{
		Debug.Log("LeadBolt alert");
	}

	public static void LoadOfferWall()
	{
		Debug.Log("LeadBolt offer wall");
	}

	public static void LoadInterstitial()
	{
		Debug.Log("LeadBolt interstitial");
	}
}

public static class HZInterstitialAd
{
	public static void show(string tag)
	{
		Debug.Log("HeyZap interstitial: " + tag);
	}
}

public static class AdNetworkID_Android
{
	public const string PACKAGE_NAME = "com.example.delivery";
	public const string MORE_APPS_URL = "https://play.google.com/store/search?q=lorletor";

	public static void LoadAdNetworks()
	{
	}

	public static void loadMainMenu()
	{
	}
}
