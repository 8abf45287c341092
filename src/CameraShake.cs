using UnityEngine;

/// <summary>
/// Shakes the camera after a crash: setShakeR rolls it and setShakeY pitches it up and down, by up
/// to the given degrees, dying away at fadeSpeed degrees per second. Between shakes the camera rests
/// at targetRotation, its local rotation in Euler angles.
/// </summary>
public class CameraShake : MonoBehaviour
{
	public Vector3 targetRotation;
	public float fadeSpeed = 20f;

	float shakeR;
	float shakeY;

	void Awake()
	{
		targetRotation = transform.localRotation.eulerAngles;
	}

	void Update()
	{
		shakeR = Mathf.Max(0, shakeR - fadeSpeed * Time.deltaTime);
		shakeY = Mathf.Max(0, shakeY - fadeSpeed * Time.deltaTime);
		transform.localRotation = Quaternion.Euler(targetRotation + new Vector3(Random.Range(-shakeY, shakeY), 0, Random.Range(-shakeR, shakeR)));
	}

	public void setShakeR(float value)
	{
		shakeR = value;
	}

	public void setShakeY(float value)
	{
		shakeY = value;
	}
}
