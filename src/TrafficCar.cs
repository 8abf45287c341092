/*
 * Pushes its rigidbody forward each frame, scaled by frame time, but only while isActive is set.
 */
using UnityEngine;

public class TrafficCar : MonoBehaviour {
		public float moveSpeed;
		private Rigidbody car;
		public bool isActive;

		void Start () {
			car = GetComponent<Rigidbody>();
		}
	

		void Update () 
		{
	
			if(!isActive)
			{
				return;
			}
			car.AddForce(car.transform.forward * moveSpeed*Time.deltaTime);
		}
}
