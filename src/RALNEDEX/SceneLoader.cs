using UnityEngine;
using UnityEngine.SceneManagement;

namespace RALNEDEX
{
	/// <summary>
	/// Loads a scene by its build index (the order of OGScene), after the Loading ad when asked.
	/// </summary>
	public static class SceneLoader
	{
		public static void LoadScene(int scene, bool showAds, bool async)
		{
			if (showAds && AdsManager.Instance)
			{
				AdsManager.Instance.ShowAds(Location.Loading);
			}

			if (async)
			{
				SceneManager.LoadSceneAsync(scene);
			}
			else
			{
				SceneManager.LoadScene(scene);
			}
		}
	}
}
