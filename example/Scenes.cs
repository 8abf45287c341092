using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Effects;

/// <summary>
/// The host's part: builds the game's scenes in code, in build order (OGScene), from the game's
/// own scripts with the fields that they read. Art is blank.
/// </summary>
public static class Scenes
{
	static readonly List<GameObject> roots = new List<GameObject>();

	public static void Register()
	{
		Host.AddScene("Init", Init);
		Host.AddScene("Garage", Garage);
		Host.AddScene("Snow", Snow);
	}

	/// <summary>A root object sleeps until its scene is built; a child follows its parent.</summary>
	static GameObject Go(string name, GameObject parent = null, string tag = "Untagged")
	{
		var g = new GameObject(name) { tag = tag };
		if (parent)
			g.transform.parent = parent.transform;
		else
		{
			g.SetActive(false);
			roots.Add(g);
		}
		return g;
	}

	static T Add<T>(string name, GameObject parent = null) where T : Component, new() => Go(name, parent).AddComponent<T>();

	static void Wake()
	{
		roots.ForEach(g => g.SetActive(true));
		roots.Clear();
	}

	/// <summary>Prefabs stay under an inactive holder, so their scripts never run.</summary>
	static GameObject Prefabs()
	{
		var holder = new GameObject("Prefabs");
		holder.SetActive(false);
		return holder;
	}

	static void Init()
	{
		var ads = Add<AdsManager>("AdsManager");
		ads.market = Market.GooglePlay;
		ads.adcolonyAppId_GP = "app-gp";
		ads.adcolonyZone_GP = "zone-gp";
		ads.adcolonyZoneV4VC_GP = "zone-gp-v4vc";
		ads.adcolonyAppId_Amazon = "app-am";
		ads.adcolonyZone_Amazon = "zone-am";
		ads.adcolonyZoneV4VC_Amazon = "zone-am-v4vc";
		ads.adcolonyAppId_AppStore = "app-as";
		ads.adcolonyZone_AppStore = "zone-as";
		ads.adcolonyZoneV4VC_AppStore = "zone-as-v4vc";
		ads.unityadsGameId_GP = "100001";
		ads.unityadsGameId_AppStore = "100002";
		ads.unityadsZoneV4VC = "rewardedVideo";
		ads.unityadsDefaultZone = "video";
		ads.adsInMainMenu = ads.adsInGarage = ads.adsInLoading = ads.adsAtPause = ads.adsAtMissionEnd = ads.adsInGame = true;
		ads.delayBetweenAds = 30;
		Host.RewardedAdColonyZones.UnionWith(new[] { "zone-gp-v4vc", "zone-am-v4vc", "zone-as-v4vc" });

		var logo = Go("Logo");
		logo.AddComponent<Image>();
		logo.AddComponent<ScreenFader>().nextLevelName = "Garage";
		Wake();
	}

	static void Garage()
	{
		var garage = Add<GarageController>("GarageController");
		garage.FB_LINK = "https://facebook.com/racer";
		garage.VK_LINK = "https://vk.com/racer";
		garage.RATE_LINK = "market://details?id=com.studio.racer";
		garage.PUB_LINK_GP = "market://search?q=pub:Studio";
		garage.PUB_LINK_AM = "amzn://apps/android?s=Studio";
		var menu = Go("MainMenu");
		menu.AddComponent<MainMenu>().totalCoins = Add<Text>("Coins", menu);
		Add<Button>("MoreButton").gameObject.AddComponent<ButtonDisabler>();
		Add<AdsRunAtStart>("AdsRunAtStart").loc = Location.Garage;
		Add<RandomColorsHolder>("Colors").colors = new[] { new Color(1, 0, 0), new Color(0, 0, 1), new Color(1, 1, 0) };

		var panel = Go("Settings");
		var settings = panel.AddComponent<Settings>();
		settings.Music = Add<Toggle>("Music", panel);
		settings.Effect = Add<Toggle>("Effect", panel);
		settings.qualityDrop = Add<Dropdown>("Quality", panel);
		settings.controlsDrop = Add<Dropdown>("Controls", panel);
		settings.musicVolume = Add<Slider>("MusicVolume", panel);
		var music = Add<AudioSource>("LevelMusic", Prefabs());
		panel.AddComponent<SettingsLoader>().musicPrefab = music.gameObject;

		Car();
		Wake();
	}

