/*
 * Requests ads for its Location once at start, if an AdsManager exists.
 */
using UnityEngine;

public class AdsRunAtStart : MonoBehaviour
{
	public Location loc;

	void Start ()
	{
		if (AdsManager.Instance)
		{
			AdsManager.Instance.ShowAds(loc);
		}
	}
}
