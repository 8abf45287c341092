using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the saved TotalCoins when the garage opens and again after each reward.
/// </summary>
public class MainMenu : MonoBehaviour
{
	public Text totalCoins;

	void Start()
	{
		RefreshMoney();
	}

	public void RefreshMoney()
	{
		totalCoins.text = PlayerPrefs.GetInt("TotalCoins", 0).ToString();
	}
}
