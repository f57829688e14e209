/*
 * Floats and drives a Unity rigidbody boat, and keeps it in step with static game state held in
 * Simulation, Weather and the HUD classes. OnEnable sets up the rigidbody, finds the ocean, wake
 * and audio objects, copies top speed and drag force into Simulation, and starts the timed loops
 * for boost, sound, position tracking, speed needle and wakes. Each frame Update ramps
 * Simulation._current_speed toward _target_speed. FixedUpdate then uses that speed as propeller
 * thrust, alongside buoyancy, water drag and rudder torque. KeepTrack starts Sinking once damage
 * reaches zero or more, and it returns a boat that stays out of the water or capsized to its last
 * good position. Collisions raise damage through Simulation.Functions_inst.
 */
using System;
using Boo.Lang.Runtime;

[UnityEngine.RequireComponent(typeof(UnityEngine.Rigidbody))]
[System.Serializable]
public class MoveBoat : UnityEngine.MonoBehaviour
{

	/// <summary>
	/// Base top speed. Every few seconds Boost rebuilds Simulation._max_speed from it, lowering it
	/// for damage or, for boatType 1, raising it by the weather boost.
	/// </summary>
	public float b_MaxSpeed;

	public float b_AccelerationSpeed;

	public float b_DeAccelerationSpeed;

	/// <summary>
	/// Copied into Simulation._drag_force in OnEnable, and dragForce scales the wind push from that
	/// copy.
	/// </summary>
	public float b_DragForce;

	public int mass = 3000;

	public float engineForce = 10000f;

	/// <summary>
	/// Scales yaw torque in FixedUpdate, which also grows with the square of forward velocity.
	/// </summary>
	public int rudder = 40;

	/// <summary>
	/// Degrees the thrust direction swings at full steering input. FixedUpdate converts it to
	/// radians.
	/// </summary>
	public int propellerTurningAngle = 20;

	/// <summary>
	/// Per-axis coefficients in the boat's local axes (x sideways, y vertical, z forward). The
	/// small z value lets the hull move forward much more easily than sideways.
	/// </summary>
	public UnityEngine.Vector3 drag = new UnityEngine.Vector3(6f,4f,0.2f);

	public float angularDrag = 0.8f;

	/// <summary>
	/// Hull box dimensions. They set how much of the hull is submerged, where buoyancy and thrust
	/// act, and how deep drag acts.
	/// </summary>
	public UnityEngine.Vector3 size = new UnityEngine.Vector3(3,3,10);

	/// <summary>
	/// With mag 1, full immersion lifts volume times gravity against mass times gravity. With 3000
	/// and 9000 the hull settles near percentUnderWater 1/3, where both are equal.
	/// </summary>
	public int volume = 9000;

	public UnityEngine.Vector3 b_centerOfMass = new UnityEngine.Vector3(0,-0.5f,0);

	public float b_speed_factor = 1f;

	public float b_motorFactor;

	public string heroAnimStand;

	public string heroAnimDrive;

	public float camFollowDistance;

	public float camSkipperDistance;

	public UnityEngine.Transform steeringWheel;

	public UnityEngine.ParticleSystem wakeLeft;

	public UnityEngine.ParticleSystem wakeRight;

	public UnityEngine.AudioClip gaspClip;

	[System.NonSerialized]
	public static int collisionCount;

	private UnityEngine.Transform tr;

	private int boatType;

	private UnityEngine.ParticleEmitter wakeEmitter;

	private float damagePenalty;

	private float keyboardX;

	private UnityEngine.GameObject motor_snd;

	private UnityEngine.GameObject splash_snd;

	private bool sinking;

	private float rpmPitch;

	private Ocean waterSurface;

	private float waterLevel;

	private UnityEngine.Vector3 propellerPosGlobal;

	private UnityEngine.Vector3 propellerDir;

	private float distanceFromWaterLevel;

	private UnityEngine.Vector3 buoyancyPos;

	private UnityEngine.Vector3 buoyancyPos1;

	private UnityEngine.Vector3 buoyancyPos2;

	private float underWater;

	private UnityEngine.Vector3 propellerPos;

