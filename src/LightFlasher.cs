/*
 * Alternates two lights forever: after t1 seconds l1 turns fully on and l2 off, then after t2
 * seconds they swap, and the cycle repeats.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LightFlasher : MonoBehaviour
{
    public float t1, t2;
    public Light l1, l2;

    private IEnumerator Start()
    {
        if (SceneManager.GetActiveScene().name.Contains("Garage"))
        {
            // Destroy only takes effect at the end of the frame, so the loop still reaches its
            // first wait, and then the coroutine stops with the object.
            Destroy(gameObject);
        }
        while (true)
        {
            yield return new WaitForSeconds(t1);
            l1.intensity = 1f;
            l2.intensity = 0f;
            yield return new WaitForSeconds(t2);
            l1.intensity = 0f;
            l2.intensity = 1f;
        }
    }
}
