/*
 * Checks the splash and garage scenes. The logo must be near full alpha just before showLogoDelay,
 * and the garage must load within 50 to 250 frames. Saved settings fill the controls and changes
 * are written back, music starts only once and not at all when saved off, and cars are painted on
 * their own material copies.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GarageTests : GameTest
{
	[Fact]
	public void SplashFadesInHoldsThenFadesOutBeforeTheGarageLoads()
	{
		Load("Init");
		var logo = Find<Image>();
		Host.Until(() => Time.time >= Find<ScreenFader>().showLogoDelay - 0.1f);
		Assert.InRange(logo.color.a, 0.8f, 1f);
		int frames = 0;
		// ++frames > 0 is always true and only counts each polled frame until the garage scene is
		// current.
		Assert.True(Host.Until(() => ++frames > 0 && Scene == "Garage"));
		Assert.InRange(frames, 50, 250);
	}

	[Fact]
	public void SavedSettingsFillTheControlsChangesAreSavedAndMusicStartsOnce()
	{
		// Music 3 must read as on and the unset Effect as off, matching the stored pair 3 and 0
		// checked at the end.
		PlayerPrefs.SetInt("Music", 3);
		PlayerPrefs.SetInt("Quality", 2);
		PlayerPrefs.SetInt("Controls", 1);
		PlayerPrefs.SetFloat("MusicVolume", 0.4f);
		Load("Garage");
		var settings = Find<Settings>();
		Assert.Equal((true, false, 2, 1, 0.4f), (settings.Music.isOn, settings.Effect.isOn, settings.qualityDrop.value, settings.controlsDrop.value, settings.musicVolume.value));
		Assert.Equal(0.4f, GameObject.Find("LevelMusic(Clone)").GetComponent<AudioSource>().volume);
		// A second garage load must not start a second LevelMusic.
		Load("Garage");
		Assert.Single(Host.All<AudioSource>(), a => a.name == "LevelMusic(Clone)");
		settings = Find<Settings>();
		settings.qualityDrop.value = 1;
		settings.SetQualityLevel();
		settings.controlsDrop.value = 0;
		settings.SetControls();
		settings.musicVolume.value = 0.7f;
		settings.Set_MusicVolume();
		settings.Effect.isOn = true;
		settings.Set_Effect();
		settings.Music.isOn = false;
		settings.Set_Music();
		Host.Frames(1);
		// Expected: quality 1 both live and saved, controls 0, volume 0.7, Effect turned on stored
		// as 3 and Music turned off stored as 0.
		Assert.Equal((1, 1, 0, 0.7f, 3, 0), (Host.QualityLevel, PlayerPrefs.GetInt("Quality"), PlayerPrefs.GetInt("Controls"),
			PlayerPrefs.GetFloat("MusicVolume"), PlayerPrefs.GetInt("Effect"), PlayerPrefs.GetInt("Music")));
	}

	[Fact]
	public void MusicStaysOffWhenSavedOff()
	{
		Load("Garage", 2);
		Assert.Null(GameObject.Find("LevelMusic(Clone)"));
	}

	[Fact]
	public void CarsGetAColourOnTheirOwnMaterial()
	{
		Load("Garage");
		var renderer = Car.GetComponent<MeshRenderer>();
		// The chosen colour must come from RandomColorsHolder and fill all four channel properties
		// on the renderer's own material, not the shared one.
		var colour = Host.MaterialColor(renderer.material, "_RedColor");
		Assert.Contains(colour, Find<RandomColorsHolder>().colors);
		Assert.All(new[] { "_GreenColor", "_BlueColor", "_AlphaColor" }, c => Assert.Equal(colour, Host.MaterialColor(renderer.material, c)));
		Assert.NotSame(renderer.sharedMaterial, renderer.material);
		Load("Snow");
		// Each traffic car must get its own opaque material, and at least one must be tinted away
		// from plain white.
		var traffic = Host.All<TrafficHealth>().Select(t => t.GetComponent<MeshRenderer>().material).ToList();
		Assert.Equal(traffic.Count, traffic.Distinct().Count());
		Assert.All(traffic, m => Assert.Equal(1, m.color.a));
		Assert.Contains(traffic, m => m.color.r != 1 || m.color.g != 1 || m.color.b != 1);
	}
}
