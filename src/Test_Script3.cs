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
		Quaternion quaternion = Quaternion.identity;
		float num = 0f;
		float num3 = 0f;
		Vector3 vector = Vector3.forward;
		if (Input.GetAxis("Mouse X") != 0)
		{
			// Mouse X yaws and rolls the opposite way. At input 1 and deltaTime 0.02, roll is 0.8°
			// and yaw 1.4°.
			num = Input.GetAxis("Mouse X") * (Time.deltaTime * straffeSpeed);
			num3 = Input.GetAxis("Mouse X") * (Time.deltaTime * RotationSpeed);
			// Roll is clamped to ±1 degree per frame.
			num = Mathf.Clamp(num, -1f, 1f);
			quaternion.eulerAngles = new Vector3(0f, num3, (0f - num));
			// Right-multiplying applies the turn about the body's own axes.
			GetComponent<Rigidbody>().rotation = GetComponent<Rigidbody>().rotation * quaternion;
		}
		if (Input.GetAxis("Mouse Y") != 0)
		{
			// Pitch runs at twice the strafe rate, clamped to ±1°, and Mouse Y also yaws.
			num = Input.GetAxis("Mouse Y") * (Time.deltaTime * straffeSpeed * 2);
			num = Mathf.Clamp(num, -1f, 1f);
			num3 = Input.GetAxis("Mouse Y") * (Time.deltaTime * RotationSpeed);
			quaternion.eulerAngles = new Vector3(0f - num, num3, 0f);
			GetComponent<Rigidbody>().rotation = GetComponent<Rigidbody>().rotation * quaternion;
		}
		if (Input.GetKey(KeyCode.W))
		{
			vector = GetComponent<Rigidbody>().rotation * vector;
			// Velocity is set, not added: 20 units/s forward, whatever the frame rate.
			GetComponent<Rigidbody>().velocity = vector * fwd_AmbientSpeed;
		}
		// S runs after W, so with both held this assignment wins.
		if (Input.GetKey(KeyCode.S))
		{
			vector = GetComponent<Rigidbody>().rotation * Vector3.forward;
			GetComponent<Rigidbody>().velocity = vector * bck_AmbientSpeed;
		}
	}

	public virtual void Main()
	{
	}
}