	private float steeringAngle;

	private UnityEngine.Vector3 dragDirection;

	private UnityEngine.Vector3 dragForces;

	private float depth;

	private UnityEngine.Vector3 dragAttackPosition;

	private float forwardVelo;

	/// <summary>
	/// Three sine terms move the buoyancy point to rock the hull. waveFreq1 defaults to 0, so its
	/// terms stay sin(0) = 0 unless it is set.
	/// </summary>
	public float waveFreq1;

	public float waveXMotion1 = 0.08f;

	public float waveYMotion1 = 0.015f;

	public float waveFreq2 = 1.3f;

	public float waveXMotion2 = 0.025f;

	public float waveYMotion2 = 0.1f;

	public float waveFreq3 = 0.3f;

	public float waveXMotion3 = 0.125f;

	public float waveYMotion3 = 0.03f;

	public float mag = 1f;

	/// <summary>
	/// Drag multiplier at full immersion: 1 + percentUnderWater * 7 gives 1 clear of the water, 4.5
	/// half under and 8 fully under.
	/// </summary>
	public int waterDragFactor = 8;

	/// <summary>
	/// Fraction of hull height below the local water surface, clamped to 0..1.
	/// </summary>
	public float percentUnderWater;

	public virtual void OnEnable()
	{
		rigidbody.interpolation = UnityEngine.RigidbodyInterpolation.None;
		rigidbody.mass = (float)mass;
		rigidbody.useGravity = true;
		rigidbody.detectCollisions = true;
		rigidbody.angularDrag = angularDrag;
		rigidbody.centerOfMass = b_centerOfMass;
		tr = transform;
		waterSurface = Simulation._water.GetComponent<Ocean>();
		if (waterSurface == null)
		{
			UnityEngine.Debug.Log("Ocean not found!");
		}
		Simulation._wakeObject.SetActiveRecursively(true);
		wakeEmitter = Simulation._wakeObject.GetComponentInChildren<UnityEngine.ParticleEmitter>() as UnityEngine.ParticleEmitter;
		boatType = GetComponent<BoatValues>().boatType;
		splash_snd = transform.Find("Audio - SeaSplash").gameObject;
		if (splash_snd == null)
		{
			UnityEngine.Debug.Log("Audio - SeaSplash not found");
		}
		// Audio starts silent, and the Sounds coroutine sets real volumes from the next frame.
		splash_snd.audio.volume = 0f;
		motor_snd = transform.Find("Audio - Motor").gameObject;
		if (motor_snd == null)
		{
			UnityEngine.Debug.Log("Audio - Motor not found");
		}
		else
		{
			motor_snd.audio.volume = 0f;
			motor_snd.audio.Play();
			// Stopping the motor clip right after starting it means Sounds leaves its pitch alone,
			// since it skips pitch updates while the clip is not playing.
			if (Simulation._boat_type == 1 && Simulation._mode_sailing)
			{
				motor_snd.audio.Stop();
			}
		}
		sinking = false;
		MoveBoat.collisionCount = 0;
		Simulation._max_speed = b_MaxSpeed;
		Simulation._drag_force = b_DragForce;
		// Seeds the last known water position so KeepTrack has a target before its first good
		// sample.
		Simulation._waterPosTrack1 = tr.position;
		// The loops are started by name so Sinking can restart KeepTrack the same way. Each number
		// is that loop's wait interval; Sounds ignores its interval and runs every frame.
		StartCoroutine("Boost", 3f);
		StartCoroutine("Sounds", 0f);
		StartCoroutine("KeepTrack", 1f);
		StartCoroutine("SpeedNeedle", 0.05f);
		StartCoroutine("Wakes", 0.8f);
	}

