/*
 * Moves a wheeled rigidbody: Start sets its centre of mass from COM, then each frame pushes it
 * forward, straightens all four wheels and drives wheels 2 and 3 from the vertical input axis.
 */
using UnityEngine;

public class TrafficCar_Wheel : MonoBehaviour {
		public float moveSpeed;
		private Rigidbody car;
		public Transform COM;
		public WheelCollider[] wheel_Colliders;
		void Start () 
		{
				car = GetComponent<Rigidbody>();
				car.centerOfMass = COM.localPosition;
		}
	

		void Update () 
		{
			car.AddForce(transform.forward*moveSpeed);
			wheel_Colliders[2].steerAngle=0;
			wheel_Colliders[3].steerAngle=0;
			wheel_Colliders[0].steerAngle=0;
			wheel_Colliders[1].steerAngle=0;
			wheel_Colliders[2].motorTorque=Input.GetAxis("Vertical")*moveSpeed;
			wheel_Colliders[3].motorTorque=Input.GetAxis("Vertical")*moveSpeed;
			// GetAxis yields -1 to 1, so with a positive moveSpeed the torque already stays in
			// range, e.g. axis 0.5 and moveSpeed 200 give 100.
			wheel_Colliders[2].motorTorque=Mathf.Clamp(wheel_Colliders[2].motorTorque,-moveSpeed,moveSpeed);
			wheel_Colliders[3].motorTorque=Mathf.Clamp(wheel_Colliders[3].motorTorque,-moveSpeed,moveSpeed);

		}
}
