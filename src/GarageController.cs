/*
 * Handles garage menu buttons. It opens configured links, starts a rewarded video through
 * AdsManager, and credits the reward. FreeCoinsReward adds 100 to the saved TotalCoins and then
 * refreshes the MainMenu display.
 */
using UnityEngine;

public class GarageController : MonoBehaviour
{
	public string FB_LINK = string.Empty;
	public string VK_LINK = string.Empty;
	public string RATE_LINK = string.Empty;
	public string PUB_LINK_GP = string.Empty;
	public string PUB_LINK_AM = string.Empty;

	void Start()
	{
	
	}

	public void OnBtnFb()
	{
		Application.OpenURL(FB_LINK);
	}

	public void OnBtnVk()
	{
		Application.OpenURL(VK_LINK);
	}

	public void OnBtnRate()
	{
		Application.OpenURL(RATE_LINK);
	}

	public void OnBtnMore()
	{
		if (AdsManager.Instance)
		{
			// The publisher link depends on the store; stores other than GooglePlay and Amazon
			// open nothing.
			if (AdsManager.Instance.market == Market.GooglePlay)
			{
				Application.OpenURL(PUB_LINK_GP);				
			}
			else if (AdsManager.Instance.market == Market.Amazon)
			{
				Application.OpenURL(PUB_LINK_AM);	
			}
		}
	}

	// call from Unity:
	public void ShowRewardedVideo()
	{
		if( AdsManager.Instance )
		{
			AdsManager.Instance.ShowAdsReward();
		}
	}

	public void FreeCoinsReward()
	{
		// For example, 250 saved coins become 350; with no saved value the total starts from 0.
		PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins", 0) + 100);
		FindObjectOfType<MainMenu>().RefreshMoney();
	}
}