	/// <summary>The car, on display in the Garage (its RacerController switches itself off there).</summary>
	static GameObject Car()
	{
		var car = Go("Car", null, "Player");
		car.AddComponent<AudioSource>();
		car.AddComponent<MeshRenderer>().sharedMaterial = new Material(new Shader { name = "Custom/ColorMask" });
		car.AddComponent<CarColorChanger>();
		car.AddComponent<ColorRandomizer>();
		var racer = car.AddComponent<RacerController>();
		racer.COM = Go("COM", car).transform;
		racer.carBody = Go("Body", car).transform;
		racer.moveSpeed = 250;
		racer.speedUpgrades = new[] { 250f, 300f, 350f };
		racer.boostUpgrade = new[] { 3f, 4f, 5f };
		racer.boostParticles = new[] { Add<ParticleSystem>("BoostParticles", car) };
		racer.wheel_Colliders = new WheelCollider[0];
		var sirens = Add<LightFlasher>("Sirens", car);
		sirens.t1 = sirens.t2 = 0.5f;
		sirens.l1 = Add<Light>("Red", sirens.gameObject);
		sirens.l2 = Add<Light>("Blue", sirens.gameObject);
		return car;
	}

	static void Snow()
	{
		var prefabs = Prefabs();
		var explosion = Explosion(prefabs);
		var shell = Go("Shell", prefabs);
		shell.AddComponent<Rigidbody>();
		var shellBox = shell.AddComponent<BoxCollider>();
		shellBox.isTrigger = true;
		shellBox.size = new Vector3(0.5f, 0.5f, 1);
		var bullet = shell.AddComponent<Bullet>();
		bullet.speed = 80;
		bullet.explosionPrefab = explosion;
		Piece(prefabs, "Road1", -3.5f);
		Piece(prefabs, "Road2", 0);

		var car = Car();
		car.transform.position = new Vector3(0, 0, 2);
		car.AddComponent<Rigidbody>();
		car.AddComponent<BoxCollider>().size = new Vector3(2, 1.5f, 4);
		var crash = car.AddComponent<FrontCrash>();
		crash.healthUpgrade = new[] { 100, 150, 200 };
		crash.crashParticle = Go("Sparks", prefabs);
		crash.crashParticle.AddComponent<ParticleSystem>();
		crash.deadPrefab = Go("Wreck", prefabs);
		crash.deadExplosion = explosion;
		crash.crashSound = car.GetComponent<AudioSource>();
		var tank = car.AddComponent<TankMode>();
		tank.ammoPrefab = shell;
		tank.cannonHole = Go("Cannon", car).transform;
		tank.cannonHole.localPosition = new Vector3(0, 0.5f, 2.5f);
		tank.cannonExplosion = Add<TimedObjectDisabler>("CannonFlash", tank.cannonHole.gameObject).gameObject;
		tank.cannonExplosion.SetActive(false);

		var rig = Add<CameraFollow>("CameraRig");
		rig.offset = new Vector3(0, 3, -8);
		var camera = Add<Camera>("Camera", rig.gameObject);
		camera.transform.localRotation = Quaternion.Euler(10, 0, 0);
		camera.gameObject.AddComponent<CameraShake>();
		Go("RoadManager").AddComponent<RoadManager>();
		Go("Colors").AddComponent<RandomColorsHolder>();
		Hud();
		Wake();
		Object.Instantiate(Resources.Load("Road1"), Vector3.zero, Quaternion.identity);
	}

