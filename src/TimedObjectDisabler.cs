/*
 * Deactivates its object `time` seconds after each enable. Disabling early stops the pending
 * timer, so a later enable starts a fresh one.
 */
using UnityEngine;
using System.Collections;

public class TimedObjectDisabler : MonoBehaviour
{
	public float time = 1.0f;

	void OnEnable()
	{
		StartCoroutine(DisableCoroutine());
	}

	void OnDisable()
	{
		StopAllCoroutines();
	}

	IEnumerator DisableCoroutine()
	{
		yield return new WaitForSeconds(time);
		gameObject.SetActive(false);
	}
}
