/*
 * Raises the object each frame by value units per second.
 */
using UnityEngine;

public class ScoreAnimation : MonoBehaviour
{
    public float value;

    void Update()
    {
        transform.position = new Vector3(transform.position.x, transform.position.y + value * Time.deltaTime, transform.position.z);
    }
}
