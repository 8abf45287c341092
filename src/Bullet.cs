/*
 * Pooled projectile that moves forward along its own axis at speed, damages traffic it touches,
 * and disables itself after two seconds or on a hit. TankMode reactivates disabled bullets instead
 * of creating new ones.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(Rigidbody))]
public class Bullet : MonoBehaviour
{
	public bool selfDestruct;

	public float speed                        = 20f;
	public int damage                         = 250;
	public float force                        = 100000;
	public float lifeTime                     = 2f;
	public float detailLevel                  = 1f;
	[Space]
	public GameObject explosionPrefab;
	public float explosionLife                = 10f;

	private Transform myTransform;

	void Awake ()
	{
		if (selfDestruct)
		{
			SpawnExplosion(new Vector3(0,0,-100));
		}
	}
	
	void Start ()
	{
		myTransform         = transform;
		// Detaching stops the bullet from following the object that spawned it.
		myTransform.parent  = null;
	}
	
	void Update ()
	{
		myTransform.Translate(Vector3.forward * Time.deltaTime * speed);
	}

	void OnEnable()
	{
		// Resets lifeTime on each reuse from the pool, so any inspector value is replaced by 2
		// seconds.
		lifeTime            = 2f;
		StartCoroutine(DisableCoroutine());
	}

	void OnDisable()
	{
		StopAllCoroutines();
	}

	void OnTriggerEnter (Collider col)
	{
		if (col.tag != null)
		{
			switch (col.tag)
			{
			case "Car":
			case "Truck":
				// Cancels the timed disable, because the bullet is disabled right here instead.
				StopAllCoroutines();
				if (col.GetComponent<TrafficHealth>())
				{
					col.GetComponent<TrafficHealth>().ChangeHealth(-damage);
				}

				SpawnExplosion(col.transform.position);
				gameObject.SetActive(false);
				break;
			default:
				break;
			}
		}
	}

	private void SpawnExplosion(Vector3 position)
	{
		
		Instantiate(explosionPrefab, position, Quaternion.identity);
	}

	IEnumerator DisableCoroutine()
	{
		yield return new WaitForSeconds(lifeTime);
		gameObject.SetActive(false);
	}
}
