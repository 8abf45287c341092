/*
 * Asks AdsManager for ads at one Location every timeToShowAds seconds, or first after 5 seconds
 * when showImmediate is set. AdsManager still applies its own cooldown and per-location switches.
 */
using UnityEngine;

public class AdsPeriodically : MonoBehaviour
{
	public bool showImmediate;
	public float timeToShowAds;
	public Location loc;

	private float initTimeToShowAds;

	void Start ()
	{
		initTimeToShowAds = timeToShowAds;

		if( showImmediate )
		{
			timeToShowAds = 5f;
		}
	}
	
	void Update ()
	{
		timeToShowAds -= Time.deltaTime;

		if( timeToShowAds<0 )
		{
			if (AdsManager.Instance)
			{
				AdsManager.Instance.ShowAds(loc);
			}

			timeToShowAds = initTimeToShowAds;
		}
	}
}
