/*
 * Keeps one ad controller alive across scenes. It picks the ad IDs for the configured store,
 * starts Unity Ads, AdColony and Chartboost, and shows interstitials or rewarded videos when
 * asked. ShowAds checks a per-location switch and a cooldown timer, then either shows a Chartboost
 * interstitial or rotates through the providers with fallbacks. ShowAdsReward keeps its own
 * rotation, and each provider's completion callback ends in RewardUser, which credits coins
 * through the scene's GarageController. Loaded AdColony ads sit in two fields that are filled by
 * request callbacks, cleared on expiry or use, and requested again after each show.
 */
using UnityEngine;
using ChartboostSDK;
using AdColony;
using UnityEngine.Advertisements;

public class AdsManager : MonoBehaviour
{
	/// <summary>
	/// Set by the first instance's Awake. Later copies destroy themselves, so this stays the first
	/// one across scene loads.
	/// </summary>
	public static AdsManager Instance { get; private set; }

	/// <summary>
	/// Chosen in the inspector. Start uses it to copy the store-specific IDs below into the working
	/// fields, and MarketUsingUnityAds uses it to allow Unity Ads only for GooglePlay and AppStore.
	/// </summary>
	public Market market;

	public string adcolonyAppId_GP;
	public string adcolonyZone_GP;
	public string adcolonyZoneV4VC_GP;
	public string adcolonyAppId_Amazon;
	public string adcolonyZone_Amazon;
	public string adcolonyZoneV4VC_Amazon;
	public string adcolonyAppId_AppStore;
	public string adcolonyZone_AppStore;
	public string adcolonyZoneV4VC_AppStore;

	[Space(5)]
	public string unityadsGameId_GP;
	public string unityadsGameId_AppStore;
	public string unityadsZoneV4VC;
	public string unityadsDefaultZone;

	[Space(5)]
	public bool adsInMainMenu;
	public bool adsInGarage;
	public bool adsInLoading;
	public bool adsAtPause;
	public bool adsAtMissionEnd;
	public bool adsInGame;

	/// <summary>
	/// Cooldown in seconds, restored after each interstitial shown through ShowAds. The first
	/// cooldown after Start is a fixed 9 seconds instead.
	/// </summary>
	public float delayBetweenAds;

	[HideInInspector]
	public bool adsEnabled = true;

	public bool autoLoadNextScene;
	public string levelName;

	/// <summary>
	/// Provider to try first for the next interstitial. ResetAdsTimer advances it after every
	/// interstitial attempt.
	/// </summary>
	Ads curAdsId;
	/// <summary>
	/// Provider to try first for the next rewarded video. It advances at the end of every
	/// ShowAdsReward call, whether or not anything was shown.
	/// </summary>
	Ads curAdsV4VCId;
	string adcolonyAppId;
	string adcolonyZone;
	string adcolonyZoneV4VC;

	/// <summary>
	/// Loaded AdColony ads for the regular and rewarded zones. Each is null until
	/// OnRequestInterstitial delivers one, and is set back to null when shown or expiring so that a
	/// new one gets requested.
	/// </summary>
	private AdColony.InterstitialAd _adRegular;
	private AdColony.InterstitialAd _adReward;

	private string unityadsGameId;

	void Awake()
	{
		// A second copy, for example when the scene holding this object loads again, destroys
		// itself, so Instance keeps pointing at the first one.
		if (Instance)
		{
			DestroyImmediate(gameObject);
		}
		else
		{
			DontDestroyOnLoad(gameObject);
			Instance = this;
		}

		// REMOVE ADS
		string haveando = PlayerPrefs.GetString("nY9Eo5l", string.Empty);
		// The marker is written by DisableAds, so ads stay removed on every later launch.
		if (haveando == "ssfo75fb")
		{
			adsEnabled = false;
		}
	}

	void OnEnable()
	{
		// The Chartboost completion handler is subscribed on each enable. AdColony events are
		// subscribed in Start, only after configuring. All of them are removed on disable.
		Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
	}

