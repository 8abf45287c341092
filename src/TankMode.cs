/*
 * Fires cannon ammo in three patterns, reusing inactive bullets from a pool before instantiating
 * new ones. Each Fire call costs one ammo whatever the mode. Ammo changes are reported through
 * onAvailableAmmoCountChanged, which is invoked without a null check, so it must be assigned
 * before firing or picking up ammo.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TankMode : MonoBehaviour
{
	public GameObject ammoPrefab;
	public GameObject selfDestructedAmmo;
	public Transform cannonHole;
	public GameObject cannonExplosion;

	[Space]
	public float buckshotAngle = 2;
	public int buckshotBullets = 10;
	[Space]
	public float burstDelay = 0.5f;
	public int burstBullets = 3;

	public delegate void IntDelegate(int arg);
	public IntDelegate onAvailableAmmoCountChanged;

	/// <summary>
	/// Every bullet ever spawned stays in this list; the pool grows only when all listed bullets
	/// are active.
	/// </summary>
	List<GameObject> ammoPool = new List<GameObject>();
	Vector3 buckshotBulletMaxAngle = Vector3.zero;

	public int AvailableAmmo { get; internal set; }

	void Awake()
	{
		AvailableAmmo = 1;	// for test
		// Only the Y component is set, so buckshot spreads sideways around the cannon's yaw.
		buckshotBulletMaxAngle = new Vector3(0,buckshotAngle,0);
	}

	public void OnAmmoPickedUp()
	{
		AvailableAmmo++;
		onAvailableAmmoCountChanged(AvailableAmmo);
	}

	public void Fire(FireMode mode = FireMode.DEFAULT)
	{
		if (AvailableAmmo > 0)
		{
			AvailableAmmo = Mathf.Max(0, AvailableAmmo - 1);		  // Decrease ammo count
			onAvailableAmmoCountChanged(AvailableAmmo);

			switch (mode)
			{
				case FireMode.DEFAULT:
					cannonExplosion.SetActive(true);
					SpawnBullet(ammoPrefab, cannonHole.position, cannonHole.rotation);
					break;
				case FireMode.BUCKSHOT:
					cannonExplosion.SetActive(true);
					for (int i = 0; i < buckshotBullets; i++)
					{
						// Each pellet's offset is angle * (i - n/2) / n, using integer n/2. With
						// 10 pellets and angle 2, i=0 gives -1 degree and i=9 gives 0.8 degrees,
						// so the spread is not centred.
						SpawnBullet(ammoPrefab, cannonHole.position, Quaternion.Euler(cannonHole.rotation.eulerAngles + buckshotBulletMaxAngle * ((i - buckshotBullets / 2) / (float)buckshotBullets)));
					}
					break;
				case FireMode.BURST:
					// One ammo buys a whole burst of burstBullets rounds, fired burstDelay apart.
					StartCoroutine(MakeBurst(ammoPrefab, cannonHole, burstDelay));
					break;
				default:
					break;
			}
		}
	}

	void SpawnBullet(GameObject prefab, Vector3 pos, Quaternion rot)
	{
		foreach (GameObject go in ammoPool)
		{
			// Bullets deactivate themselves after their lifetime or a hit, which frees them here
			// for reuse.
			if (!go.gameObject.activeSelf)
			{
				go.transform.position = pos;
				go.transform.rotation = rot;
				go.gameObject.SetActive(true);
				return;
			}
		}

		GameObject ammo = Instantiate(prefab, pos, rot) as GameObject;
		ammoPool.Add(ammo);
	}

	IEnumerator MakeBurst(GameObject prefab, Transform pos, float delay)
	{
		// Position and rotation are read once, so every burst round leaves from where the cannon
		// was when firing began.
		return MakeBurst(prefab, pos.position, pos.rotation, delay);
	}

	IEnumerator MakeBurst(GameObject prefab, Vector3 pos, Quaternion rot, float delay)
	{
		int counter = burstBullets;
		// The first round fires one frame after Fire returns.
		yield return null;
		while (counter > 0)
		{
			cannonExplosion.SetActive(true);
			SpawnBullet(prefab, pos, rot);
			yield return new WaitForSeconds(delay);
			counter--;
		}
	}
}
