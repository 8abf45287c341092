// Stand-in for the Chartboost plug-in (ChartboostSDK.Chartboost, CBLocation): no network; a cached
// rewarded video is shown once and reported as completed; interstitials are printed.
using System;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation();
	}

	public static class Chartboost
	{
		internal static bool cached;

		public static event Action<CBLocation, int> didCompleteRewardedVideo;

		public static void cacheRewardedVideo(CBLocation location) => cached = true;

		public static bool hasRewardedVideo(CBLocation location) => cached;

		public static void showRewardedVideo(CBLocation location)
		{
			Console.WriteLine("Chartboost shows a rewarded video");
			cached = false;
			didCompleteRewardedVideo?.Invoke(location, 100);
		}

		public static void showInterstitial(CBLocation location) => Console.WriteLine("Chartboost shows an interstitial");
	}
}
