using System;
using System.Linq;
using Object = UnityEngine.Object;
using RALNEDEX;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start, the host's part: registers the scenes, loads Init, runs frames, gives the input a
/// player would and prints what happens.
/// </summary>
public static class Program
{
	static string Scene => SceneManager.GetActiveScene().name;

	static string TextOf(string name) => GameObject.Find(name).GetComponent<Text>().text;

	public static void Main()
	{
		Scenes.Register();
		Host.Load("Init");
		Host.Frames(50);
		var logo = Object.FindObjectOfType<Image>();
		Console.WriteLine($"Init: logo fading in (alpha {logo.color.a:0.00}), ads on: {AdsManager.Instance.adsEnabled}, market {AdsManager.Instance.market}");
		Host.Until(() => Time.time >= Object.FindObjectOfType<ScreenFader>().showLogoDelay);
		float held = Time.time, alpha = logo.color.a;
		Host.Until(() => Scene == "Garage");
		Console.WriteLine($"Logo held {held:0.0} s at alpha {alpha:0.00}, faded out over {Time.time - held:0.0} s; Garage loaded");
		Host.Frames(1);
		Console.WriteLine("Garage: coins " + TextOf("Coins"));
		var garage = Object.FindObjectOfType<GarageController>();
		for (int i = 0; i < 3; i++)
		{
			garage.ShowRewardedVideo();
			Console.WriteLine("Rewarded video watched; coins: " + TextOf("Coins"));
		}
		garage.OnBtnRate();
		var settings = Object.FindObjectOfType<Settings>();
		settings.Music.isOn = true;
		settings.Set_Music();
		settings.musicVolume.value = 0.8f;
		settings.Set_MusicVolume();
		Host.Frames(1);
		Console.WriteLine($"Settings: music {PlayerPrefs.GetInt("Music")} (3 is on), volume {PlayerPrefs.GetFloat("MusicVolume")}");

		SceneLoader.LoadScene((int)OGScene.SNOW, true, true);
		Host.Frames(2);
		Console.WriteLine("Snow: the race starts");
		var input = Object.FindObjectOfType<InputSystem>();
		var car = GameObject.FindGameObjectWithTag("Player");
		var score = Object.FindObjectOfType<ScoreManager>();
		bool fired = false;
		Host.Press(KeyCode.Space);
		Console.WriteLine("Nitro: Space pressed");
		for (int frame = 0; frame < 5000 && !GameObject.Find("LostScore"); frame++)
		{
			input.Right = frame >= 20 && frame < 30;
			input.Left = frame >= 30 && frame < 40;
			if (frame == 20 || frame == 30)
				Console.WriteLine(input.Right ? "Steer right" : "Steer left");
			if (!fired && car && car.transform.position.z > 50)
			{
				input.Fire();
				fired = true;
				Console.WriteLine($"Fire at z {car.transform.position.z:0}; ammo left {TextOf("Ammo")}");
			}
			int pieces = Host.All<NextTrigger>().Count, health = Host.All<HealthTrigger>().Count, nitro = Host.All<N2Trigger>().Count;
			float traffic = Host.All<TrafficHealth>().Sum(t => t.health);
			Host.Frames(1);
			if (Host.All<NextTrigger>().Count > pieces)
				Console.WriteLine($"Road piece {pieces + 1} spawned ahead");
			if (Host.All<HealthTrigger>().Count < health)
				Console.WriteLine("Health pickup taken");
			if (Host.All<N2Trigger>().Count < nitro)
				Console.WriteLine("Nitro pickup taken: the bar refills after the boost");
			if (Host.All<TrafficHealth>().Sum(t => t.health) < traffic)
				Console.WriteLine($"Traffic hit; score {score.score}");
			if (frame % 50 == 0 && car)
				Console.WriteLine($"t {Time.time:0.0} s: position {car.transform.position}, speed {car.GetComponent<Rigidbody>().velocity.magnitude:0.0}, " +
					$"distance {TextOf("Distance")}, score {score.score}, nitro {input.boostBar.value:0.00}");
		}
		Console.WriteLine($"Run over. Distance {TextOf("CurrentRecord")}, best {TextOf("BestRecord")}, score {TextOf("LostScore")}, coins {PlayerPrefs.GetInt("TotalCoins")}");
	}
}
