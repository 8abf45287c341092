/*
 * Drives the ad manager through whole scene loads and checks what it prints to Output. The market
 * setting picks the ad ids and the store links, and only one manager survives a reload of the
 * first scene. Interstitials obey a per-location flag, a delay between shows and a fixed rotation
 * across networks. Each rewarded video pays 100 coins, and disabling ads still holds after the
 * host is reset.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class AdsTests : GameTest
{
	[Fact]
	public void MarketPicksTheIdsOneCopySurvivesAndTheNextSceneLoads()
	{
		Load("Init", 0);
		var ads = AdsManager.Instance;
		ads.market = Market.Amazon;
		ads.autoLoadNextScene = true;
		ads.levelName = "Garage";
		// After two frames autoLoadNextScene must have moved to the scene named by levelName. The
		// instance grabbed before the move must still be alive, as a destroyed object tests false,
		// and must still be AdsManager.Instance.
		Host.Frames(2);
		Assert.Equal("Garage", Scene);
		Assert.True(ads && ads == AdsManager.Instance);
		// With the market switched, the rewarded video must use that market's zone id.
		Find<GarageController>().ShowRewardedVideo();
		Assert.Contains("AdColony shows zone zone-am-v4vc", Output);
		// Loading the first scene again creates another manager, so Assert.Single proves the extra
		// copy goes away.
		Load("Init");
		Assert.Single(Host.All<AdsManager>());
	}

	[Fact]
	public void InterstitialsFollowTheFlagsTheDelayAndTheRotation()
	{
		Load("Init");
		var ads = AdsManager.Instance;
		// Nothing is printed by this call either, as the later DoesNotContain shows; the wait that
		// follows proves the delay counts down to zero.
		ads.ShowAds(Location.Garage);
		Assert.True(Host.Until(() => ads.timeToShowAdsDelay == 0));
		ads.adsInGarage = false;
		// The delay has already run out, so only adsInGarage can be keeping this show back.
		ads.ShowAds(Location.Garage);
		Assert.DoesNotContain("shows", Output);
		ads.adsInGarage = true;
		Load("Garage");
		// The garage load is expected to have just restarted the delay, leaving it no more than
		// 0.1 below delayBetweenAds.
		Assert.InRange(ads.timeToShowAdsDelay, ads.delayBetweenAds - 0.1f, ads.delayBetweenAds);
		// The delay is zeroed before each direct call so that only flags and rotation decide what
		// is shown.
		ads.timeToShowAdsDelay = 0;
		ads.ShowAds(Location.MissionEnd);
		ads.timeToShowAdsDelay = 0;
		var periodic = new GameObject().AddComponent<AdsPeriodically>();
		periodic.loc = Location.InGame;
		// timeToShowAds 1 with 30 frames gives the periodic component time to request its in-game
		// show.
		periodic.timeToShowAds = 1;
		Host.Frames(30);
		foreach (var loc in new[] { Location.MainMenu, Location.Loading })
		{
			ads.timeToShowAdsDelay = 0;
			ads.ShowAds(loc);
		}
		// Exactly five shows are allowed, and their networks cycle through three in a fixed order,
		// wrapping back to the first on the fourth show.
		Assert.Equal(new[] { "Unity Ads shows video", "AdColony shows zone zone-gp", "Chartboost shows an interstitial",
			"Unity Ads shows video", "AdColony shows zone zone-gp" },
			Output.Split('\n', System.StringSplitOptions.RemoveEmptyEntries).Select(l => l.Trim()));
	}

	[Fact]
	public void EachNetworksRewardedVideoAddsHundredCoinsToTheMenu()
	{
		Load("Init");
		Load("Garage");
		var garage = Find<GarageController>();
		Assert.Equal("0", TextOf("Coins"));
		// Each video adds 100 to the Coins text, and the network follows the same three-step
		// rotation, so five videos end at 500.
		foreach (var (coins, network) in new[] { ("100", "Unity Ads"), ("200", "AdColony"), ("300", "Chartboost"), ("400", "Unity Ads"), ("500", "AdColony") })
		{
			garage.ShowRewardedVideo();
			Assert.Equal(coins, TextOf("Coins"));
			Assert.Contains(network + " shows", Output);
		}
		Assert.Equal(500, PlayerPrefs.GetInt("TotalCoins"));
	}

	[Fact]
	public void DisableAdsStopsAdsNowAndAfterANewStart()
	{
		Load("Init");
		AdsManager.Instance.DisableAds();
		AdsManager.Instance.timeToShowAdsDelay = 0;
		AdsManager.Instance.ShowAds(Location.Garage);
		Assert.DoesNotContain("shows", Output);
		// adsEnabled must still be false after Host.Reset and a fresh Init, so the disable is kept
		// beyond the manager object.
		Host.Reset();
		Scenes.Register();
		Load("Init");
		Assert.False(AdsManager.Instance.adsEnabled);
	}

	[Fact]
	public void LinksOpenPerMarketAndTheButtonShowsOnGooglePlayOnly()
	{
		var ads = WithAds("Garage");
		var garage = Find<GarageController>();
		Assert.NotNull(GameObject.Find("MoreButton"));
		garage.OnBtnFb();
		garage.OnBtnVk();
		garage.OnBtnRate();
		garage.OnBtnMore();
		ads.market = Market.Amazon;
		garage.OnBtnMore();
		ads.market = Market.AppStore;
		garage.OnBtnMore();
		// Five URLs for four link buttons and three more-button presses: the default market opens
		// PUB_LINK_GP, the second opens PUB_LINK_AM, and the last market opens nothing.
		Assert.Equal(new[] { garage.FB_LINK, garage.VK_LINK, garage.RATE_LINK, garage.PUB_LINK_GP, garage.PUB_LINK_AM }, Host.OpenedUrls);
		Load("Garage");
		// The market is still the last one set, so the reloaded garage hides MoreButton.
		Assert.Null(GameObject.Find("MoreButton"));
	}
}