	public virtual void FixedUpdate()
	{
		// While sinking, this script adds no buoyancy, thrust or drag, so gravity takes the hull
		// down.
		if (sinking)
		{
			return;
		}
		keyboardX = 0f;
		keyboardX = UnityEngine.Input.GetAxis("Horizontal");
		waterLevel = waterSurface.GetWaterHeightAtLocation(tr.position.x, tr.position.z);
		distanceFromWaterLevel = tr.position.y - waterLevel;
		// With size.y 3, a centre 1.5 above the water gives 0, at the water 0.5, and 1.5 below
		// gives 1.
		percentUnderWater = UnityEngine.Mathf.Clamp01((0f - distanceFromWaterLevel + 0.5f * size.y) / size.y);
		// tr.right.y and tr.forward.y measure how far the local axes tilt upward, so the point
		// moves toward the low side. With the bow up by forward.y 0.1 and size.z 10, it sits 0.5
		// toward the stern, where lift levels the hull.
		buoyancyPos = tr.TransformPoint(-new UnityEngine.Vector3(tr.right.y * size.x * 0.5f, 0f, tr.forward.y * size.z * 0.5f));
		buoyancyPos.x += waveXMotion1 * UnityEngine.Mathf.Sin(waveFreq1 * UnityEngine.Time.time) + waveXMotion2 * UnityEngine.Mathf.Sin(waveFreq2 * UnityEngine.Time.time) + waveXMotion3 * UnityEngine.Mathf.Sin(waveFreq3 * UnityEngine.Time.time);
		// The waveY terms shift world z, not height.
		buoyancyPos.z += waveYMotion1 * UnityEngine.Mathf.Sin(waveFreq1 * UnityEngine.Time.time) + waveYMotion2 * UnityEngine.Mathf.Sin(waveFreq2 * UnityEngine.Time.time) + waveYMotion3 * UnityEngine.Mathf.Sin(waveFreq3 * UnityEngine.Time.time);
		rigidbody.AddForceAtPosition(-(float)volume * percentUnderWater * mag * UnityEngine.Physics.gravity, buoyancyPos);
		// Bottom rear of the hull box: (0, -1.5, -5) with the default size.
		propellerPos = new UnityEngine.Vector3(0f, (0f - size.y) * 0.5f, (0f - size.z) * 0.5f);
		propellerPosGlobal = tr.TransformPoint(propellerPos);
		// Thrust applies only while the propeller is below the local water height, so a stern
		// lifted clear of a wave gets no push.
		if (!(propellerPosGlobal.y >= waterLevel))
		{
			// 0.017453292 is pi/180. Full input 1 with 20 degrees gives about 0.349 rad.
			steeringAngle = keyboardX * (float)propellerTurningAngle * 0.017453292f;
			propellerDir = tr.forward * UnityEngine.Mathf.Cos(steeringAngle) - tr.right * UnityEngine.Mathf.Sin(steeringAngle);
			// Thrust scales with the throttle-driven Simulation._current_speed, not with measured
			// velocity, so a negative value pushes astern.
			rigidbody.AddForceAtPosition(propellerDir * Simulation._current_speed * engineForce, propellerPosGlobal);
		}
		// Velocity in local axes lets each axis take its own drag coefficient.
		dragDirection = tr.InverseTransformDirection(rigidbody.velocity);
		dragForces = -UnityEngine.Vector3.Scale(dragDirection, drag);
		// Depth of the hull below its centre for the current tilt: 1.5 when level with the default
		// size, up to 5 when the nose points straight down.
		depth = UnityEngine.Mathf.Abs(tr.forward.y) * size.z * 0.5f + UnityEngine.Mathf.Abs(tr.up.y) * size.y * 0.5f;
		dragAttackPosition = new UnityEngine.Vector3(tr.position.x, waterLevel - depth, tr.position.z);
		// Local velocity times speed makes this drag grow with the square of speed, and the
		// immersion factor raises it further.
		rigidbody.AddForceAtPosition(tr.TransformDirection(dragForces) * rigidbody.velocity.magnitude * (1f + percentUnderWater * (float)(waterDragFactor - 1)), dragAttackPosition);
		// Adds a second, linear drag term at the centre of mass: 500 times the per-axis drag.
		rigidbody.AddForce(tr.TransformDirection(dragForces) * 500f);
		forwardVelo = UnityEngine.Vector3.Dot(rigidbody.velocity, tr.forward);
		// Torque grows with forward velocity squared, so steering has no effect at rest, and for
		// the same input the boat turns the same way when reversing.
		rigidbody.AddTorque(tr.up * forwardVelo * forwardVelo * (float)rudder * keyboardX);
	}

