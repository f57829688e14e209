/*
 * Flies a Rigidbody from input axes with pitch and roll only. Update nudges swim_Velocity by the
 * SwimUpDown axis, or eases it toward hoverVelocity when that axis is idle, then clamps it to 0–1.
 * FixedUpdate reads it to scale an upward local force and the torque. It also uses it to set how
 * fast the body is eased level.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class Test_Script2 : MonoBehaviour
{
	[NonSerialized]
	public static float max_Velocity = 7200f;

	public float max_Force;

	private float swim_Velocity;

	private float swim_Rotation;

	public float max_tail_Force;

	private float tail_Velocity;

	private float tail_Rotation;

	public float forward_Torque_Multiplier;

	public float sideways_Torque_Multiplier;

	public float turn_Velocity;

	public Test_Script2()
	{
		max_Force = 22241.107f;
		max_tail_Force = 15000f;
		forward_Torque_Multiplier = 0.5f;
		sideways_Torque_Multiplier = 0.5f;
		turn_Velocity = 1.8f;
	}

	public virtual void Start()
	{
		swim_Velocity = 0.7f;
	}

	public virtual void FixedUpdate()
	{
		Vector3 torque = default(Vector3);
		Vector3 torqueFactors = default(Vector3);
		// Vertical pitches about local x and strafe rolls about local z, reversed; no yaw, as this script has no tail.
		torqueFactors = new Vector3(Input.GetAxis("Vertical") * forward_Torque_Multiplier, 0f, (0f - Input.GetAxis("StraffeLeftRight")) * sideways_Torque_Multiplier);
		torque = torque + torqueFactors * max_Force * swim_Velocity;
		GetComponent<Rigidbody>().AddRelativeForce(Vector3.up * max_Force * swim_Velocity);
		MonoBehaviour.print(RuntimeServices.op_Addition(RuntimeServices.op_Addition(max_Force, "  "), swim_Velocity));
		if (Vector3.Angle(Vector3.up, transform.up) < 80f)
		{
			// Slerps toward a rotation that keeps only the heading, at rate
			// 2×swim_Velocity×deltaTime, so at swim 0 no levelling happens.
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, transform.rotation.eulerAngles.y, 0), Time.deltaTime * swim_Velocity * 2f);
		}
		GetComponent<Rigidbody>().AddRelativeTorque(torque);
	}

	public virtual void Update()
	{
		// Mass 1000 gives about 0.44 of max_Force to hold against gravity.
		float hoverVelocity = GetComponent<Rigidbody>().mass * Mathf.Abs(Physics.gravity.y) / max_Force;
		if (Input.GetAxis("SwimUpDown") != 0)
		{
			swim_Velocity += Input.GetAxis("SwimUpDown") * 0.001f;
		}
		else
		{
			// The Lerp factor is deltaTime² × 5: 0.02 s frames give 0.002, so easing is slow and
			// depends on frame rate.
			swim_Velocity = Mathf.Lerp(swim_Velocity, hoverVelocity, Time.deltaTime * Time.deltaTime * 5f);
		}
		if (swim_Velocity > 1f)
		{
			swim_Velocity = 1f;
		}
		else if (swim_Velocity < 0)
		{
			swim_Velocity = 0f;
		}
	}

	public virtual void Main()
	{
	}
}
