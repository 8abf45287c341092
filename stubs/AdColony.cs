// Stand-in for the AdColony plug-in (AdColony.Ads, InterstitialAd): no network; a request for a
// configured zone is answered at once, an ad is shown (printed) once only, and only a zone that the
// host marked as rewarded grants its reward.
using System;
using System.Linq;
using UnityEngine;

namespace AdColony
{
	public class AppOptions { }

	public class InterstitialAd
	{
		public string ZoneId { get; internal set; }
		internal bool shown;
	}

	public static class Ads
	{
		internal static string[] zones = new string[0];

		public static event Action<InterstitialAd> OnRequestInterstitial;
		public static event Action<string, bool, string, int> OnRewardGranted;
		public static event Action<InterstitialAd> OnExpiring;

		public static void Configure(string appId, AppOptions appOptions, string[] zoneIds) => zones = zoneIds;

		public static void RequestInterstitialAd(string zoneId)
		{
			if (zones.Contains(zoneId))
				OnRequestInterstitial?.Invoke(new InterstitialAd { ZoneId = zoneId });
		}

		public static void ShowAd(InterstitialAd ad)
		{
			if (ad.shown)
				return;
			ad.shown = true;
			Console.WriteLine("AdColony shows zone " + ad.ZoneId);
			if (Host.RewardedAdColonyZones.Contains(ad.ZoneId))
				OnRewardGranted?.Invoke(ad.ZoneId, true, "coins", 100);
		}
	}
}