	public virtual void OnDisable()
	{
		// Resets run only while Simulation._boat is set. Zeroed speeds make a re-enabled boat
		// start from rest.
		if (!(Simulation._boat == null))
		{
			StopAllCoroutines();
			Simulation._current_speed = 0f;
			Simulation._target_speed = 0f;
			wakeLeft.emissionRate = 0f;
			wakeRight.emissionRate = 0f;
			wakeEmitter.maxEnergy = 0f;
			wakeEmitter.minEnergy = 0f;
			splash_snd.audio.volume = 0f;
			motor_snd.audio.volume = 0f;
		}
	}

	public virtual void accelerateSpeed()
	{
		// Moves one step per frame with no snap to the target, so the speed hovers within one step
		// of it. For example, 2 per second at deltaTime 0.02 is a step of 0.04.
		if (!(Simulation._current_speed > Simulation._target_speed))
		{
			Simulation._current_speed += b_AccelerationSpeed * UnityEngine.Time.deltaTime;
		}
		else
		{
			Simulation._current_speed -= b_DeAccelerationSpeed * UnityEngine.Time.deltaTime;
		}
	}

	public virtual void dragForce()
	{
		float x = 0f;
		float z = 0f;
		// Maps apparent wind in degrees to a world-space push that stays in the ConstantForce
		// component. For example, wind 40 with drag force 100 gives x = -50 and z = -51.25.
		if (Weather._apparent_wind <= 180f)
		{
			if (Weather._apparent_wind <= 80f)
			{
				if (Weather._apparent_wind == 0f)
				{
					// A wind of exactly 0 is written back to the shared Weather value as 1, which
					// gives x = -1.25 and z = -100.
					Weather._apparent_wind = 1;
				}
				x = (0f - Simulation._drag_force) * Weather._apparent_wind / 80f;
				z = (0f - Simulation._drag_force) * (81f - Weather._apparent_wind) / 80f;
			}
			else if (Weather._apparent_wind <= 100f)
			{
				// From 80 to 100 degrees the push is fully sideways, with no z part.
				x = (0f - Simulation._drag_force);
			}
			else
			{
				x = (0f - Simulation._drag_force) * (181f - Weather._apparent_wind) / 80f;
				z = Simulation._drag_force * (Weather._apparent_wind - 100f) / 80f;
			}
			constantForce.force = new UnityEngine.Vector3(x, 0f, z);
		}
		else
		{
			// The 180 to 360 range mirrors the first half, with x turned positive.
			if (Weather._apparent_wind <= 260f)
			{
				z = Simulation._drag_force * (261f - Weather._apparent_wind) / 80f;
				x = Simulation._drag_force * (Weather._apparent_wind - 180f) / 80f;
			}
			else if (Weather._apparent_wind <= 280f)
			{
				x = Simulation._drag_force;
			}
			else
			{
				z = (0f - Simulation._drag_force) * (Weather._apparent_wind - 280f) / 80f;
				x = Simulation._drag_force * (361f - Weather._apparent_wind) / 80f;
			}
			constantForce.force = new UnityEngine.Vector3(x, 0f, z);
		}
	}

	public virtual void Update()
	{
		accelerateSpeed();
		// Cleared every frame, then set again if x or z leaves the range -2400 to 4400.
		HUD_top._outOfBounds = false;
		if (tr.position.x > 4400f || tr.position.x < -2400f)
		{
			HUD_top._outOfBounds = true;
		}
		if (tr.position.z > 4400f || tr.position.z < -2400f)
		{
			HUD_top._outOfBounds = true;
		}
		if (Simulation._b_anchor != 0 || Simulation._mode_storm)
		{
			// The wind push is recomputed only every 25th frame while anchored or in a storm, and
			// this method does not clear it otherwise.
			if (UnityEngine.Time.frameCount % 25 == 0)
			{
				dragForce();
			}
		}
		if (keyboardX != 0f)
		{
			// Turns the wheel at 150 degrees per second at full input, about its local x axis.
			steeringWheel.Rotate(UnityEngine.Vector3.right * 150f * keyboardX * UnityEngine.Time.deltaTime, UnityEngine.Space.Self);
		}
	}

