/*
 * Tracks the player car's health, reacts to its collisions and reports health to ScoreManager as a
 * fraction of the starting value. Start reads the difficulty and a per-car health upgrade from
 * PlayerPrefs, then arms the game after three seconds. Road and car hits cost health only above
 * difficulty 1, and a truck ends the run at once. Once armed, the car also dies if its speed falls
 * to 1 or lower. PlayerDead stops the music and camera follow, spawns wreck effects, starts the
 * score manager's Finished coroutine and destroys the car.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FrontCrash : MonoBehaviour
{
	public int totalHealth = 100;
	public int collisionDamage = 10;
	public float collisionVelocity = 2f;

	public int[] healthUpgrade;
	public float force = 100f;
	public bool doShake = true;
	public int damage = 30;

    public GameObject crashParticle;
	public int particleCount = 2;
	public float deadVelocity = 10f;
    public AudioSource crashSound;
    public GameObject deadPrefab;
    public GameObject deadExplosion;
    [HideInInspector]
    public CameraShake shake;
    
	ScoreManager manager;

    int totalHealthTemp;

    Rigidbody rigid;

	bool gameStarted;
	bool dead;

	IEnumerator Start ()
	{
		difficulty = PlayerPrefs.GetInt ("Difficulty");
		// The level stored under HealthUpgrade plus the car id indexes healthUpgrade, so the array
		// needs an entry for every stored level.
		totalHealth = healthUpgrade [PlayerPrefs.GetInt ("HealthUpgrade"+PlayerPrefs.GetInt ("CarID"))];
		totalHealthTemp = totalHealth;
		rigid = GetComponent <Rigidbody> ();
		manager = FindObjectOfType (typeof(ScoreManager)) as ScoreManager;
		shake = FindObjectOfType (typeof(CameraShake)) as CameraShake;
		UpdateHealthbar();
		// The delay keeps the low-speed death check in Update off while the car starts from rest.
		yield return new WaitForSeconds (3);
		gameStarted = true;
	}

    int difficulty;

	void OnCollisionEnter (Collision col)
	{
		if(col.gameObject.tag != null)
		{
			switch(col.gameObject.tag)
			{
			case "Road":
				if(crashSound)
					crashSound.Play ();
                if(difficulty > 1)
                    totalHealth -= collisionDamage;
				UpdateHealthbar();
                if (totalHealth <= 0)
                    PlayerDead();
                break;
            case "Car":
                if (crashSound)
				crashSound.Play ();
				// Only hits faster than collisionVelocity push the other car along its own
				// heading, shake the camera, spawn sparks and deal damage; slower bumps just play
				// the sound.
				if(col.relativeVelocity.magnitude > collisionVelocity)
				{
					col.collider.GetComponent<Rigidbody>().AddForce(col.collider.GetComponent<Rigidbody>().velocity.normalized*force*3);             
					if (doShake)
					{
						shake.setShakeR(14f);
						shake.setShakeY(4f);
					}
					if(crashParticle)
					{
						// Spawns at most particleCount particles, one per contact point, each
						// facing along its contact normal.
						for(int a=0;a<particleCount;a++)
						{
							if(a<col.contacts.Length)
							{
								Instantiate (crashParticle, col.contacts[a].point, Quaternion.LookRotation(col.contacts[a].normal));
							}
						}
					}
					if(col.collider.GetComponent<TrafficHealth>())
                    {
                        col.collider.GetComponent<TrafficHealth>().ChangeHealth(-damage);
                    }
                    if (difficulty > 1)
                        totalHealth -= collisionDamage;
					UpdateHealthbar();
					if(totalHealth <= 0)
						PlayerDead();
				}
                    break;
			case "Truck":
					PlayerDead ();
					if(col.collider.GetComponent<TrafficHealth>())
						col.collider.GetComponent<TrafficHealth>().ChangeHealth(-250);
                    break;
			case "Wheel":
				Destroy(col.gameObject);
				break;
				}
		}
	}

	void Update ()
	{
		if (!gameStarted)
			return;
		if(rigid.velocity.magnitude <= 1 )
		{
			PlayerDead();
		}
	}

	void PlayerDead ()
	{
		// Stops a second death from a later collision or Update call before Destroy takes effect.
		if (dead)
			return;
		dead = true;

        GameObject.Find("Canvas").GetComponent<AudioSource>().volume = 0;
        FindObjectOfType<PauseMenu> ().isFinished = true;
		if (crashSound)
			crashSound.Play ();
		
		if(deadPrefab)
			Instantiate(deadPrefab, transform.position, transform.rotation);

		if(deadExplosion)
			Instantiate(deadExplosion, transform.position, transform.rotation);

		if (doShake)
		{
			shake.setShakeR(21f);
			shake.setShakeY(10f);
		}
		FindObjectOfType<CameraFollow>().isFinished = true;
		manager.StartCoroutine ("Finished");
        Destroy (gameObject);
	}

	public void ChargeHealth()
	{
		totalHealth = totalHealthTemp;
		UpdateHealthbar();
	}

	void UpdateHealthbar ()
	{
		// For example, 70 of 100 health sends 0.7.
		manager.SetHealth((float)totalHealth/(float) totalHealthTemp);
	}


}
