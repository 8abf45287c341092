/*
 * Builds the road one segment ahead as the player arrives and wakes this segment's traffic after
 * startDelay seconds. The shared RoadManager.roadIndex picks which Resources path in roadPrefabs
 * loads next.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NextTrigger : MonoBehaviour
{
    public string[] roadPrefabs;
    public Transform root;
    RoadManager manager;
    public float startDelay = 1f;

    IEnumerator Start()
    {
        manager = FindObjectOfType<RoadManager>();

        yield return new WaitForSeconds(startDelay);

        TrafficCar[] tf = GetComponentsInChildren<TrafficCar>();
        foreach(TrafficCar t in tf)
        {
            t.isActive = true;
        }
    }

    private void OnTriggerEnter(Collider col)
    {
        if(col.CompareTag("Player"))
        {
            // The index steps by one and wraps to 0 past the end; e.g. with 3 prefabs, index 2
            // becomes 3 and then resets to 0.
            if(manager.roadIndex < roadPrefabs.Length)
            {
                manager.roadIndex++;
            }

            if(manager.roadIndex >= roadPrefabs.Length)
            {
                manager.roadIndex = 0;
            }
            GameObject o = Resources.Load(roadPrefabs[manager.roadIndex]) as GameObject;

            // The new segment sits ahead along z by root's rendered length minus 0.2, so
            // neighbouring pieces overlap slightly.
            Instantiate(o, new Vector3(root.position.x, root.position.y, root.position.z + root.GetComponent<MeshRenderer>().bounds.size.z - 0.2f), root.transform.rotation);
        }
    }
}
