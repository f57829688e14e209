/*
 * Steers a Rigidbody with the mouse and drives it with W and S. Each Update, mouse X yaws and
 * rolls the body and mouse Y pitches and yaws it. Each turn is composed onto the current rotation
 * in local space, and W or S then sets velocity along the new facing.
 */
using System;
using UnityEngine;

[Serializable]
public class Test_Script3 : MonoBehaviour
{
	public Quaternion initialRot;

	public int forwardSpeed;

	public int riseSpeed;

	public int boostSpeed;

	public int fwd_AmbientSpeed;

	public int bck_AmbientSpeed;

	public int RotationSpeed;

	public int straffeSpeed;

	public float max_Force;

	public Test_Script3()
	{
		forwardSpeed = 20;
		riseSpeed = 10;
		boostSpeed = 40;
		fwd_AmbientSpeed = 20;
		bck_AmbientSpeed = -10;
		RotationSpeed = 70;
		straffeSpeed = 40;
		max_Force = 22241.107f;
	}

	public virtual void Start()
	{
		initialRot = transform.rotation;
	}

	public virtual void Update()
	{
		Quaternion turn = Quaternion.identity;
		float tilt = 0f;
		float yaw = 0f;
		Vector3 direction = Vector3.forward;
		if (Input.GetAxis("Mouse X") != 0)
		{
			tilt = Input.GetAxis("Mouse X") * (Time.deltaTime * straffeSpeed);
			yaw = Input.GetAxis("Mouse X") * (Time.deltaTime * RotationSpeed);
			// Tilt is capped to ±1 degree per frame; at Mouse X 0.5 and deltaTime 0.02, tilt is
			// 0.4 and yaw 0.7.
			tilt = Mathf.Clamp(tilt, -1f, 1f);
			turn.eulerAngles = new Vector3(0f, yaw, (0f - tilt));
			GetComponent<Rigidbody>().rotation = GetComponent<Rigidbody>().rotation * turn;
		}
		if (Input.GetAxis("Mouse Y") != 0)
		{
			// The pitch rate doubles straffeSpeed, 80 degrees per second per axis unit before the
			// clamp.
			tilt = Input.GetAxis("Mouse Y") * (Time.deltaTime * straffeSpeed * 2);
			tilt = Mathf.Clamp(tilt, -1f, 1f);
			yaw = Input.GetAxis("Mouse Y") * (Time.deltaTime * RotationSpeed);
			turn.eulerAngles = new Vector3(0f - tilt, yaw, 0f);
			GetComponent<Rigidbody>().rotation = GetComponent<Rigidbody>().rotation * turn;
		}
		if (Input.GetKey(KeyCode.W))
		{
			direction = GetComponent<Rigidbody>().rotation * direction;
			// Velocity is set, not added: 20 units/s forward, whatever the frame rate.
			GetComponent<Rigidbody>().velocity = direction * fwd_AmbientSpeed;
		}
		// This is checked after W, so holding both leaves velocity at 10 units/s backward.
		if (Input.GetKey(KeyCode.S))
		{
			direction = GetComponent<Rigidbody>().rotation * Vector3.forward;
			GetComponent<Rigidbody>().velocity = direction * bck_AmbientSpeed;
		}
	}

	public virtual void Main()
	{
	}
}
