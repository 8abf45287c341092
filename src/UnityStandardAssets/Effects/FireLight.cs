/*
 * Makes a light flicker and wander like a flame, using Perlin noise over time, until Extinguish
 * turns it off for good.
 */
using UnityEngine;

namespace UnityStandardAssets.Effects
{
	public class FireLight : MonoBehaviour
	{
		private float m_Rnd;
		private Light m_Light;
		private bool m_Burning = true;

		// Use this for initialization
		private void Start()
		{
			// A random start point in noise space keeps separate fires from flickering in step.
			m_Rnd = Random.value * 100;
			m_Light = GetComponent<Light>();
		}
		
		
		// Update is called once per frame
		private void Update()
		{
			if (m_Burning)
			{
				m_Light.intensity = 2* Mathf.PerlinNoise(m_Rnd + Time.time, m_Rnd + 1 + Time.time*1);

				float rndx = (Mathf.PerlinNoise(m_Rnd + Time.time*2, m_Rnd + 1 + Time.time*2)-0.5f);
				float rndy = (Mathf.PerlinNoise(m_Rnd + 2 + Time.time*2, m_Rnd + 3 + Time.time*2)-0.5f);
				float rndz = (Mathf.PerlinNoise(m_Rnd + 4 + Time.time*2, m_Rnd + 5 + Time.time*2)-0.5f);
				// Each axis offset lies roughly within ±0.5, so the light jitters around a point
				// one unit above its parent.
				transform.localPosition = Vector3.up + new Vector3(rndx, rndy, rndz)*1;
			}
		}


		public void Extinguish()
		{
			m_Burning = false;
			m_Light.enabled = false;
		}
		
	}
}