	void OnDisable()
	{
		Chartboost.didCompleteRewardedVideo -= didCompleteRewardedVideo;
		
		AdColony.Ads.OnRequestInterstitial -= OnRequestInterstitial;
		AdColony.Ads.OnRewardGranted -= OnRewardGranted;
		AdColony.Ads.OnExpiring -= OnExpiring;
	}
		
	void OnRequestInterstitial(InterstitialAd ad)
	{
		// Routes the loaded ad by its zone. Ads from any other zone are ignored.
		if( ad.ZoneId==adcolonyZoneV4VC )
		{
			_adReward = ad;
		}
		else if( ad.ZoneId==adcolonyZone )
		{
			_adRegular = ad;
		}
	}
		
	void OnRewardGranted(string zoneId, bool success, string name, int amount)
	{
		OnV4VCResult(zoneId,success,name,amount);
	}
		
	void OnExpiring(InterstitialAd ad)
	{
		if( ad.ZoneId==adcolonyZoneV4VC )
		{
			_adReward = null;
		}
		else if( ad.ZoneId==adcolonyZone )
		{
			_adRegular = null;
		}
	}
		
	void Start()
	{
		// The Amazon case leaves unityadsGameId unset. MarketUsingUnityAds excludes Amazon too, so
		// Unity Ads is never initialized or queried there.
		switch(market)
		{
			case Market.GooglePlay:
				adcolonyAppId = adcolonyAppId_GP;
				adcolonyZone = adcolonyZone_GP;
				adcolonyZoneV4VC = adcolonyZoneV4VC_GP;
				unityadsGameId = unityadsGameId_GP;
				break;
			case Market.Amazon:
				adcolonyAppId = adcolonyAppId_Amazon;
				adcolonyZone = adcolonyZone_Amazon;
				adcolonyZoneV4VC = adcolonyZoneV4VC_Amazon;
				break;
			case Market.AppStore:
				adcolonyAppId = adcolonyAppId_AppStore;
				adcolonyZone = adcolonyZone_AppStore;
				adcolonyZoneV4VC = adcolonyZoneV4VC_AppStore;
				unityadsGameId = unityadsGameId_AppStore;
				break;
		}
		
		if (MarketUsingUnityAds())
		{
			Advertisement.Initialize(unityadsGameId);
		}
		
		// AdColony is configured only when the chosen store has an app ID. The rewarded zone is
		// requested before the regular one.
		if( adcolonyAppId!=null && !adcolonyAppId.Equals(string.Empty) )
		{
			//subscribe to various events:
			AdColony.Ads.Configure(adcolonyAppId,null,new string[] { adcolonyZone, adcolonyZoneV4VC });
			AdColony.Ads.OnRequestInterstitial += OnRequestInterstitial;
			AdColony.Ads.OnRewardGranted += OnRewardGranted;
			AdColony.Ads.OnExpiring += OnExpiring;
			AdColony.Ads.RequestInterstitialAd(adcolonyZoneV4VC);
			AdColony.Ads.RequestInterstitialAd(adcolonyZone);
		}
		
		// Caching a Chartboost rewarded video up front lets hasRewardedVideo be true on the first
		// ShowAdsReward.
		Chartboost.cacheRewardedVideo(CBLocation.Default);

		timeToShowAdsDelay = 9 * 1.0f;

		// With this set, the object can live in a start-up scene: it survives through
		// DontDestroyOnLoad and then moves on to levelName.
		if( autoLoadNextScene )
		{
			Application.LoadLevel(levelName);
		}
	}

	public float timeToShowAdsDelay;

	void Update()
	{
		// Counts down only while ads are enabled, and clamps to exactly 0, which is the value
		// ShowAds tests for.
		if( timeToShowAdsDelay>0 && adsEnabled )
		{
			timeToShowAdsDelay -= Time.deltaTime;
			if( timeToShowAdsDelay<=0 )
			{
				timeToShowAdsDelay = 0;
			}
		}
	}

