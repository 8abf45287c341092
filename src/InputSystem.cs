/*
 * Drives the player car from keyboard, tilt or on-screen buttons and runs the boost and reload
 * button cooldowns. Start caches the UI parts. A frame later it finds RacerController and its
 * TankMode, subscribes to ammo changes and records the camera's default field of view, follow
 * offset and shake rotation. Every physics step forces full throttle, reads steering and eases the
 * camera toward boosted or default values. Boost and reload each run as one coroutine held in a
 * field, restarted on each call and set back to null when it finishes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class InputSystem : MonoBehaviour 
{
	public ControllType controllType;

	[UnityEngine.SpaceAttribute]
	public float boostResetSeconds = 0.1f;
	[UnityEngine.SpaceAttribute]
	public float boostedCameraFOV = 65f;

	public Vector3 boostedCameraOffset = Vector3.zero;
	public Vector3 boostedTargetRotation = Vector3.zero;
	public bool Left{ get; set; }
	public bool Right{ get; set; }

	RacerController carController;
	TankMode tankGun;

	public bool autoSwitch;
	public Slider boostBar;
	public Slider reloadSlider;
	public AudioSource nitroBurst;

	float reloadTimeSeconds;
	int controls;

	Button reloadButton;
	Button boostButton;
	Text ammoText;

    IEnumerator boostCoroutine;
	IEnumerator reloadCoroutine;

    bool needToResetBoost;

	Camera mainCamera;
	CameraFollow cameraFollow;
	CameraShake shakeCamera;

	float defaultCameraFov;
	Vector3 defaultTargetRotation;
	Vector3 defaultCameraOffset;

	IEnumerator Start ()
	{
		reloadTimeSeconds = 3f;
		boostBar.value = boostBar.maxValue;
		boostButton = boostBar.GetComponentInParent<Button>();
		reloadButton = reloadSlider.GetComponentInParent<Button>();
		reloadSlider.gameObject.SetActive(false);
		ammoText = reloadButton.GetComponentInChildren<Text>();
        boostCoroutine = BoostBar();
        reloadCoroutine = ReloadBar();
        // The lookups below run only after this wait, and until carController is set FixedUpdate
        // does nothing.
        yield return new WaitForEndOfFrame ();
		carController = FindObjectOfType <RacerController>();
		tankGun = carController.GetComponent <TankMode>();
		tankGun.onAvailableAmmoCountChanged += UpdateAmmo;
		if(autoSwitch)
			controllType = ControllType.Mobile;
		if(controllType == ControllType.Mobile)
		{
			controls = PlayerPrefs.GetInt("Controls");
		}
        UpdateAmmo (tankGun.AvailableAmmo);

		cameraFollow = FindObjectOfType<CameraFollow>();
		mainCamera = cameraFollow.GetComponentInChildren<Camera>();
		shakeCamera = cameraFollow.GetComponentInChildren<CameraShake>();
		defaultCameraFov = mainCamera.fieldOfView;
		defaultCameraOffset = cameraFollow.offset;
		defaultTargetRotation = shakeCamera.targetRotation;
	}

	void OnDisable()
	{
		// Undoes the subscription made in Start.
		tankGun.onAvailableAmmoCountChanged -= UpdateAmmo;
	}

	void FixedUpdate ()
	{
		if (!carController)
			return;
		ProcessInput();
		// A Lerp factor of Time.deltaTime moves each value a small fraction of the remaining gap
		// per step, so the view widens gradually while Boost is on and settles back afterwards.
		mainCamera.fieldOfView = Mathf.Lerp(mainCamera.fieldOfView, carController && carController.Boost ? boostedCameraFOV : defaultCameraFov, Time.deltaTime);
		cameraFollow.offset = Vector3.Lerp(cameraFollow.offset, carController && carController.Boost ? boostedCameraOffset : defaultCameraOffset, Time.deltaTime);
		shakeCamera.targetRotation = Vector3.Lerp(shakeCamera.targetRotation, carController && carController.Boost ? boostedTargetRotation : defaultTargetRotation, Time.deltaTime);
	}

	void ProcessInput ()
	{
		carController.motorInput = 1;
		if(controllType == ControllType.Mobile)
        {
            switch (controls)
            {
                case 0:
                    if (!Right && !Left)
                        carController.steerInput = Mathf.Lerp(carController.steerInput, 0, Time.deltaTime * 20);
                    else
                    {
                        float iSteerInput = 0;
                        if (Right)
                            iSteerInput++;
                        if (Left)
                            iSteerInput--;
                        // The target is +1 for right only, -1 for left only and 0 when both are
                        // held, since iSteerInput is then 0. With neither held, steering relaxes
                        // toward zero faster, at factor 20 against 10.
                        carController.steerInput = Mathf.Lerp(carController.steerInput, iSteerInput * iSteerInput * (Left ? -1 : 1), Time.deltaTime * 10);
                    }
                    break;
                case 1:
                    // For tilt, a device x acceleration of 0.4 gives 0.6 steering, and beyond
                    // about ±0.67 it clamps to ±1.
                    carController.steerInput = Mathf.Clamp(Input.acceleration.x*1.5f,-1,1);
                    break;
            }

        }
        else
        {
            // The keyboard axis is scaled by frame time and twice steerSpeed, then set directly
            // without easing.
            carController.steerInput = Input.GetAxis("Horizontal") * Time.deltaTime * carController.steerSpeed*2;
        }

		if(Input.GetKeyDown(KeyCode.Space))
		{
			Boost ();
		}
	}

	public void Steer (float value)
	{
		if (controllType == ControllType.Mobile && controls == 0)
        {
            carController.steerInput = Mathf.Lerp(carController.steerInput, value, Time.deltaTime * carController.steerSpeed);
        }
	}

	public void SteerUp ()
	{
		if(controllType == ControllType.Mobile)
		{
			carController.steerInput = Mathf.Lerp(carController.steerInput, 0, Time.deltaTime * carController.steerSpeed * 3);
		}
	}

	public void Boost ()
	{
        // Stopping the old coroutine first makes a new boost restart the full duration instead of
        // running two timers.
        if (boostCoroutine != null)
        {
            StopCoroutine(boostCoroutine);
        }
        boostCoroutine = BoostBar();
        StartCoroutine(boostCoroutine);
	}

	public void OnAmmoPickedUp ()
	{
		tankGun.OnAmmoPickedUp();
	}

	public void Fire ()
	{
		tankGun.Fire(FireMode.DEFAULT);
		Reload ();
		UpdateAmmo(tankGun.AvailableAmmo);
	}

    public void ResetBoost()
    {
        if (boostCoroutine != null)
        {
            // While a boost runs, the reset is only flagged, and BoostBar applies it after
            // finishing so the button is not re-enabled mid-boost.
            needToResetBoost = true;
        }
        else
        {
            ResetBoostBar();
        }
    }

	public void Reload ()
	{
        if (reloadCoroutine != null)
        {
            StopCoroutine(reloadCoroutine);
        }
        reloadCoroutine = ReloadBar();
        StartCoroutine(reloadCoroutine);
	}

    IEnumerator BoostBar()
    {
		float value = carController.boostTime;
        yield return null;
        carController.Boost = true;
		nitroBurst.Play();
        boostButton.interactable = false;
        boostBar.gameObject.SetActive(true);
        boostBar.value = 1;
        // value counts down from boostTime in fixedDeltaTime steps. With boostTime 2, after one
        // second value is 1 and the bar sits halfway. The loop ends once value drops below zero.
        while (value >= 0)
        {
			yield return new WaitForSeconds(Time.fixedDeltaTime);
			value -= Time.fixedDeltaTime;
			boostBar.value = Mathf.Lerp(boostBar.minValue, boostBar.maxValue, value / carController.boostTime);
        }
        yield return null;
        carController.Boost = false;
		nitroBurst.Stop();
        boostBar.gameObject.SetActive(false);
        boostCoroutine = null;

        yield return null;

        if (needToResetBoost)
        {
            needToResetBoost = false;
            ResetBoostBar();
        }
    }

    void ResetBoostBar()
    {
        // Restarts the button's animation from its beginning and re-enables the button with a full
        // bar.
        boostButton.GetComponent<Animator>().enabled = true;
        boostButton.GetComponent<Animator>().SetTime(0);
        boostButton.interactable = true;
        boostBar.gameObject.SetActive(true);
        boostBar.value = 1;
    }

    IEnumerator ReloadBar()
	{
		reloadSlider.gameObject.SetActive(true);
		reloadButton.interactable = false;
		reloadSlider.value = reloadSlider.maxValue;
		float value = reloadTimeSeconds;
		yield return null;
		// Lerp clamps, so once value goes negative the slider holds at minValue. The loop ends
		// when that is 0 or less, about reloadTimeSeconds (3) after the start.
		while(reloadSlider.value > 0)
		{
			value -= Time.fixedDeltaTime;
			reloadSlider.value = Mathf.Lerp(reloadSlider.minValue, reloadSlider.maxValue, value / reloadTimeSeconds);
			yield return new WaitForSeconds(Time.fixedDeltaTime);
		}
		reloadSlider.gameObject.SetActive(false);
		yield return null;
		// The button reopens only while ammo remains.
		reloadButton.interactable = tankGun.AvailableAmmo > 0;
		if(tankGun.AvailableAmmo > 0)
		{
			reloadButton.GetComponent<Animator>().enabled = true;
			reloadButton.GetComponent<Animator>().SetTime(0);
		}
		reloadCoroutine = null;
	}

	void UpdateAmmo (int ammo = 0)
	{
		ammoText.text = ammo.ToString();
        // While the reload slider is shown the reload coroutine owns the button state, so only the
        // count text changes.
        if (!reloadSlider.gameObject.activeSelf)
        {
            reloadButton.interactable = ammo > 0;
            if (ammo > 0)
            {
                reloadButton.GetComponent<Animator>().enabled = true;
                reloadButton.GetComponent<Animator>().SetTime(0);
            }
        }
    }

}
