/*
 * Drives the run's HUD: distance, score, health bar and, on difficulty 3, a countdown. Start reads
 * the Difficulty preference, finds the player and sets the panels: 0 and 1 hide both, 2 shows
 * health only, 3 shows both and runs the countdown. When time runs out, Finished marks the
 * PauseMenu as finished, shows the lost menu, updates the best distance for the current LevelID
 * and freezes time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour
{
    public Slider playerHealthSlider;
    public Text distanceText;
    public Text timeDownTXT;
    public Text totalCoins;
    public float score;
    public Text scoreTxt;
    [HideInInspector]
    public Transform player;
    public GameObject lostMenu;
    public Text currentRecord, bestRecord;
    /// <summary>
    /// The last distance shown, which ManageRecords saves as the run's result.
    /// </summary>
    float current;
    public GameObject timeLimitPanel, healthPanel;
    public Gradient healthGradient;
    public int timeSeccond = 30, awardedTime = 10;
    public float timeDownInterval = 1;
    int difficulty;

    IEnumerator Start()
    {
        difficulty = PlayerPrefs.GetInt("Difficulty");
        yield return new WaitForEndOfFrame();

        player = GameObject.FindGameObjectWithTag("Player").transform;

        if(difficulty != 0)
        {
            if(difficulty == 1)
            {
                timeLimitPanel.SetActive(false);
                healthPanel.SetActive(false);
            }

            if(difficulty == 2)
            {
                timeLimitPanel.SetActive(false);
                healthPanel.SetActive(true);
            }

            if(difficulty == 3)
            {
                timeLimitPanel.SetActive(true);
                healthPanel.SetActive(true);

                // The countdown runs until the run has finished; each interval removes one second and
                // the label never goes below "0".
                while(!FindObjectOfType<PauseMenu>().isFinished)
                {
                    yield return new WaitForSeconds(timeDownInterval);
                    timeSeccond--;
                    if(timeSeccond > 0)
                    {
                        timeDownTXT.text = timeSeccond.ToString();
                    }
                    else
                    {
                        timeDownTXT.text = "0";
                    }
                    if(timeSeccond <= 0)
                    {
                       // StartCoroutine runs Finished up to its first wait, which sets isFinished
                       // at once, so the loop exits on its next check and Finished starts only
                       // once.
                       StartCoroutine("Finished"); 
                    }
                }
            }
        }
        else
        {
            timeLimitPanel.SetActive(false);
            healthPanel.SetActive(false);
        }
        
    }

    IEnumerator Finished()
    {
        FindObjectOfType<PauseMenu>().isFinished = true;

        // Both waits use scaled time: the first runs at the run's current time scale, the second
        // at 1.
        yield return new WaitForSeconds(3);
        Time.timeScale = 1f;

        yield return new WaitForSeconds(3);
        
        lostMenu.SetActive(true);
        
        if(AdsManager.Instance)
        {
            AdsManager.Instance.ShowAds(Location.MissionEnd);
        }
        
        ManageRecords();
        totalCoins.text = score.ToString();
        // Time stays frozen until something else sets Time.timeScale again.
        Time.timeScale = 0;
    }

    void Update()
    {
        // player stays null until Start has waited a frame and found it, so Update does nothing
        // before then.
        if(!player)
            return;
        
        // The player's z is floored to whole units, then scaled by 0.1; e.g. z = 123.7 gives 12.3,
        // shown with one decimal.
        current = Mathf.Floor(player.position.z) * 0.1f;
        distanceText.text = string.Format("{0:0.0}", current);
    }

    /// <summary>
    /// half uses integer division, so an awardedTime of 10 or 11 both add 5. The label picks up the
    /// new total on the next countdown tick.
    /// </summary>
    public void AddTime(bool half)
    {
        timeDownTXT.GetComponent<Animator>().enabled = true;
        timeDownTXT.GetComponent<Animator>().SetTime(0);

        if(half)
        {
            timeSeccond += awardedTime / 2;
        }
        else
        {
            timeSeccond += awardedTime;
        }   
    }

    /// <summary>
    /// The best distance is kept under "BestRecord" plus the LevelID preference, e.g. BestRecord2.
    /// A stored 0, also returned for a missing key, counts as no record yet.
    /// </summary>
    void ManageRecords()
    {
        currentRecord.text = string.Format("{0} m", current);
        if(PlayerPrefs.GetFloat("BestRecord" + PlayerPrefs.GetInt("LevelID")) == 0)
        {
            bestRecord.text = string.Format("{0} m", current);
            PlayerPrefs.SetFloat("BestRecord" + PlayerPrefs.GetInt("LevelID"), current);
        }
        else if(current >= PlayerPrefs.GetFloat("BestRecord" + PlayerPrefs.GetInt("LevelID")))
        {
            bestRecord.text = string.Format("{0} m", current);
            PlayerPrefs.SetFloat("BestRecord" + PlayerPrefs.GetInt("LevelID"), current);
        }
        else
        {
            // A shorter run keeps the stored best and only displays it.
            bestRecord.text = string.Format("{0} m", PlayerPrefs.GetFloat("BestRecord" + PlayerPrefs.GetInt("LevelID")));
        }
    }

    public void AddScore(float _score)
    {
        scoreTxt.GetComponent<Animator>().enabled = true;
        scoreTxt.GetComponent<Animator>().SetTime(0);
        // The running total is also what Finished shows as the coin count.
        score += _score;
        scoreTxt.text = score.ToString();
    }

    public void SetHealth(float evaluateValue)
    {
        playerHealthSlider.GetComponent<Animator>().enabled = true;
        playerHealthSlider.GetComponent<Animator>().SetTime(0);
        // evaluateValue is a 0–1 fraction mapped into the slider's range and used to pick the fill
        // colour; e.g. 0.25 on a 0–100 slider gives 25.
        playerHealthSlider.value = Mathf.Lerp(playerHealthSlider.minValue, playerHealthSlider.maxValue, evaluateValue);
        playerHealthSlider.fillRect.GetComponent<Graphic>().color = healthGradient.Evaluate(evaluateValue);
    }
}
