/*
 * Holds the road index that NextTrigger advances and wraps.
 */
using UnityEngine;

public class RoadManager : MonoBehaviour
{
    [HideInInspector]
    public int roadIndex;
}
