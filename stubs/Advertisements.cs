// Stand-in for the Unity Ads plug-in (UnityEngine.Advertisements): no network; a shown ad is
// printed and, with ShowOptions, reported as watched to the end.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		internal static string gameId;

		public static void Initialize(string gameId) => Advertisement.gameId = gameId;

		public static bool IsReady(string placementId) => !string.IsNullOrEmpty(gameId);

		public static void Show(string placementId, ShowOptions showOptions = null)
		{
			Console.WriteLine("Unity Ads shows " + placementId);
			showOptions?.resultCallback?.Invoke(ShowResult.Finished);
		}
	}
}
