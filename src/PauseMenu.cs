/*
 * Handles pausing, resuming, restarting and leaving a run, and keeps the steering slider, the
 * player's RacerController.maxSteer and the MaxSteer preference in step. Pause freezes play by
 * setting Time.timeScale to 0 and is ignored once isFinished is set. Resume, Retry and Exit each
 * restore the saved TimeScale preference before continuing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PauseMenu : MonoBehaviour
{
    public GameObject pauseMenu;
    public Text steerText;
    public Slider steerSlider;
    [HideInInspector]
    public bool isFinished;

    public string garageName = "Garage";

    IEnumerator Start()
    {
        yield return new WaitForEndOfFrame();

        steerSlider.value = PlayerPrefs.GetFloat("MaxSteer", 0.5f);
        GameObject.FindGameObjectWithTag("Player").GetComponent<RacerController>().maxSteer = steerSlider.value;
        SetSteerSens();
    }

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            Pause();
        }
    }

    public void Resume()
    {
        pauseMenu.SetActive(false);

        // A stored 0, which is also what an unsaved key returns, would leave play frozen, so it
        // falls back to 2.
        if(PlayerPrefs.GetFloat("TimeScale") != 0)
        {
            Time.timeScale = PlayerPrefs.GetFloat("TimeScale");    
        }
        else
        {
            Time.timeScale = 2f;
        }
    }

    public void Retry()
    {
        if(PlayerPrefs.GetFloat("TimeScale") != 0)
        {
            Time.timeScale = PlayerPrefs.GetFloat("TimeScale");    
        }
        else
        {
            Time.timeScale = 2f;
        }
        
        // Time.timeScale carries over to the next scene, which is why it is restored before
        // reloading.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void Exit()
    {
        if(PlayerPrefs.GetFloat("TimeScale") != 0)
        {
            Time.timeScale = PlayerPrefs.GetFloat("TimeScale");    
        }
        else
        {
            Time.timeScale = 2f;
        }
        RALNEDEX.SceneLoader.LoadScene((int)RALNEDEX.OGScene.GARAGE, true, true);
    }

    public void Pause()
    {
        if(!isFinished)
        {
            Time.timeScale = 0;
            pauseMenu.SetActive(true);
        }
    }

    public void SetSteerSens()
    {
        GameObject.FindGameObjectWithTag("Player").GetComponent<RacerController>().maxSteer = steerSlider.value;
        PlayerPrefs.SetFloat("MaxSteer", steerSlider.value);
        // The label shows the slider value times ten, truncated; e.g. 0.57 displays as 5.
        steerText.text = string.Format("{0}", (int)(steerSlider.value * 10));
    }
}
