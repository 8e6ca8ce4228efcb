// Stand-ins for the ad SDKs the scripts call: Chartboost (CBBinding), Heyzap (HeyzapAds, HZInterstitialAd) and
// Leadbolt (AdController). No ad service is reached and no ad is shown: each call is printed and kept in
// AdCalls.log, where the host can read it.
using System;
using System.Collections.Generic;

public static class AdCalls
{
	public static readonly List<string> log = new List<string>();

	internal static void Add(string call)
	{
		Console.WriteLine("[ad] " + call);
		log.Add(call);
	}
}

namespace Chartboost
{
	public static class CBBinding
	{
		public static void init(string appId, string appSignature) => AdCalls.Add("Chartboost init " + appId);
		public static void showInterstitial(string location) => AdCalls.Add("Chartboost interstitial " + location);
	}
}

public static class HeyzapAds
{
	public const int FLAG_NO_OPTIONS = 0;

	public static void start(string publisherId, int flags) => AdCalls.Add("Heyzap start " + publisherId);
}

public static class HZInterstitialAd
{
	public static void show(string tag) => AdCalls.Add("Heyzap interstitial " + tag);
}

public static class AdController
{
	public const int TYPE_DISPLAY = 1;

	static string sectionId;

	public static void initAdWithSectionId(string id, int type) => AdCalls.Add("Leadbolt section " + (sectionId = id));
	public static void loadAdToCache() => AdCalls.Add("Leadbolt cache " + sectionId);
	public static void loadAd() => AdCalls.Add("Leadbolt show " + sectionId);
}
