/*
 * Plays the Snow level and checks driving: throttle, steering by buttons, tilt or keyboard, the
 * camera and distance text, boost and its refill, tank shots and shell reuse, and crash damage and
 * healing. It also covers how a run ends, the time limit, road pieces spawning ahead and the pause
 * menu. PlayerPrefs are set before Load so that the scene starts from those saved values.
 * Host.Until returning false is taken to mean its condition never held within the given frame
 * limit.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RaceTests : GameTest
{
	[Fact]
	public void CarDrivesAtFullThrottleSteersByButtonsAndTheCameraFollows()
	{
		PlayerPrefs.SetInt("SpeedUpgrade0", 1);
		Load("Snow", 20);
		var racer = Find<RacerController>();
		// SpeedUpgrade0 = 1 must give moveSpeed 300 and full throttle, already moving the car
		// forward by load time.
		Assert.Equal((300f, 1f), (racer.moveSpeed, racer.motorInput));
		Assert.True(Car.GetComponent<Rigidbody>().velocity.z > 1);
		Find<InputSystem>().Right = true;
		Host.Frames(10);
		Assert.True(Car.transform.position.x > 0.5f);
		var rig = Find<CameraFollow>();
		// The rig keeps a fixed z offset from the car.
		Assert.Equal(Car.transform.position.z + rig.offset.z, rig.transform.position.z, 3);
		// The distance text is floor(z) × 0.1 with one decimal; for example, z 37.6 gives 37 ×
		// 0.1, shown as "3.7".
		Assert.Equal((Mathf.Floor(Car.transform.position.z) * 0.1f).ToString("0.0"), TextOf("Distance"));
		Load("Garage", 20);
		// In the garage the car controller is disabled and the car stays at z 0.
		Assert.False(Find<RacerController>().enabled);
		Assert.Equal(0, Car.transform.position.z);
	}

	[Theory]
	[InlineData(1, false)]
	[InlineData(0, true)]
	public void SteersByTiltOrKeyboard(int controls, bool keyboard)
	{
		PlayerPrefs.SetInt("Controls", controls);
		// Tilt and the Horizontal axis are both set, so controls 1 must steer by tilt, and
		// controls 0 with the keyboard type must steer by the axis.
		Host.Tilt(new Vector3(1, 0, 0));
		Host.SetAxis("Horizontal", 1);
		Load("Snow");
		if (keyboard)
			Find<InputSystem>().controllType = ControllType.Keyboard;
		Host.Frames(10);
		Assert.True(Car.transform.position.x > 0.5f);
	}

	[Theory]
	[InlineData(0)]
	[InlineData(3)]
	public void BoostDrainsTheBarPushesHarderAndThePickupRefillsIt(int realisticControl)
	{
		PlayerPrefs.SetInt("RealisticControl", realisticControl);
		Load("Snow", 0);
		// The 5° roll must survive boosting, as the later euler check shows.
		Car.transform.rotation = Quaternion.Euler(0, 0, 5);
		Host.Frames(1);
		var racer = Find<RacerController>();
		var input = Find<InputSystem>();
		Host.Press(KeyCode.Space);
		Host.Frames(40);
		// After 40 frames holding Space, boost is on, its particles play and the field of view
		// widens past 60.5. The bar drains to 0.6 to 0.9 and z speed exceeds 12, for both
		// RealisticControl values.
		Assert.True(racer.Boost && racer.boostParticles[0].isPlaying && Find<Camera>().fieldOfView > 60.5f);
		Assert.InRange(input.boostBar.value, 0.6f, 0.9f);
		Assert.True(Car.GetComponent<Rigidbody>().velocity.z > 12);
		Assert.Equal(5, Car.transform.rotation.eulerAngles.z, 3);
		Assert.True(Host.Until(() => !racer.Boost, 200));
		// No N2 pickup may remain before z 50, so the one ahead was collected, and the bar must be
		// back at 1 and visible.
		Assert.DoesNotContain(Host.All<N2Trigger>(), n => n.transform.position.z < 50);
		Host.Frames(2);
		Assert.False(racer.boostParticles[0].isPlaying);
		Assert.Equal((1f, true), (input.boostBar.value, input.boostBar.gameObject.activeSelf));
	}

	[Fact]
	public void ShotSpendsAmmoAndItsShellDestroysTrafficAndScores()
	{
		Load("Snow");
		var input = Find<InputSystem>();
		input.Fire();
		// One shot spends the only round: ammo 0 and the reload slider shown.
		Assert.Equal((0, "0", true), (Find<TankMode>().AvailableAmmo, TextOf("Ammo"), input.reloadSlider.gameObject.activeSelf));
		// The shell must reach traffic within 100 frames, score 100, leave an explosion and leave
		// no Bullet behind.
		Assert.True(Host.Until(() => Find<ScoreManager>().score == 100, 100));
		Assert.Equal("100", TextOf("Score"));
		Assert.NotNull(GameObject.Find("Explosion(Clone)"));
		Assert.Empty(Host.All<Bullet>());
		Assert.True(Host.Until(() => !input.reloadSlider.gameObject.activeSelf));
		input.OnAmmoPickedUp();
		Assert.Equal((1, "1"), (Find<TankMode>().AvailableAmmo, TextOf("Ammo")));
	}

	[Fact]
	public void MissedShellGoesBackToThePoolAfterItsLifetime()
	{
		Load("Snow");
		// At x 5 the shell is expected to miss all traffic.
		Car.transform.position = new Vector3(5, 0, 2);
		var input = Find<InputSystem>();
		input.Fire();
		var shell = Host.All<Bullet>().Single();
		Host.Frames(60);
		Assert.False(shell.gameObject.activeSelf);
		input.OnAmmoPickedUp();
		input.Fire();
		// The same shell object is reused for the next shot.
		Assert.Same(shell, Host.All<Bullet>().Single());
	}

	[Theory]
	[InlineData(1, 1f)]
	[InlineData(2, 0.9f)]
	public void CrashPushesDamagesShakesAndThePickupRestoresHealth(int difficulty, float health)
	{
		PlayerPrefs.SetInt("Difficulty", difficulty);
		Load("Snow");
		var score = Find<ScoreManager>();
		Assert.Equal(difficulty == 2, score.healthPanel.activeSelf);
		// The traffic car at x 0, z 40 starts with 100 health and loses 30 in the crash.
		var traffic = Host.All<TrafficHealth>().First(t => t.transform.position.z == 40 && t.transform.position.x == 0);
		var camera = Find<CameraShake>();
		Assert.True(Host.Until(() => traffic.health < 100, 200));
		Assert.Equal(70, traffic.health);
		Host.Frames(1);
		Assert.True(traffic.GetComponent<Rigidbody>().velocity.z > 5);
		Assert.NotNull(GameObject.Find("Sparks(Clone)"));
		Assert.NotEqual(camera.targetRotation, camera.transform.localRotation.eulerAngles);
		// The player's slider drops to 100 × health: 100 on difficulty 1, 90 on difficulty 2, with
		// its fill coloured by the gradient at that fraction. It must then refill to 100 within 50
		// frames.
		Assert.Equal(100 * health, score.playerHealthSlider.value, 3);
		Assert.Equal(score.healthGradient.Evaluate(health), score.playerHealthSlider.fillRect.GetComponent<Image>().color);
		Assert.True(Host.Until(() => score.playerHealthSlider.value == 100, 50));
		Host.Frames(25);
		// 25 frames after healing, the shake has settled back on the target x rotation.
		Assert.Equal(camera.targetRotation.x, camera.transform.localRotation.eulerAngles.x, 3);
	}

	[Theory]
	[InlineData(false, 1)]
	[InlineData(true, 1)]
	[InlineData(false, 2)]
	public void TruckOrStallEndsTheRun(bool stall, int trucks)
	{
		Load("Snow", 2);
		// A disabled controller stalls the car; with two trucks they are placed side by side at x
		// −1.5 and 1.5, z 30.
		Find<RacerController>().enabled = !stall;
		if (trucks == 2)
			foreach (var (truck, x) in Host.All<TrafficCar_Wheel>().Zip(new[] { -1.5f, 1.5f }))
				truck.transform.position = new Vector3(x, 0, 30);
		// !Car uses the bool operator, so it turns true once the car is destroyed, leaving exactly
		// one wreck.
		Assert.True(Host.Until(() => !Car, 400));
		Assert.Single(Host.All<Transform>(), t => t.name == "Wreck(Clone)");
		// Score is 0 for a stall, otherwise 100 per truck met: 100 or 200.
		Assert.Equal(stall ? 0 : 100 * trucks, Find<ScoreManager>().score);
	}

	[Theory]
	[InlineData(0f)]
	[InlineData(1000f)]
	public void RunEndShowsTheLostMenuScoreAdAndBestRecord(float best)
	{
		// LevelID 2 makes the record key BestRecord2. With best 0 the current run becomes the
		// record; with 1000 it stays as "1000 m".
		PlayerPrefs.SetInt("LevelID", 2);
		PlayerPrefs.SetFloat("BestRecord2", best);
		WithAds("Snow");
		Assert.True(Host.Until(() => GameObject.Find("LostMenu"), 1000));
		var current = TextOf("CurrentRecord");
		Assert.Equal(best == 0 ? current : "1000 m", TextOf("BestRecord"));
		// The number before the space in CurrentRecord, for example "152 m", is what must be
		// saved.
		Assert.Equal(best == 0 ? float.Parse(current.Split(' ')[0]) : best, PlayerPrefs.GetFloat("BestRecord2"));
		Assert.Equal(Find<ScoreManager>().score.ToString(), TextOf("LostScore"));
		Assert.Contains("Unity Ads shows video", Output);
		// The lost menu stops time.
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void HardestDifficultyCountsDownAndAddTimeExtendsIt()
	{
		PlayerPrefs.SetInt("Difficulty", 3);
		Load("Snow");
		Car.transform.position = new Vector3(5, 0, 2);
		var score = Find<ScoreManager>();
		// Difficulty 3 shows both the time limit and health panels.
		Assert.True(score.timeLimitPanel.activeSelf && score.healthPanel.activeSelf);
		score.timeSeccond = 1;
		score.AddTime(true);
		// With one second left, AddTime(true) must lift the countdown so that it reads "5" within
		// 30 frames.
		Assert.True(Host.Until(() => score.timeDownTXT.text == "5", 30));
		score.AddTime(false);
		// After AddTime(false) the run may not end within 14 × 25 = 350 frames, but it must end
		// within the next 300.
		Assert.False(Host.Until(() => score.lostMenu.activeSelf, 14 * 25));
		Assert.True(Host.Until(() => score.lostMenu.activeSelf, 300));
		// The car still exists, so the time ran out rather than a crash ending the run.
		Assert.True(Car);
		Time.timeScale = 1;
		// Once restored, time must not be stopped again within 400 frames, so the timeout fires
		// only once.
		Assert.False(Host.Until(() => Time.timeScale == 0, 400));
	}

	[Fact]
	public void EnteringAPieceSpawnsTheNextAheadAndItsTrafficStartsLater()
	{
		Host.SetAxis("Vertical", 3);
		Load("Snow", 2);
		var pieces = Host.All<NextTrigger>();
		Assert.Equal(new[] { "Road1(Clone)", "Road2(Clone)" }, pieces.Select(p => p.name));
		// The second piece starts 99.8 ahead and is its own root.
		Assert.Equal(99.8f, pieces[1].transform.position.z, 3);
		Assert.Same(pieces[1].transform, pieces[1].root);
		var traffic = pieces[1].GetComponentsInChildren<TrafficCar>();
		Assert.All(traffic, t => Assert.False(t.isActive));
		Host.Frames(25);
		// Its traffic is inactive at spawn and active after 25 frames.
		Assert.All(traffic, t => Assert.True(t.isActive));
		Assert.Equal(0.5f, Find<TrafficCar_Wheel>().wheel_Colliders[2].motorTorque);
		Assert.True(Host.Until(() => Host.All<NextTrigger>().Count == 3, 300));
		Assert.Equal("Road1(Clone)", Host.All<NextTrigger>()[2].name);
		// The third piece is Road1 again, one more 99.8 step ahead: 2 × 99.8 = 199.6.
		Assert.Equal(199.6f, Host.All<NextTrigger>()[2].transform.position.z, 3);
	}

	[Fact]
	public void PauseFreezesResumeAndRetryRestoreTimeAndExitGoesToTheGarage()
	{
		WithAds("Snow");
		var pause = Find<PauseMenu>();
		Host.Press(KeyCode.Escape);
		Host.Frames(1);
		var z = Car.transform.position.z;
		Host.Frames(10);
		// Escape pauses: time stops, the menu shows and the car's z stays frozen over 10 frames.
		Assert.Equal((0f, true, z), (Time.timeScale, pause.pauseMenu.activeSelf, Car.transform.position.z));
		pause.Resume();
		Assert.Equal((2f, false), (Time.timeScale, pause.pauseMenu.activeSelf));
		pause.steerSlider.value = 0.8f;
		pause.SetSteerSens();
		// A slider value of 0.8 sets maxSteer to 0.8 and shows "8", ten times the value.
		Assert.Equal((0.8f, "8"), (Find<RacerController>().maxSteer, pause.steerText.text));
		PlayerPrefs.SetFloat("TimeScale", 1.5f);
		pause.Pause();
		pause.Retry();
		// Retry restores time from the TimeScale pref, here 1.5, and the new run keeps maxSteer
		// 0.8.
		Assert.Equal(1.5f, Time.timeScale);
		Host.Frames(2);
		Assert.Equal(0.8f, Find<RacerController>().maxSteer);
		Find<PauseMenu>().Exit();
		Host.Frames(1);
		// Exit returns to the garage and shows a video ad.
		Assert.Equal("Garage", Scene);
		Assert.Contains("Unity Ads shows video", Output);
	}
}
