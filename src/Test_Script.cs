/*
 * Flies a Rigidbody from input axes. Update nudges swim_Velocity by the SwimUpDown axis or, with
 * no input, eases it toward hoverVelocity, clamps it to 0–1, and sets tail_Velocity from it and
 * the Horizontal axis. FixedUpdate reads both values. It pushes along local up by max_Force ×
 * swim_Velocity and adds pitch, roll and yaw torque. It also eases the body level when its up axis
 * is within 80 degrees of world up.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class Test_Script : MonoBehaviour
{
	[NonSerialized]
	public static float max_Velocity = 7200f;

	public GameObject main_GameObject;

	public GameObject tail_GameObject;

	public float max_Force;

	private float swim_Velocity;

	private float swim_Rotation;

	public float max_tail_Force;

	private float tail_Velocity;

	private float tail_Rotation;

	public float forward_Torque_Multiplier;

	public float sideways_Torque_Multiplier;

	public float turn_Velocity;

	public Test_Script()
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
		torqueFactors = new Vector3(Input.GetAxis("Vertical") * forward_Torque_Multiplier, 1f, (0f - Input.GetAxis("StraffeLeftRight")) * sideways_Torque_Multiplier);
		torque = torque + torqueFactors * max_Force * swim_Velocity;
		GetComponent<Rigidbody>().AddRelativeForce(Vector3.up * max_Force * swim_Velocity);
		MonoBehaviour.print(RuntimeServices.op_Addition(RuntimeServices.op_Addition(max_Force, "  "), swim_Velocity));
		if (Vector3.Angle(Vector3.up, transform.up) < 80f)
		{
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, transform.rotation.eulerAngles.y, 0), Time.deltaTime * swim_Velocity * 2f);
		}
		// Yaw is max_Force×swim_Velocity minus max_tail_Force×tail_Velocity, and Update sets
		// tail_Velocity so these about cancel except 1.8×15000×Horizontal, so Horizontal 1 gives
		// roughly 27000 and 0 gives almost none.
		torque = torque - Vector3.up * max_tail_Force * tail_Velocity;
		GetComponent<Rigidbody>().AddRelativeTorque(torque);
	}

	public virtual void Update()
	{
		// This is the share of max_Force that balances gravity: mass 1000 gives 1000×9.81/22241 ≈
		// 0.44.
		float hoverVelocity = GetComponent<Rigidbody>().mass * Mathf.Abs(Physics.gravity.y) / max_Force;
		float balancedTailVelocity = max_Force * swim_Velocity / max_tail_Force;
		if (Input.GetAxis("SwimUpDown") != 0)
		{
			swim_Velocity += Input.GetAxis("SwimUpDown") * 0.001f;
		}
		else
		{
			swim_Velocity = Mathf.Lerp(swim_Velocity, hoverVelocity, Time.deltaTime * Time.deltaTime * 5f);
		}
		tail_Velocity = balancedTailVelocity - turn_Velocity * Input.GetAxis("Horizontal");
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
