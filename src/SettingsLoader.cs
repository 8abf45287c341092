/*
 * After the first frame, spawns the level music prefab and keeps it across scene loads, but only
 * when the Music preference is 3 and no LevelMusic(Clone) exists yet.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SettingsLoader : MonoBehaviour
{
    [Space(10f)]
    [Header("Modify script to activate image effect support")]
    public GameObject musicPrefab;

    private IEnumerator Start()
    {
        yield return new WaitForEndOfFrame();

        if (PlayerPrefs.GetInt("Music") == 3 && !GameObject.Find("LevelMusic(Clone)"))
        {
            GameObject m = (GameObject) Instantiate(musicPrefab, Vector3.zero, Quaternion.identity);
            DontDestroyOnLoad(m);
            // The volume comes from the MusicVolume preference; the lookup by name finds the new
            // clone only if the prefab is named LevelMusic.
            GameObject.Find("LevelMusic(Clone)").GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("MusicVolume");
        }
    }
}
