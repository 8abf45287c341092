using UnityEngine;

/// <summary>
/// Health of a traffic car or truck. At 0 or below the car is destroyed once and its value is
/// added to the run's score.
/// </summary>
public class TrafficHealth : MonoBehaviour
{
	public int health = 100;
	public float score = 100;

	bool dead;

	public void ChangeHealth(int value)
	{
		health += value;
		if (health <= 0 && !dead)
		{
			dead = true;
			FindObjectOfType<ScoreManager>().AddScore(score);
			Destroy(gameObject);
		}
	}
}
