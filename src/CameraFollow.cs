/*
 * Keeps the camera rig trailing the object tagged Player at a fixed offset. Once isFinished is
 * set, it stops following and drifts forward at two units per second.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class CameraFollow : MonoBehaviour 
{
	public Vector3 offset = Vector3.zero;
	[HideInInspector]
	public Transform target;
	[HideInInspector]
	public bool isFinished;
	private Vector3 targetPosition;
	private bool started;

	IEnumerator Start ()
	{
		yield return new WaitForEndOfFrame();
		target = GameObject.FindGameObjectWithTag ("Player").transform;
		started = true;
	}

	void Update () 
	{
		if (!started)
			return;
        if (!isFinished)
        {
            targetPosition = target.position + offset;
            // Y and Z snap to the target, while X closes only a share of the gap each frame.
            targetPosition.x = Mathf.Lerp(transform.position.x, targetPosition.x, Time.deltaTime * 2);
            transform.position = targetPosition;
        }
		else
		{
			transform.position = transform.position + transform.forward * Time.deltaTime * 2f;
		}
	}


}