	public void ShowAds(Location loc)
	{
		// Ads show only once the cooldown is exactly 0. Each shown ad restarts it, so calls made
		// within delayBetweenAds of the last show are dropped.
		if( timeToShowAdsDelay==0 && adsEnabled )
		{
			switch(loc)
			{
				case Location.MainMenu:
					if( adsInMainMenu )
					{
						ShowThreeAdsType();
					}
					break;
					
				case Location.Garage:
					if( adsInGarage )
					{
						ShowThreeAdsType();
					}
					break;
					
				case Location.Loading:
					if( adsInLoading )
					{
						ShowThreeAdsType();
					}
					break;
					
				case Location.Pause:
					if( adsAtPause )
					{
						// Pause and in-game spots always use a Chartboost interstitial instead of
						// the provider rotation, but they still advance the rotation and cooldown.
						Chartboost.showInterstitial(CBLocation.Default);
						ResetAdsTimer();
					}
					break;
					
				case Location.MissionEnd:
					if( adsAtMissionEnd )
					{
						ShowThreeAdsType();
					}
					break;
					
				case Location.InGame:
					if( adsInGame )
					{
						Chartboost.showInterstitial(CBLocation.Default);
						ResetAdsTimer();
					}
					break;
					
			}
		}
	}

	void ShowThreeAdsType()
	{
		// Tries the provider chosen by rotation first, then falls back: AdColony, then Unity Ads,
		// then Chartboost; or Unity Ads, then AdColony, then Chartboost. Chartboost is the last
		// resort and is called without a readiness check.
		switch(curAdsId)
		{
			case Ads.AdColony:
				if( _adRegular!=null )
				{
					AdColony.Ads.ShowAd(_adRegular);
					// A loaded AdColony ad is used once. Clearing it lets ResetAdsTimer request a
					// replacement.
					_adRegular = null;
				}
				else if( MarketUsingUnityAds() && (Advertisement.IsReady(unityadsDefaultZone)) )
				{
					Advertisement.Show(unityadsDefaultZone);
				}
				else
				{
					Chartboost.showInterstitial(CBLocation.Default);
				}
				break;
			case Ads.UnityAds:
				if( MarketUsingUnityAds() && (Advertisement.IsReady(unityadsDefaultZone)) )
				{
					Advertisement.Show(unityadsDefaultZone);
				}
				else if( _adRegular!=null )
				{
					AdColony.Ads.ShowAd(_adRegular);
					_adRegular = null;
				}
				else
				{
					Chartboost.showInterstitial(CBLocation.Default);
				}
				break;
			case Ads.Chartboost:
				Chartboost.showInterstitial(CBLocation.Default);
				break;
		}
		// Runs whichever provider was used, so the rotation and cooldown advance even if
		// Chartboost had nothing to show.
		ResetAdsTimer();
	}
	
