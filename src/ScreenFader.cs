/*
 * Fades a UI Image toward opaque white for showLogoDelay seconds, then back toward transparent. It
 * loads nextLevelName once alpha drops to 0.01 or below.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenFader : MonoBehaviour
{
	Image image;
	Color32 transparentWhite = new Color32(255, 255, 255, 0);
	Color32 opaqueWhite = new Color32(255, 255, 255, 255);
	public float fadeSpeed = 1.5f;
	public float showLogoDelay = 5;
	public string nextLevelName;

	bool up = true;

	void Awake()
	{
		image = GetComponent<Image>();

		image.color = transparentWhite;

		Invoke("ShowLogo", showLogoDelay);
	}

	void ShowLogo()
	{
		up = false;
	}

	void Update()
	{
		if (up)
		{
			// Lerp with fadeSpeed * deltaTime closes a fraction of the remaining gap each frame,
			// e.g. 1.5 * 0.02 = 3% at 50 fps. The color therefore approaches the target without
			// reaching it, which is why the threshold below is 0.01 rather than 0.
			image.color = Color32.Lerp(image.color, opaqueWhite, fadeSpeed * Time.deltaTime);
		}
		else
		{
			image.color = Color32.Lerp(image.color, transparentWhite, fadeSpeed * Time.deltaTime);

			if (image.color.a <= 0.01f)
			{
				if (nextLevelName != null && !nextLevelName.Equals(string.Empty))
				{
					Application.LoadLevel(nextLevelName);
				}
			}
		}
	}
}