	public virtual System.Collections.IEnumerator Sounds(float waittime)
	{
		while (true)
		{
			yield return null;
			float speed = UnityEngine.Mathf.Abs(Simulation._current_speed);
			float fov = Simulation._camera_inner.fieldOfView;
			// Camera index below 2 uses fixed volumes. Otherwise the field of view sets them: at
			// fov 60 the motor plays at 0.25 and the splash at 0.04 + 0.015 * speed.
			if (Simulation._cameraIndex < 2)
			{
				splash_snd.audio.volume = 0.04f * speed;
				motor_snd.audio.volume = 0.45f;
			}
			else
			{
				splash_snd.audio.volume = 0.04f + (1.1f - fov * 0.01f) * speed * 0.03f;
				motor_snd.audio.volume = 0.55f - fov * 0.005f;
			}
			splash_snd.audio.pitch = 0.6f + speed * 0.016f;
			if (!motor_snd.audio.isPlaying)
			{
				continue;
			}
			// At speed 2.2 or less the motor pitch falls by 0.07 per second, stopping once it
			// reaches or passes zero.
			if (!(speed > 2.2f))
			{
				if (!(motor_snd.audio.pitch <= 0f))
				{
					motor_snd.audio.pitch = motor_snd.audio.pitch - 0.07f * UnityEngine.Time.deltaTime;
				}
				continue;
			}
			if (CameraUnderwater._underwater)
			{
				// Underwater the motor uses a negative pitch, which plays the clip backwards.
				motor_snd.audio.pitch = -0.5f;
			}
			else
			{
				motor_snd.audio.pitch = 0.4f + speed * b_motorFactor;
			}
		}
	}

	public virtual System.Collections.IEnumerator Wakes(float waitTime)
	{
		while (true)
		{
			yield return new UnityEngine.WaitForSeconds(waitTime);
			float wake_energy = UnityEngine.Mathf.Abs(Simulation._current_speed);
			// While slow, each interval starts another disableWake, which checks again after 4
			// seconds.
			if (!(wake_energy > 2f))
			{
				StartCoroutine_Auto(disableWake());
			}
			else
			{
				if (!Simulation._wakeObject.active)
				{
					Simulation._wakeObject.SetActiveRecursively(true);
					wakeEmitter.emit = true;
				}
				// Speed 6 gives energies 4 and 3. Speed 12 is clamped to 8, with a minimum of 7.
				wakeEmitter.maxEnergy = wake_energy - 2f;
				wakeEmitter.maxEnergy = UnityEngine.Mathf.Clamp(wakeEmitter.maxEnergy, 0f, 8f);
				wakeEmitter.minEnergy = wakeEmitter.maxEnergy - 1f;
			}
			if (!(wake_energy > 5f))
			{
				wakeLeft.emissionRate = 0f;
				wakeRight.emissionRate = 0f;
			}
			else
			{
				// The side wakes start only above speed 5, at 3 times speed: speed 10 emits 30.
				wakeLeft.emissionRate = 3f * wake_energy;
				wakeRight.emissionRate = wakeLeft.emissionRate;
			}
		}
	}

	public virtual System.Collections.IEnumerator disableWake()
	{
		yield return new UnityEngine.WaitForSeconds(4f);
		// The second check keeps the wake if the boat picked up speed during the wait.
		if (!(UnityEngine.Mathf.Abs(Simulation._current_speed) > 2f) && Simulation._wakeObject.active)
		{
			wakeEmitter.maxEnergy = 0f;
			wakeEmitter.minEnergy = 0f;
			wakeLeft.emissionRate = 0f;
			wakeRight.emissionRate = 0f;
			Simulation._wakeObject.SetActiveRecursively(false);
		}
	}

