/*
 * Loads the saved audio, quality, control and music volume choices into the settings UI, and
 * writes each one back to PlayerPrefs when its handler is called. The music and effect toggles are
 * stored as 3 when on and 0 otherwise.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Settings : MonoBehaviour 
{
	public Toggle Music;
	public Toggle Effect;
	public Dropdown qualityDrop;
	public Dropdown controlsDrop;
	public Slider musicVolume;

	void Start ()
	{
		if(PlayerPrefs.GetInt ("Music") == 3)
		{
			Music.isOn = true;
		}else{
			Music.isOn = false;
		}
		if(PlayerPrefs.GetInt ("Effect") == 3)
		{
			Effect.isOn = true;
		}else{
			Effect.isOn = false;
		}
		qualityDrop.value = PlayerPrefs.GetInt ("Quality");
		controlsDrop.value = PlayerPrefs.GetInt ("Controls");
		musicVolume.value = PlayerPrefs.GetFloat ("MusicVolume");
	}

	public void Set_Music ()
	{
		StartCoroutine (Music_Save());
	}

	public void Set_Effect ()
	{
		StartCoroutine (Effect_Save());
	}

	public void SetQualityLevel()
	{
		PlayerPrefs.SetInt ("Quality", qualityDrop.value);
		// The false argument skips applying expensive changes at once.
		QualitySettings.SetQualityLevel(qualityDrop.value, false);
	}

	public void SetControls()
	{
		// InputSystem reads this index as its mobile control scheme: 0 for button steering, 1 for
		// tilt.
		PlayerPrefs.SetInt ("Controls", controlsDrop.value);
	}

	IEnumerator Music_Save ()
	{
		// The toggle is read at the end of the frame, after its new state has been set.
		yield return new WaitForEndOfFrame ();
		if(Music.isOn)
		{
			PlayerPrefs.SetInt ("Music", 3);
		}else{
			PlayerPrefs.SetInt ("Music", 0);
		}
	}

	IEnumerator Effect_Save ()
	{
		yield return new WaitForEndOfFrame ();
		if(Effect.isOn)
		{
			PlayerPrefs.SetInt ("Effect", 3);
		}else{
			PlayerPrefs.SetInt ("Effect", 0);
		}
	}

	public void Set_MusicVolume ()
	{
		PlayerPrefs.SetFloat ("MusicVolume", musicVolume.value);
	}
}
