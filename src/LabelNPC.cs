/*
 * Turns a label toward the main camera every frame.
 */
using System;
using UnityEngine;

[Serializable]
public class LabelNPC : MonoBehaviour
{
	private Transform tr;

	public LabelNPC()
	{
	}

	public virtual void OnEnable()
	{
		tr = transform;
	}

	public virtual void Update()
	{
		// Keeps only the yaw that LookAt gives, then fixes pitch at 90 degrees and roll at zero.
		tr.LookAt(Simulation._camera.transform, Vector3.up);
		Vector3 angles = tr.eulerAngles;
		angles.x = 90;
		tr.eulerAngles = angles;
		angles = tr.eulerAngles;
		angles.z = 0;
		tr.eulerAngles = angles;
	}
}