	public virtual System.Collections.IEnumerator Boost(float waitTime)
	{
		while (true)
		{
			yield return new UnityEngine.WaitForSeconds(waitTime);
			// Damage lowers the top speed: damage -547 gives a penalty of 0, and damage -47 gives
			// (547 - 47) * 0.008 = 4. For boatType 1 the weather boost is used instead.
			damagePenalty = (547f + (float)Simulation._player_damage) * 0.008f;
			Simulation._max_speed = b_MaxSpeed - damagePenalty;
			// For boatType 1 this replaces the damage penalty entirely.
			if (boatType == 1)
			{
				Simulation._max_speed = b_MaxSpeed + Weather._weather_boost;
			}
		}
	}

	public virtual System.Collections.IEnumerator Sinking()
	{
		// The flag stops a second Sinking from running while one is in progress.
		if (sinking)
		{
			yield break;
		}
		sinking = true;
		Simulation._current_speed = 0f;
		Simulation._target_speed = 0f;
		UnityEngine.Vector3 throttleAngles = Simulation._throttleHandle.transform.localEulerAngles;
		throttleAngles.z = 0f;
		Simulation._throttleHandle.transform.localEulerAngles = throttleAngles;
		ThrottleHandler.throttleIndicator = 0;
		Simulation._b_anchor = 0;
		Simulation._b_dive = 0;
		Simulation._b_radar = 0;
		Simulation._mode_sailing = true;
		if (Simulation._mode_docking)
		{
			Simulation.DockingMode_inst.buttonAnchorOff();
		}
		if (Simulation._tourist != null)
		{
			Simulation.Functions_inst.destroyPassenger();
		}
		if (Simulation._player_time_remaining != -999)
		{
			Simulation.Countdown_inst.TimeExpired(string.Empty);
		}
		// For example, reputation 10 costs 1200.
		int cost = 1000 + Simulation._player_reputation * 20;
		string costStr = RuntimeServices.op_Addition(cost, StartGame.moneySymbol);
		Simulation.PopUp_inst.StartCoroutine_Auto(Simulation.PopUp_inst.Show_Immediate(string.Format(StartGame.str_sinking, costStr)));
		// Money is kept as a string, and int.Parse throws if it is not a whole number.
		int money = int.Parse(Simulation._player_money) - cost;
		Simulation.Functions_inst.StartCoroutine_Auto(Simulation.Functions_inst.setMoney(money));
		yield return new UnityEngine.WaitForSeconds(8f);
		// If the money goes negative, sinking is cleared but there is no tow and KeepTrack is not
		// restarted here.
		if (money < 0)
		{
			sinking = false;
			yield break;
		}
		// Fade out, then tow to the nearest yard, and only then resume tracking.
		Simulation.Fader_inst.StartCoroutine_Auto(Simulation.Fader_inst.FadeInSlowly());
		yield return new UnityEngine.WaitForSeconds(2f);
		PortServiceAreaController serviceArea = UnityEngine.Object.FindObjectOfType(typeof(PortServiceAreaController)) as PortServiceAreaController;
		serviceArea.StartCoroutine_Auto(serviceArea.GoNearestYard());
		yield return new UnityEngine.WaitForSeconds(2f);
		sinking = false;
		StartCoroutine("KeepTrack", 1f);
	}