	static void Hud()
	{
		var canvas = Go("Canvas");
		canvas.AddComponent<AudioSource>();
		var input = canvas.AddComponent<InputSystem>();
		var boost = Add<Button>("BoostButton", canvas);
		boost.gameObject.AddComponent<Animator>();
		input.nitroBurst = boost.gameObject.AddComponent<AudioSource>();
		input.boostBar = Add<Slider>("BoostBar", boost.gameObject);
		var fire = Add<Button>("FireButton", canvas);
		fire.gameObject.AddComponent<Animator>();
		input.reloadSlider = Add<Slider>("ReloadSlider", fire.gameObject);
		Add<Text>("Ammo", fire.gameObject);
		input.boostedCameraOffset = new Vector3(0, 2.5f, -6);
		input.boostedTargetRotation = new Vector3(5, 0, 0);

		var score = canvas.AddComponent<ScoreManager>();
		score.healthPanel = Go("HealthPanel", canvas);
		score.playerHealthSlider = Add<Slider>("Health", score.healthPanel);
		score.playerHealthSlider.maxValue = 100;
		score.playerHealthSlider.gameObject.AddComponent<Animator>();
		score.playerHealthSlider.fillRect = Add<Image>("Fill", score.playerHealthSlider.gameObject).transform;
		score.healthGradient = new Gradient { colorKeys = new[] { new GradientColorKey(new Color(1, 0, 0), 0), new GradientColorKey(new Color(0, 1, 0), 1) } };
		score.timeLimitPanel = Go("TimePanel", canvas);
		score.timeDownTXT = Add<Text>("Time", score.timeLimitPanel);
		score.distanceText = Add<Text>("Distance", canvas);
		score.scoreTxt = Add<Text>("Score", canvas);
		foreach (var text in new[] { score.timeDownTXT, score.scoreTxt })
			text.gameObject.AddComponent<Animator>();
		score.lostMenu = Go("LostMenu", canvas);
		score.totalCoins = Add<Text>("LostScore", score.lostMenu);
		score.currentRecord = Add<Text>("CurrentRecord", score.lostMenu);
		score.bestRecord = Add<Text>("BestRecord", score.lostMenu);
		score.lostMenu.SetActive(false);

		var pause = canvas.AddComponent<PauseMenu>();
		pause.pauseMenu = Go("PauseMenu", canvas);
		pause.steerText = Add<Text>("Steer", pause.pauseMenu);
		pause.steerSlider = Add<Slider>("SteerSlider", pause.pauseMenu);
		pause.pauseMenu.SetActive(false);
	}

	/// <summary>A road piece: its root mesh gives the length, its trigger spawns the next piece.</summary>
	static void Piece(GameObject prefabs, string name, float truckLane)
	{
		var piece = Go(name, prefabs);
		piece.AddComponent<MeshRenderer>().bounds = new Bounds(new Vector3(0, 0, 50), new Vector3(12, 1, 100));
		var box = piece.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.center = new Vector3(0, 0, 50);
		box.size = new Vector3(12, 4, 100);
		var next = piece.AddComponent<NextTrigger>();
		next.root = piece.transform;
		next.roadPrefabs = new[] { "Road1", "Road2" };
		Vehicle(piece, "Car", new Vector3(0, 0, 40)).AddComponent<TrafficCar>().moveSpeed = 100;
		Vehicle(piece, "Car", new Vector3(0, 0, 70)).AddComponent<TrafficCar>().moveSpeed = 100;
		Vehicle(piece, "Car", new Vector3(-3, 0, 55)).AddComponent<TrafficCar>().moveSpeed = 100;
		Pickup<N2Trigger>(piece, new Vector3(0, 0, 20));
		Pickup<HealthTrigger>(piece, new Vector3(0, 0, 50));
		var truck = Vehicle(piece, "Truck", new Vector3(truckLane, 0, 95)).AddComponent<TrafficCar_Wheel>();
		truck.moveSpeed = 0.5f;
		truck.COM = Go("COM", truck.gameObject).transform;
		truck.wheel_Colliders = Enumerable.Range(0, 4).Select(i => Add<WheelCollider>("Wheel" + i, truck.gameObject)).ToArray();
		Host.AddResource(name, piece);
	}

	static GameObject Vehicle(GameObject piece, string tag, Vector3 at)
	{
		var vehicle = Go(tag, piece, tag);
		vehicle.transform.localPosition = at;
		vehicle.AddComponent<Rigidbody>();
		vehicle.AddComponent<BoxCollider>().size = new Vector3(2, 1.5f, 4);
		vehicle.AddComponent<TrafficHealth>();
		vehicle.AddComponent<MeshRenderer>().sharedMaterial = new Material(new Shader { name = "Standard" });
		vehicle.AddComponent<CarColorChanger>();
		vehicle.AddComponent<ColorRandomizer>();
		return vehicle;
	}

	static void Pickup<T>(GameObject piece, Vector3 at) where T : Component, new()
	{
		var pickup = Add<T>(typeof(T).Name, piece).gameObject;
		pickup.transform.localPosition = at;
		var box = pickup.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = new Vector3(2, 2, 1);
	}

	static GameObject Explosion(GameObject prefabs)
	{
		var explosion = Go("Explosion", prefabs);
		explosion.AddComponent<ParticleSystem>();
		explosion.AddComponent<ParticleSystemMultiplier>();
		explosion.AddComponent<ExplosionPhysicsForce>();
		Add<Light>("Fire", explosion).gameObject.AddComponent<FireLight>();
		var smoke = Add<AudioSource>("Smoke", explosion).gameObject.AddComponent<SmokeParticles>();
		smoke.extinguishSounds = new[] { new AudioClip() };
		return explosion;
	}
}
