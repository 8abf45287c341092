using UnityEngine;

namespace UnityStandardAssets.Effects
{
	/// <summary>
	/// Needs an AudioSource on the same object and a non-empty extinguishSounds array. An empty
	/// array throws on start.
	/// </summary>
	public class SmokeParticles : MonoBehaviour
	{
		public AudioClip[] extinguishSounds; // An array of sounds that can be chosen from randomly and played
											// when the flames of the fire are extinguished (and the smoke appears)
		
		
		private void Start()
		{
			// select an extinguish sound from the array and set it to play
			GetComponent<AudioSource>().clip = extinguishSounds[Random.Range(0, extinguishSounds.Length)];
			GetComponent<AudioSource>().Play(); 
		}
	}
}
