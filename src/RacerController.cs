/*
 * Drives a player car by pushing its rigidbody rather than using wheel torque. Awake reads
 * PlayerPrefs to choose Simple or Realistic mode and the per-car speed upgrade, and disables the
 * component in Garage scenes. Start caches the rigidbody, centre of mass, base speed and starting
 * rotation. Each FixedUpdate then pushes the car forward (twice as hard while Boost is set),
 * toggles the boost particles, slides the car sideways by steerInput, leans the body and snaps the
 * rigidbody back to its start rotation.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public enum RacerMode 
{
		Simple,
		Realistic
}

public class RacerController : MonoBehaviour {
		public RacerMode racerMode;
		private Rigidbody rigid;
		private Transform rigidTransform;
		private Transform myTrans;

		public float maxPower;
		public float maxSteer;
		public Transform COM;
		public WheelCollider[] wheel_Colliders;
		public Transform[] wheel_Transforms;
		public float steerSpeed = 30;

		[HideInInspector]
		public float steerInput;

		[HideInInspector]
		public float motorInput;

		[HideInInspector]
		public bool Boost;

		public ParticleSystem[] boostParticles;

		private float maxPowerTemp;

		//for simple mode
		public float[] speedUpgrades;
		public float[] boostUpgrade;
		/// <summary>
		/// The key is built from the current car, e.g. CarID 2 reads "BoostUpgrade2"; a missing key
		/// reads as 0, and the stored level must be a valid index into boostUpgrade.
		/// </summary>
		public float boostTime
		{
			get{
				return boostUpgrade[PlayerPrefs.GetInt("BoostUpgrade" + PlayerPrefs.GetInt("CarID"))];
			}
		}

		public float moveSpeed;
		public Transform carBody;
		public bool isMobile = true;
		private float moveSpeedTemp;
		public float recoilValue = 1;
		public float recoilSpeed = 3;
		private Quaternion rotationTemp;
	
		void Awake()
		{

			// Time.timeScale is global, so this doubles game time for every object, not just this
			// car.
			Time.timeScale = 2.0f;
			// Only a stored value of exactly 3 selects Realistic; a missing key reads as 0 and
			// gives Simple.
			if (PlayerPrefs.GetInt("RealisticControl") == 3) {
					racerMode = RacerMode.Realistic;
			} else {
					racerMode = RacerMode.Simple;
			}
			if(racerMode == RacerMode.Simple)
			{
				// Same per-car key scheme as boostTime, e.g. a SpeedUpgrade level of 1 picks
				// speedUpgrades[1]; Realistic mode keeps the inspector value.
				moveSpeed = speedUpgrades[PlayerPrefs.GetInt("SpeedUpgrade" + PlayerPrefs.GetInt("CarID"))];		
			}

			// A disabled component gets no Start or FixedUpdate calls, so a car shown in any scene
			// whose name contains Garage stays silent and still.
			if(SceneManager.GetActiveScene().name.Contains("Garage"))
			{
				if(GetComponent<AudioSource>())
				{
					GetComponent<AudioSource>().Stop();
				}
				GetComponent<RacerController>().enabled = false;
			}

		}


		void Start () 
		{
			// Boost effects start stopped; FixedUpdate plays them only while Boost is true.
			foreach(var particle in boostParticles)
			{
					particle.Stop();
			}
				rigid = GetComponent<Rigidbody>();
				rigidTransform = rigid.transform;
				myTrans = transform;
				rigid.centerOfMass = COM.localPosition;

				if(racerMode == RacerMode.Realistic)
				{
						maxPowerTemp = maxPower;
				}
				// This is the base speed captured at start, in either mode. Boost pushes with twice
				// it, so a moveSpeed of 100 gives a boost force of 200 per second.
				moveSpeedTemp=moveSpeed;
				// This rotation is restored every physics step, so the rigidbody never turns and
				// steering only moves it sideways.
				rotationTemp =rigidTransform. rotation;
			
		}

		void FixedUpdate () 
		{
			if(Boost)
			{
				// With moveSpeed 100 and a fixedDeltaTime of 0.02, each step adds 100 * 2 * 0.02 =
				// 4 units of force.
				rigid.AddForce(rigidTransform.forward * moveSpeedTemp*2f*Time.fixedDeltaTime);
				foreach(var particle in boostParticles)
				{
					if(!particle.isPlaying)
					{
						particle.Play();
					}
				}
			}
			else
			{
				// Uses the live moveSpeed, so runtime changes affect normal driving but not the
				// boost, which uses the value captured in Start.
				rigid.AddForce(rigidTransform.forward * moveSpeed*Time.fixedDeltaTime);
				foreach(var particle in boostParticles)
				{
					if(particle.isPlaying)
					{
						particle.Stop();
					}
				}
			}
			// E.g. steerInput 1, maxSteer 1, steerSpeed 30 and fixedDeltaTime 0.02 give a shift of
			// 0.6 units per step.
			rigidTransform.Translate(rigidTransform.right* Time.fixedDeltaTime*steerInput * maxSteer*steerSpeed);
			// Eases the body's z component toward a lean proportional to steering, with w fixed at
			// 1.
			carBody.rotation = new Quaternion(carBody.rotation.x,carBody.rotation.y ,Mathf.Lerp(carBody.rotation.z, recoilValue*steerInput * maxSteer,Time.fixedDeltaTime* recoilSpeed),1);
			rigidTransform.rotation=rotationTemp;
			// Then eases the body back toward the root rotation, so the lean fades once steering
			// returns to zero.
			carBody.transform.rotation = Quaternion.Lerp(carBody.transform.rotation, myTrans.rotation, Time.fixedDeltaTime*recoilSpeed);
		}

		/// <summary>
		/// Copies each wheel collider's world pose onto the visual at the same index, so
		/// wheel_Transforms needs at least as many entries as wheel_Colliders.
		/// </summary>
		void WheelAlign()
		{
			Quaternion q;
			Vector3 p;
			for (int i = 0; i < wheel_Colliders.Length; i++)
			{	
				wheel_Colliders [i].GetWorldPose (out p, out q);
				wheel_Transforms [i].transform.position = p;
				wheel_Transforms [i].transform.rotation = q;
			}
		}
}