	public virtual System.Collections.IEnumerator KeepTrack(float waitTime)
	{
		// Counts consecutive bad checks. With a one-second wait the warning comes on the second
		// bad check and the reset on the third.
		int inactiveTimes = -1;
		while (true)
		{
			yield return new UnityEngine.WaitForSeconds(waitTime);
			// Sinking starts once damage reaches zero or more. This loop then ends; Sinking restarts
			// it after the tow.
			if (Simulation._player_damage >= 0)
			{
				StartCoroutine_Auto(Sinking());
				yield break;
			}
			if (inactiveTimes > 2)
			{
				Simulation.Messages_inst.AddMessage(StartGame.str_resetPosition);
			}
			inactiveTimes++;
			// A bad state is more than 0.3 above the water, or a roll between 100 and 250 degrees,
			// which is capsized.
			if (distanceFromWaterLevel > 0.3f || (!(tr.eulerAngles.z <= 100f) && !(tr.eulerAngles.z >= 250f)))
			{
				if (inactiveTimes == 1)
				{
					if (!(distanceFromWaterLevel <= 0.3f))
					{
						int layerMask = 1 << UnityEngine.LayerMask.NameToLayer("Default");
						UnityEngine.RaycastHit hit = default(UnityEngine.RaycastHit);
						// Casts down from height 10 for 20 units. A hit within 10 means solid
						// ground at height 0 or above, and a distance of 0 means nothing was hit.
						UnityEngine.Physics.Raycast(new UnityEngine.Vector3(tr.position.x, 10f, tr.position.z), -UnityEngine.Vector3.up, out hit, 20f, layerMask);
						if (hit.distance != 0f)
						{
							UnityEngine.Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("@@ KEEPTRACK: ", hit.distance), "  "), hit.transform.name));
						}
						if (hit.distance > 10f || hit.distance == 0f)
						{
							// With no ground under the boat, it is treated as a jump off a wave,
							// and counting restarts.
							inactiveTimes = -1;
							continue;
						}
					}
					Simulation.Messages_inst.AddMessage(string.Format(StartGame.str_backToWater, "1"));
				}
				// On the third bad check the throttle is zeroed, then the boat is either slid back
				// to the last good position or turned upright.
				if (inactiveTimes == 2)
				{
					inactiveTimes = -1;
					Simulation._target_speed = 0f;
					Simulation._current_speed = 0f;
					UnityEngine.Vector3 throttleAngles = Simulation._throttleHandle.transform.localEulerAngles;
					throttleAngles.z = 0f;
					Simulation._throttleHandle.transform.localEulerAngles = throttleAngles;
					ThrottleHandler.throttleIndicator = 0;
					if (!(distanceFromWaterLevel <= 0.3f))
					{
						StartCoroutine_Auto(MoveObjTo(Simulation._waterPosTrack1, 1.5f));
					}
					else if (!(tr.eulerAngles.z <= 100f) && !(tr.eulerAngles.z >= 250f))
					{
						StartCoroutine_Auto(RotateObjTo(0f, 1f));
					}
				}
			}
			else
			{
				inactiveTimes = -1;
				// Keeps a two-deep history of positions that are afloat and upright. MoveObjTo
				// aims at the newer one.
				Simulation._waterPosTrack2 = Simulation._waterPosTrack1;
				Simulation._waterPosTrack1 = tr.position;
			}
		}
	}

	public virtual System.Collections.IEnumerator MoveObjTo(UnityEngine.Vector3 dest, float time)
	{
		UnityEngine.Vector3 pointA = tr.position;
		float t = 0f;
		// The collider is a trigger during the slide so the hull passes through obstacles, and it
		// is restored afterward.
		collider.isTrigger = true;
		while (t < 1f)
		{
			// Mathf.Lerp clamps t, so overshooting 1 on the last frame lands exactly on dest.
			t += UnityEngine.Time.deltaTime / time;
			tr.position = UnityEngine.Vector3.Lerp(pointA, dest, t);
			yield return null;
		}
		collider.isTrigger = false;
	}

	public virtual System.Collections.IEnumerator RotateObjTo(float dest, float time)
	{
		float pointA = tr.localEulerAngles.z;
		float t = 0f;
		while (t < 1f)
		{
			t += UnityEngine.Time.deltaTime / time;
			// Plain Lerp is not angle-aware: from 200 the roll sweeps down through 100 to 0
			// instead of up to 360.
			float z = UnityEngine.Mathf.Lerp(pointA, dest, t);
			UnityEngine.Vector3 rotValues = tr.localEulerAngles;
			rotValues.z = z;
			tr.localEulerAngles = rotValues;
			yield return null;
		}
	}

	public virtual void OnCollisionEnter(UnityEngine.Collision collision)
	{
		// Contact with any object named Camera is ignored.
		if (collision.gameObject.name == "Camera")
		{
			return;
		}
		// Outside port mode only static objects or the NPC layer count. The thresholds use squared
		// relative speed: speed 2.2 gives 4.84, which is a medium crash.
		if (!Simulation._mode_port && (collision.gameObject.rigidbody == null || collision.gameObject.layer == UnityEngine.LayerMask.NameToLayer("NPC")))
		{
			UnityEngine.Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("@@ Collided: ", collision.transform.name), " vel: "), collision.relativeVelocity.sqrMagnitude));
			if (!(collision.relativeVelocity.sqrMagnitude <= 6f))
			{
				CollisionSound(Simulation._crashHard_snd, tr.position);
				StartCoroutine_Auto(ShakeCamera(0.004f));
				Simulation._player_damage = Simulation.Functions_inst.playerDamage(30);
			}
			else if (!(collision.relativeVelocity.sqrMagnitude <= 4f))
			{
				CollisionSound(Simulation._crashMedium_snd, tr.position);
				StartCoroutine_Auto(ShakeCamera(0.002f));
				Simulation._player_damage = Simulation.Functions_inst.playerDamage(20);
			}
			else if (!(collision.relativeVelocity.sqrMagnitude <= 2f))
			{
				CollisionSound(Simulation._crashLow_snd, tr.position);
				StartCoroutine_Auto(ShakeCamera(0.001f));
				Simulation._player_damage = Simulation.Functions_inst.playerDamage(12);
			}
			else
			{
				CollisionSound(Simulation._crashSoft_snd, tr.position);
				StartCoroutine_Auto(ShakeCamera(0.001f));
			}
			Simulation.HUDTop_inst.StartCoroutine_Auto(Simulation.HUDTop_inst.CollideOn());
			// The gasp plays about half the time.
			if (!(UnityEngine.Random.value <= 0.5f))
			{
				UnityEngine.AudioSource.PlayClipAtPoint(gaspClip, tr.position);
			}
			if (Simulation._mode_docking)
			{
				MoveBoat.collisionCount++;
			}
		}
	}

	public virtual void CollisionSound(UnityEngine.GameObject clip, UnityEngine.Vector3 position)
	{
		// The crash sounds are shared objects, moved to the impact point before they play.
		clip.transform.position = position;
		UnityEngine.AudioSource component = clip.GetComponent<UnityEngine.AudioSource>();
		component.Play();
	}

	public virtual System.Collections.IEnumerator ShakeCamera(float magnitude)
	{
		UnityEngine.Transform cam = UnityEngine.Camera.main.transform;
		float shakeInt = 20f;
		// The strength only nears zero, so the shake ends once it is below 0.1.
		while (shakeInt > 0.1f)
		{
			// At 60 fps the strength shrinks by about 0.83 per frame, so 20 falls below 0.1 after
			// about 29 frames.
			shakeInt -= 10f * shakeInt * UnityEngine.Time.deltaTime;
			// Adds a random offset, scaled by magnitude and current strength, to the x, y and z
			// parts of the camera rotation in turn.
			float x = cam.rotation.x + UnityEngine.Random.Range(0f - magnitude * shakeInt, magnitude * shakeInt);
			UnityEngine.Quaternion rotValues = cam.rotation;
			rotValues.x = x;
			cam.rotation = rotValues;
			float y = cam.rotation.y + UnityEngine.Random.Range(0f - magnitude * shakeInt, magnitude * shakeInt);
			rotValues = cam.rotation;
			rotValues.y = y;
			cam.rotation = rotValues;
			float z = cam.rotation.z + UnityEngine.Random.Range(0f - magnitude * shakeInt, magnitude * shakeInt);
			rotValues = cam.rotation;
			rotValues.z = z;
			cam.rotation = rotValues;
			yield return null;
		}
	}

	public virtual System.Collections.IEnumerator SpeedNeedle(float waitTime)
	{
		while (true)
		{
			yield return new UnityEngine.WaitForSeconds(waitTime);
			// The needle shows measured rigidbody speed times 30, refreshed every 0.05 seconds, so
			// it can differ from the throttle-driven speed.
			HUD_indicators.current_speed_needle = rigidbody.velocity.magnitude * 30f;
			if (!(HUD_indicators.current_speed_needle >= 0))
			{
				HUD_indicators.current_speed_needle = 0f;
			}
		}
	}
}
