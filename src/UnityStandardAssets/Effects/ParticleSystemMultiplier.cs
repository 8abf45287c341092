using UnityEngine;

namespace UnityStandardAssets.Effects
{
    public class ParticleSystemMultiplier : MonoBehaviour
    {
        // a simple script to scale the size, speed and lifetime of a particle system
        public float multiplier = 1;
        private void Start()
        {
            var systems = GetComponentsInChildren<ParticleSystem>();
            foreach (var system in systems)
            {
                system.startSize *= multiplier;
                system.startSpeed *= multiplier;
                // Lifetime scales by the midpoint of multiplier and 1: a multiplier of 3 gives
                // lifetime ×2.
                system.startLifetime *= Mathf.Lerp(multiplier, 1, 0.5f);

                // Clears and restarts so particles already emitted with the old settings don't
                // linger.
                system.Clear();
                system.Play();
            }
        }
    }
}
