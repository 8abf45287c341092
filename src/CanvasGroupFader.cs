/*
 * Fades a CanvasGroup in from transparent each time the object is enabled. Alpha rises by
 * Time.deltaTime / fadeDuration per step, so the default fade takes about one second.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof (CanvasGroup))]
public class CanvasGroupFader : MonoBehaviour
{
	public enum FadeType
	{
		FADE_IN,
		FADE_OUT
	}

	CanvasGroup group;
	public float fadeDuration = 1f;

	void Awake()
	{
		group = GetComponent<CanvasGroup>();
	}

	void OnEnable()
	{
		group.alpha = 0;
	
		StartCoroutine(UpdateFade(true));
	}

	void OnDisable()
	{
		StopAllCoroutines();
	}

	IEnumerator UpdateFade (bool isShowing)
	{
		yield return null;

		// Checking group ends the loop if the CanvasGroup is destroyed mid-fade.
		while (group && ((group.alpha < 1 && isShowing) || (group.alpha > 0 && !isShowing)))
		{
			group.alpha += Time.deltaTime / fadeDuration;

			yield return new WaitForSeconds(Time.deltaTime);
		}
	}
}
