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
		// Only the yaw from LookAt is kept. Pitch is forced to 90 and roll to 0.
		tr.LookAt(Simulation._camera.transform, Vector3.up);
		int num = 90;
		Vector3 local = tr.eulerAngles;
		float num2;
		local.x = (num2 = (float)num);
		Vector3 vector;
		tr.eulerAngles = (vector = local);
		int num3 = 0;
		Vector3 local2 = tr.eulerAngles;
		float num4;
		local2.z = (num4 = (float)num3);
		Vector3 vector2;
		tr.eulerAngles = (vector2 = local2);
	}
}
