/*
 * Drives a player boat from shared Simulation and Weather state. Update ramps
 * Simulation._current_speed toward _target_speed and, in docking or storm mode, refreshes a wind
 * force, while FixedUpdate moves and turns the rigidbody from that speed and the horizontal axis.
 * Coroutines started in Start run alongside: Boost recomputes the max speed from damage, Sounds
 * and Wakes follow speed, and KeepTrack watches for sinking, stranding or capsizing. Collisions
 * add damage by impact strength and play a clip through a shared audio source. Start must run
 * first, since it caches the transform, wake emitter and the two audio children these loops use.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
[RequireComponent (typeof (Rigidbody))]

public class pm : MonoBehaviour {

	public float b_MaxSpeed;
	public float b_AccelerationSpeed;
	public float b_DeAccelerationSpeed;
	public float b_rotateSpeedMin;
	public float b_DragForce;
	public float b_rotateFactor = 0.5f;
	public float TiltSpeed = 10;
	public float maxTilt = 15;
	/// <summary>
	/// Copied to rigidbody.centerOfMass only in Start, so changing it at runtime does nothing.
	/// </summary>
	public Vector3 b_centerOfMass = new Vector3(0f,-0.5f,-5);
	public float b_motorFactor;
	public Transform steeringWheel;

	Transform tr;
	int boatType;

	ParticleEmitter wakeEmitter;

	/// <summary>
	/// Degrees turned per physics step at full input; recomputed every frame in accelerateSpeed
	/// from the current speed.
	/// </summary>
	float b_rotateSpeed;
	float damagePenalty;

	/// <summary>
	/// Read only in FixedUpdate and only outside cruise and photo modes; otherwise it keeps its
	/// last value, which still drives turning and the steering wheel.
	/// </summary>
	float keyboardX;

	Vector3 eulerAngleVelocity;
	Quaternion deltaRotation;

	float tiltAngle;

	GameObject motor_snd;
	GameObject splash_snd;

	public AudioClip smallCollisionClip;
	public AudioClip moderateCollisionClip;
	public AudioClip bigCollisionClip;
	/// <summary>
	/// Static, so shared by all instances; reset in Start and incremented only for docking-mode
	/// collisions.
	/// </summary>
	[System.NonSerialized]
	public static int collisionCount = 0;

	/// <summary>
	/// Countdown for dragForce; it starts at 0, so the first update in docking or storm mode
	/// applies the wind at once, then once per second.
	/// </summary>
	float timeleft;

	#region waterTracking
	bool sinking = false;
	/// <summary>
	/// Last position seen in water, which MoveObjTo restores when the boat is stranded.
	/// </summary>
	Vector3 waterPosTrack;
	/// <summary>
	/// World height above which KeepTrack counts the boat as out of the water.
	/// </summary>
	float waterThreshold = 1.0f;
	#endregion


	// Use this for initialization
	void Start () {
		
		rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
		rigidbody.detectCollisions = true;
		rigidbody.centerOfMass = b_centerOfMass;
		tr = transform;

		wakeEmitter = Simulation._wakeObject.GetComponentInChildren<ParticleEmitter>() as ParticleEmitter;


		splash_snd = transform.Find("Audio - SeaSplash").gameObject;

		if (splash_snd == null) Debug.Log("Audio - SeaSplash not found");
		
		// Requires a BoatValues component on the same object.
		boatType = GetComponent<BoatValues>().boatType;

		motor_snd = transform.Find("Audio - Motor").gameObject; 
		if (motor_snd == null) {
			Debug.Log("Audio - Motor not found");
		}
		else if (boatType != 1) {
			motor_snd.audio.Play();
		}

		sinking = false;
		collisionCount = 0;

		// Set immediately because Boost first updates it only after its 3 second wait.
		Simulation._max_speed = b_MaxSpeed;

		waterPosTrack = tr.position;

		StartCoroutine(Boost(3.0f));
		StartCoroutine(Sounds());

		StartCoroutine(Wakes(1.0f)); // don't tie to frame rate, have constant speed
		StartCoroutine(KeepTrack(0.4f));
	}
	
	void FixedUpdate () {
		#region move
		// Speeds within 0.2 of zero leave the boat still. Inside FixedUpdate, Time.deltaTime is
		// the fixed step, so movement is in speed units per second along forward.
		if (Mathf.Abs (Simulation._current_speed) > 0.2f)
			rigidbody.MovePosition(rigidbody.position + tr.forward * Simulation._current_speed * Time.deltaTime);
		#endregion move

		#region rotate
		// Not scaled by time: each physics step turns by b_rotateSpeed times input degrees, e.g. 3
		// × 0.5 = 1.5° per step.
		eulerAngleVelocity = transform.up * b_rotateSpeed * keyboardX ;
		deltaRotation = Quaternion.Euler(eulerAngleVelocity);
		rigidbody.MoveRotation(rigidbody.rotation * deltaRotation);
		#endregion rotate

		#region drift
		if (!Simulation._mode_cruise && !Simulation._mode_photo)
		{
			keyboardX = Input.GetAxis("Horizontal");

			//banking
			tiltAngle = keyboardX * maxTilt * TiltSpeed;


			// Torque about the local forward axis banks the hull in proportion to input.
			rigidbody.AddRelativeTorque(0, 0, tiltAngle);
		}
		#endregion drift
	}

	/// <summary>
	/// Current speed rises while at or below the target and falls above it, so it hovers around the
	/// target instead of landing on it. Turning speed grows with absolute speed: with min 1 and
	/// factor 0.5, speed 4 gives 3.
	/// </summary>
	public virtual void accelerateSpeed() {
		//when button pressed 
		if (Simulation._current_speed <= Simulation._target_speed)
		{
			Simulation._current_speed += b_AccelerationSpeed * Time.deltaTime;
		}
		else 
			// when button released
		{
			Simulation._current_speed -= b_DeAccelerationSpeed * Time.deltaTime ;
		}
		b_rotateSpeed = b_rotateSpeedMin + Mathf.Abs(Simulation._current_speed) * b_rotateFactor;
		
	}
	
	/// <summary>
	/// Converts the apparent wind angle in degrees into a constant force. Up to 80 it blends X and
	/// Z, 80–100 is pure -X, then Z changes sign; past 180 the X side flips. E.g. Mag 10 at angle
	/// 40 gives X = -10·40/80 = -5 and Z = -10·41/80 = -5.125.
	/// </summary>
	public virtual void dragForce() {
		float Mag = (Weather._wind_speed * b_DragForce);
		if (Simulation._mode_storm) Mag *= 1.4f;

		float X = 0;
		float Z = 0;

		// code for wind 

		if (Weather._apparent_wind <= 180) {
			if (Weather._apparent_wind <= 80) {
				// An angle of 0 is written back to Weather as 1, so X is never zero in this band.
				if (Weather._apparent_wind == 0)
					Weather._apparent_wind = 1;
				
				X = -1.0f * Mag * Weather._apparent_wind / 80;
				Z = -1.0f * Mag * ((81 - Weather._apparent_wind) / 80f);
			} else if (Weather._apparent_wind <= 100) {
				X = -1.0f * Mag;
			} else {
				X = -1.0f * Mag * (181 - Weather._apparent_wind) / 80;
				Z = Mag * (Weather._apparent_wind - 100) / 80;
			}
			constantForce.force = new Vector3(X, 0, Z);
		} else {
			if (Weather._apparent_wind <= 260) {
				Z = Mag * (261 - Weather._apparent_wind) / 80;
				X = Mag * (Weather._apparent_wind - 180) / 80;
			} else if (Weather._apparent_wind <= 280) {
				X = Mag;
			} else {
				Z = -1.0f * Mag * (Weather._apparent_wind - 280) / 80;
				X = Mag * (361 - Weather._apparent_wind) / 80;
			}
			constantForce.force = new Vector3(X, 0, Z);
		}

	}
	void Update() {
		accelerateSpeed();

		// The wind force is refreshed at most once per second, and only in these modes; outside
		// them this code leaves constantForce as it was last set.
		if (Simulation._mode_docking || Simulation._mode_storm) {
			timeleft -= Time.deltaTime;
			if (timeleft <= 0) {
				dragForce ();
				timeleft = 1.0f;
			}
		}


		#region steering

		if (keyboardX != 0) {
			steeringWheel.Rotate(Vector3.right * b_rotateSpeed * 150 * keyboardX * Time.deltaTime, Space.World); 
		}


		if (Simulation._skipper == null)
			return;

		// Right input plays the turn clip forward.
		if (keyboardX > 0) {
			Simulation._skipper.animation["turn"].speed = 1;
			Simulation._skipper.animation.Play("turn");
		}
		
		if (keyboardX < 0) {
			// When switching from forward to reverse, jump to the clip's end so the reversed
			// playback runs back from there.
			if (Simulation._skipper.animation["turn"].speed >= 0) {
				Simulation._skipper.animation["turn"].time = Simulation._skipper.animation["turn"].length;
			}
			Simulation._skipper.animation["turn"].speed = -1;
			Simulation._skipper.animation.Play("turn");
		}
		
		// Any skipper clip stops as soon as input returns to zero.
		if ((Simulation._skipper.animation.isPlaying) && (keyboardX == 0)) {
			Simulation._skipper.animation.Stop();
		}
		#endregion steering
	}

	/// <summary>
	/// Runs every frame. Splash volume climbs 0.04 per unit of speed from 0.1. Above speed 1 the
	/// motor plays at 0.9 volume with pitch tied to speed, or pitch -1 underwater; at or below it,
	/// volume follows -speed × b_motorFactor.
	/// </summary>
	public virtual IEnumerator Sounds() {
		while (true) {
			yield return null;

			splash_snd.audio.volume = 0.1f + (Simulation._current_speed * 0.04f);

			if (Simulation._current_speed > 1.0f) {
				if (CameraUnderwater._underwater) {
					motor_snd.audio.pitch = -1.0f;
				} else {
					motor_snd.audio.pitch = Simulation._current_speed * b_motorFactor;
				}
				motor_snd.audio.volume = 0.9f;
			} else {
				motor_snd.audio.pitch = 1.0f;
				motor_snd.audio.volume = -1 * Simulation._current_speed * b_motorFactor;
			}
		}
	}

	/// <summary>
	/// Checks once per second. Above speed 1 it enables the wake and sets particle energy from the
	/// speed, e.g. speed 5 gives 4–5; otherwise it starts a disableWake check.
	/// </summary>
	public virtual IEnumerator Wakes(float waitTime) {
		while (true) {
			yield return new WaitForSeconds(1);
			if (Simulation._current_speed > 1) {
				if (!Simulation._wakeObject.active) {
					Simulation._wakeObject.SetActiveRecursively(true);
				}
				wakeEmitter.maxEnergy = Simulation._current_speed;
				wakeEmitter.minEnergy = wakeEmitter.maxEnergy - 1;
			}
			else {
				StartCoroutine(disableWake());
			}
		}
	}

	/// <summary>
	/// Turns the wake off only if the speed is still 1 or below six seconds later.
	/// </summary>
	public virtual IEnumerator disableWake() {
		yield return new WaitForSeconds(6.0f);
		if (Simulation._current_speed <= 1) {
			wakeEmitter.maxEnergy = 0;
			wakeEmitter.minEnergy = 0;
			Simulation._wakeObject.SetActiveRecursively(false);
		}
	}

	/// <summary>
	/// Every waitTime seconds the max speed becomes b_MaxSpeed minus (547 + damage) × 0.007, so
	/// each damage unit costs 0.007 speed; boat type 1 also adds the weather boost.
	/// </summary>
	public virtual IEnumerator Boost(float waitTime) {
		while (true) {
			yield return new WaitForSeconds(waitTime);
			damagePenalty = (547 + Simulation._player_damage) * 0.007f;
			Simulation._max_speed = b_MaxSpeed - damagePenalty;
			if (boatType == 1) {
				Simulation._max_speed += Weather._weather_boost;
			}
		}

	}

	/// <summary>
	/// The sinking flag lets the body run once per instance: gravity on, speed and throttle zeroed,
	/// a cost of 200 + 20 × reputation (reputation 5 costs 300) taken from money but not below 0,
	/// and after 8 seconds the boat is sent to the nearest yard.
	/// </summary>
	public virtual IEnumerator Sinking() {
		if (!sinking) {
			sinking = true;
			rigidbody.useGravity = true;
			Simulation._current_speed = 0;
			Simulation._target_speed = 0;
			Vector3 throttleAngles = Simulation._throttleHandle.transform.localEulerAngles;
			throttleAngles.z = 0;
			Simulation._throttleHandle.transform.localEulerAngles = throttleAngles;
			ThrottleHandler.throttleIndicator = 0;

			int cost = 200 + Simulation._player_reputation*20;
			Simulation.PopUp_inst.StartCoroutine(Simulation.PopUp_inst.Show_Immediate(string.Format(StartGame.str_sinking, cost)));
			int money = int.Parse(Simulation._player_money) - cost;
			if (money < 0) {
				money = 0;
			}
			Simulation.Functions_inst.StartCoroutine(Simulation.Functions_inst.setMoney(money));

			yield return new WaitForSeconds(8.0f);

			PortServiceAreaController ServiceArea_inst = FindObjectOfType(typeof(PortServiceAreaController)) as PortServiceAreaController;
			ServiceArea_inst.StartCoroutine(ServiceArea_inst.GoNearestYard());
		}
	}


	/// <summary>
	/// Polls every waitTime seconds. When damage is 0 or more it starts Sinking and ends. Otherwise
	/// it records the position while in water, or treats a high position or a Z roll between 100
	/// and 250 degrees as stranded or capsized.
	/// </summary>
	public virtual IEnumerator KeepTrack(float waitTime) {
		while(true) {
			yield return new WaitForSeconds(waitTime);

			if (Simulation._player_damage >= 0) {
				StartCoroutine(Sinking());
				yield break;
			}

			//on land or capsized
			if (tr.position.y > waterThreshold || (tr.eulerAngles.z > 100 && tr.eulerAngles.z < 250)) {
				// A one second grace period lets brief rolls or jumps settle before anything is
				// done.
				yield return new WaitForSeconds(1.0f);
				if (tr.position.y >= waterThreshold || (tr.eulerAngles.z >= 100 && tr.eulerAngles.z <= 250)) {
					if (tr.position.y > waterThreshold) {
						RaycastHit hit;
						// A boat that is high but more than 3 units above whatever lies below
						// counts as still airborne, and the check restarts.
						Physics.Raycast(transform.position, -Vector3.up, out hit, 100);
						if (hit.distance > 3)
							continue;
					}
					// Stops the boat, zeroes the throttle handle and warns the player before three
					// more one-second checks.
					Simulation._target_speed = 0;
					Simulation._current_speed = 0;
					Vector3 throttleAngles = Simulation._throttleHandle.transform.localEulerAngles;
					throttleAngles.z = 0;
					Simulation._throttleHandle.transform.localEulerAngles = throttleAngles;
					ThrottleHandler.throttleIndicator = 0;
					Simulation.Messages_inst.AddMessage(StartGame.str_backToWater);
					yield return new WaitForSeconds(1.0f);
					if (tr.position.y >= waterThreshold || (tr.eulerAngles.z >= 100 && tr.eulerAngles.z <= 250)) {
						yield return new WaitForSeconds(1.0f);
						if (tr.position.y >= waterThreshold || (tr.eulerAngles.z >= 100 && tr.eulerAngles.z <= 250)) {
							yield return new WaitForSeconds(1.0f);
							if (tr.position.y >= waterThreshold || (tr.eulerAngles.z >= 100 && tr.eulerAngles.z <= 250)) {
								// After about four seconds out, a high boat is moved back to its
								// last in-water position over 1.5 s; otherwise a capsized one is
								// rolled upright over 1 s.
								if (tr.position.y > waterThreshold) {
									StartCoroutine(MoveObjTo(waterPosTrack, 1.5f));
								}
								else if (tr.eulerAngles.z > 100 && tr.eulerAngles.z < 250) {
									StartCoroutine(RotateObjTo(0.0f, 1.0f));
								}
							}
						}
					}
				}

				//in water
			} else {
				waterPosTrack = tr.position;
			}
		}
	}

	/// <summary>
	/// Lerps from the current position to dest over time seconds; Vector3.Lerp clamps t past 1, so
	/// the move ends exactly on dest. The collider is a trigger during the move, so it passes
	/// through geometry.
	/// </summary>
	public virtual IEnumerator MoveObjTo(Vector3 dest, float time) {
		Vector3 pointA = tr.position;	
		float t = 0.0f;
		collider.isTrigger = true;
		while(t < 1) {
			t += Time.deltaTime / time;
			tr.position = Vector3.Lerp(pointA, dest, t);
			yield return null;
		}
		collider.isTrigger = false;
	}

	/// <summary>
	/// Lerps the raw local Z angle, so a roll of 200 runs down through 100 to 0 rather than up to
	/// 360.
	/// </summary>
	public virtual IEnumerator RotateObjTo(float dest, float time) {
		float pointA = tr.localEulerAngles.z;
		float t = 0.0f;
		while(t < 1) {
			t += Time.deltaTime / time;
			float angle = Mathf.Lerp(pointA, dest, t);
			Vector3 angles = tr.localEulerAngles;
			angles.z = angle;
			tr.localEulerAngles = angles;
			
			yield return null;
		}
	}

	/// <summary>
	/// Runs as a coroutine so it can wait for the HUD collision effect before counting. Hits with
	/// the camera, with rigidbodies outside layer 20, or in port mode do nothing.
	/// </summary>
	public virtual IEnumerator OnCollisionEnter (Collision collision) {

		if (collision.gameObject.name == "Camera")
			yield break;

		if (collision.gameObject.rigidbody != null && collision.gameObject.layer != 20) {
			yield break;
		}
		if (Simulation._mode_port) {
			yield break;
		}

		Debug.Log(collision.transform.name + "  " + rigidbody.velocity.magnitude);
		// Squared relative speed: above 4 means faster than 2, and above 2 means faster than about
		// 1.41.
		if (collision.relativeVelocity.sqrMagnitude > 4) {
			CollisionSound(bigCollisionClip, tr.position);
			Simulation._player_damage = Simulation.Functions_inst.playerDamage( 30 );
		} else if (collision.relativeVelocity.sqrMagnitude > 2) {
			CollisionSound(moderateCollisionClip, tr.position);
			Simulation._player_damage = Simulation.Functions_inst.playerDamage( 20 );
		} else {
			CollisionSound(smallCollisionClip, tr.position);	
			Simulation._player_damage = Simulation.Functions_inst.playerDamage( 12 );
		}

		yield return Simulation.HUDTop_inst.StartCoroutine(Simulation.HUDTop_inst.CollideOn());
		// collisionCount grows only after the HUD effect finishes, and only in docking mode.
		if (Simulation._mode_docking)
			collisionCount ++;
		
	}
	
	/// <summary>
	/// All hits share one audio source, so a new clip replaces one that is still playing.
	/// </summary>
	public virtual void CollisionSound (AudioClip clip, Vector3 position) {
			Simulation._collision_snd.transform.position = position;
			AudioSource sound = Simulation._collision_snd.GetComponent<AudioSource>();
			sound.clip = clip;
			sound.Play();
	}
}
