/*
 * Runs levels and checks effects by their measurable state. The siren lights alternate, and an
 * explosion prefab scales its particles, pushes nearby traffic and brings its fire light and smoke
 * sound. The cannon flash hides itself again, and a UI fade and a score label animate over frames.
 */
using UnityEngine;
using UnityStandardAssets.Effects;
using Xunit;
using Object = UnityEngine.Object;

public class EffectsTests : GameTest
{
	[Fact]
	public void SirensExplosionAndCannonFlashDoWhatTheySay()
	{
		Load("Snow");
		var sirens = Find<LightFlasher>();
		// After 13 frames the first light is full and the second off; 13 frames later they have
		// swapped.
		Host.Frames(13);
		Assert.Equal((1f, 0f), (sirens.l1.intensity, sirens.l2.intensity));
		Host.Frames(13);
		Assert.Equal((0f, 1f), (sirens.l1.intensity, sirens.l2.intensity));

		var traffic = Find<TrafficCar>();
		// The explosion is placed 3 units behind the traffic car on z, so its push must give the
		// car forward z velocity.
		var explosion = (GameObject)Object.Instantiate(Find<FrontCrash>().deadExplosion, traffic.transform.position - new Vector3(0, 0, 3), Quaternion.identity);
		explosion.GetComponent<ParticleSystemMultiplier>().multiplier = 2;
		var particles = explosion.GetComponent<ParticleSystem>();
		// The frames let the multiplier of 2 take effect before sizes, speed and lifetime are
		// read.
		Host.Frames(3);
		Assert.Equal((2f, 10f, 7.5f, true), (particles.startSize, particles.startSpeed, particles.startLifetime, particles.isPlaying));
		Assert.True(traffic.GetComponent<Rigidbody>().velocity.z > 1);
		var fire = particles.GetComponentInChildren<FireLight>();
		Assert.InRange(fire.GetComponent<Light>().intensity, 0, 2);
		Assert.InRange(fire.transform.localPosition.y, 0.5f, 1.5f);
		Assert.NotNull(particles.GetComponentInChildren<SmokeParticles>().GetComponent<AudioSource>().clip);

		Find<InputSystem>().Fire();
		var flash = Find<TankMode>().cannonExplosion;
		Assert.True(flash.activeSelf);
		// The flash is active right after Fire and must be hidden again within 26 frames.
		Host.Frames(26);
		Assert.False(flash.activeSelf);
		// A garage load leaves no siren behind.
		Load("Garage");
		Assert.Null(Find<LightFlasher>());
	}

	[Fact]
	public void CanvasGroupFadesInAndScoreRises()
	{
		Load("Garage");
		var group = new GameObject("Panel").AddComponent<CanvasGroup>();
		group.gameObject.AddComponent<CanvasGroupFader>();
		var label = new GameObject("Label").AddComponent<ScoreAnimation>();
		label.value = 10;
		// Alpha starts at 0, is roughly halfway after 12 frames and reaches full by frame 26.
		Assert.Equal(0, group.alpha);
		Host.Frames(12);
		Assert.InRange(group.alpha, 0.3f, 0.7f);
		Host.Frames(14);
		Assert.True(group.alpha >= 1);
		// After the same 26 frames the label with value 10 must stand at y 10.4, to three
		// decimals.
		Assert.Equal(10.4f, label.transform.position.y, 3);
	}
}
