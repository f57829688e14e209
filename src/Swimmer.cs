/*
 * Pushes a rigidbody with forces while arrow keys are held and turns it from accumulated mouse
 * movement.
 */
using UnityEngine;

[System.Serializable]
public class Swimmer : MonoBehaviour {
	public int swimForwardSpeed = 3;
	public int swimUpSpeed = 2;
	public int turnSensitivity = 6;
	private float rotationX = 0.0f;
	private float rotationY = 0.0f;
	private Quaternion originalRotation;
 
	
	public virtual void Start ()
	{
		// Kept so the accumulated mouse angles are applied on top of the starting rotation instead
		// of replacing it.
		this.originalRotation = this.transform.localRotation;
	}
	
	public virtual void FixedUpdate ()
	{
		if ( Input.GetKey( KeyCode.UpArrow ) )
		{
			this.rigidbody.AddForce(this.transform.up * this.swimUpSpeed);
			this.rigidbody.AddForce(this.transform.forward * this.swimForwardSpeed);
		}
		if ( Input.GetKey( KeyCode.DownArrow ) )
		{
			this.rigidbody.AddForce(this.transform.up * ( -this.swimUpSpeed ) );
			this.rigidbody.AddForce(this.transform.forward * ( -this.swimForwardSpeed ));
		}
		this.rotationX += Input.GetAxis("Mouse X") * this.turnSensitivity;
		this.rotationY += Input.GetAxis("Mouse Y") * this.turnSensitivity;
		Quaternion xQuaternion = Quaternion.AngleAxis (this.rotationX, Vector3.up);
		Quaternion yQuaternion = Quaternion.AngleAxis (this.rotationY, (Vector3.left));
		// Yaw is applied about the starting orientation's up axis, then pitch about the yawed left
		// axis; both totals grow without limit.
		this.transform.localRotation = this.originalRotation * xQuaternion * yQuaternion;
	}
}