	/// <summary>
	/// Returns true when some provider was asked to show a rewarded video. The reward itself
	/// arrives later through OnV4VCResult, HandleShowResult or didCompleteRewardedVideo.
	/// </summary>
	public bool ShowAdsReward()
	{
		bool ret = false;
		
		switch(curAdsV4VCId)
		{
			case Ads.AdColony:
				if( _adReward!=null )
				{
					ret = true;
					AdColony.Ads.ShowAd(_adReward);
					_adReward = null;
				}
				else if( MarketUsingUnityAds() && (Advertisement.IsReady(unityadsZoneV4VC)) )
				{
					ret = true;
					// Unity Ads reports the outcome only through this callback, and only Finished
					// credits the reward.
					Advertisement.Show(unityadsZoneV4VC,new ShowOptions { resultCallback = HandleShowResult });
				}
				else if( Chartboost.hasRewardedVideo(CBLocation.Default) )
				{
					ret = true;
					Chartboost.showRewardedVideo(CBLocation.Default);
				}
				else
				{
					ret = false;
				}
				break;
			case Ads.UnityAds:
				if( MarketUsingUnityAds() && (Advertisement.IsReady(unityadsZoneV4VC)) )
				{
					ret = true;
					Advertisement.Show(unityadsZoneV4VC,new ShowOptions { resultCallback = HandleShowResult });
				}
				else if( _adReward!=null )
				{
					ret = true;
					AdColony.Ads.ShowAd(_adReward);
					_adReward = null;
					if( !Chartboost.hasRewardedVideo(CBLocation.Default) )
					{
						Chartboost.cacheRewardedVideo(CBLocation.Default);
					}
				}
				else if( Chartboost.hasRewardedVideo(CBLocation.Default) )
				{
					ret = true;
					Chartboost.showRewardedVideo(CBLocation.Default);
				}
				else
				{
					ret = false;
				}
				break;
			case Ads.Chartboost:
				if( Chartboost.hasRewardedVideo(CBLocation.Default) )
				{
					ret = true;
					Chartboost.showRewardedVideo(CBLocation.Default);
				}
				else if( MarketUsingUnityAds() && Advertisement.IsReady(unityadsZoneV4VC) )
				{
					ret = true;
					Advertisement.Show(unityadsZoneV4VC,new ShowOptions { resultCallback = HandleShowResult });
				}
				else if( _adReward!=null )
				{
					ret = true;
					AdColony.Ads.ShowAd(_adReward);
					_adReward = null;
					if( !Chartboost.hasRewardedVideo(CBLocation.Default) )
					{
						Chartboost.cacheRewardedVideo(CBLocation.Default);
					}
				}
				else
				{
					ret = false;
				}
				break;
		}
	
		// After Chartboost the rotation wraps to UnityAds.
		curAdsV4VCId++;
		if( curAdsV4VCId>Ads.Chartboost )
		{
			curAdsV4VCId = Ads.UnityAds;
		}
		
		// Keeps a Chartboost rewarded video cached and an AdColony rewarded ad requested, ready
		// for the next call.
		if( !Chartboost.hasRewardedVideo(CBLocation.Default) )
		{
			Chartboost.cacheRewardedVideo(CBLocation.Default);
		}
		
		if( _adReward==null )
		{
			AdColony.Ads.RequestInterstitialAd(adcolonyZoneV4VC);
		}
		
		return ret;
	}

	void RewardUser()
	{
		// Needs a GarageController in the active scene to credit the coins.
		GarageController obj = FindObjectOfType<GarageController>();
		obj.FreeCoinsReward();
	}

	// adcolony V4VC
	void OnV4VCResult(string zoneId,bool success,string name,int amount)
	{
		//AdColony calls this after a V4VC advertisement
		//Possible zoneIDs are: your regular zoneId, and the one for V4VC
		if( success )
		{
			// AdColony reports grants for either zone here. Only a successful grant credits coins.
			RewardUser();
		}
	}
	
	/// <summary>
	/// Any completed Chartboost rewarded video credits the same fixed reward; the location and
	/// amount are not used.
	/// </summary>
	void didCompleteRewardedVideo(CBLocation location, int reward)
	{
		RewardUser();
	}

	void ResetAdsTimer()
	{
		// Advances the interstitial rotation, restarts the cooldown, and requests a new regular
		// AdColony ad if the last one was used.
		curAdsId++;
		if( curAdsId>Ads.Chartboost )
		{
			curAdsId = Ads.UnityAds;
		}
		
		timeToShowAdsDelay = delayBetweenAds;
		
		if( _adRegular==null )
		{
			AdColony.Ads.RequestInterstitialAd(adcolonyZone);
		}
	}

	bool MarketUsingUnityAds()
	{
		// This check also guards every Advertisement call, so Amazon builds never reach Unity Ads.
		if( market==Market.GooglePlay || market==Market.AppStore )
		{
			return true;
		}
		return false;
	}

	private void HandleShowResult (ShowResult result)
	{
		switch (result)
		{
			case ShowResult.Finished:
				Debug.Log ("The ad was successfully shown.");
				RewardUser();
				break;
			case ShowResult.Skipped:
				Debug.Log ("The ad was skipped before reaching the end.");
				break;
			case ShowResult.Failed:
				Debug.LogError ("The ad failed to be shown.");
				break;
		}
	}

	public void DisableAds()
	{
		// Ads turn off at once, and the marker saved below makes Awake turn them off on later
		// launches too.
		adsEnabled = false;

		// REMOVE ADS
		PlayerPrefs.SetString("nY9Eo5l",string.Empty+"ssfo75fb");
	}
}
