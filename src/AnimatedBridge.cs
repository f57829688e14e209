using UnityEngine;
using System;
using System.Collections;

[System.Serializable]
public class AnimatedBridge : MonoBehaviour
{
	public Transform bridgeLeft;
	
	public Transform bridgeRight;
	
	public float rotationDamping = 0.3F;

	public AnimatedBridge ()
	{
		rotationDamping = 0.3f;
	}
	
	public virtual void OnTriggerExit ( Collider hit )
	{
		// Only colliders tagged Boat move the bridge.
		if (hit.transform == null)	 
			return;
		else if (hit.transform.tag != "Boat")
			return;
		
		StopAllCoroutines();
		StartCoroutine(BridgeClose());
	}
	
	public virtual void OnTriggerEnter ( Collider hit )
	{
		if (hit.transform == null)
			return;
		else if (hit.transform.tag != "Boat")
			return;
	
		StopAllCoroutines();
		StartCoroutine(BridgeOpen());
	}
	
	public virtual IEnumerator BridgeOpen ()
	{
		// From the angle it stands at, so an open or close cut short goes on from there.
		float angle = Mathf.DeltaAngle(0, bridgeLeft.rotation.eulerAngles.x);
		// The X angle moves by rotationDamping per frame, not scaled by time. At 0.3 it takes 267
		// frames from closed to pass -80, ending at -80.1.
		while(angle > -80F) {			
			yield return null;
			angle -= rotationDamping;
			// Only X is set absolutely. Y and Z are copied from the current rotation.
			bridgeLeft.rotation = Quaternion.Euler(new Vector3(angle, bridgeLeft.rotation.eulerAngles.y, bridgeLeft.rotation.eulerAngles.z));
			bridgeRight.rotation = Quaternion.Euler(new Vector3(angle, bridgeRight.rotation.eulerAngles.y, bridgeRight.rotation.eulerAngles.z));
		}
	}
	
	public virtual IEnumerator BridgeClose ()
	{
		float angle = Mathf.DeltaAngle(0, bridgeLeft.rotation.eulerAngles.x);
		while(angle < 0) {
			yield return null;
			angle += rotationDamping;
			bridgeLeft.rotation = Quaternion.Euler(new Vector3(angle, bridgeLeft.rotation.eulerAngles.y, bridgeLeft.rotation.eulerAngles.z));
			bridgeRight.rotation = Quaternion.Euler(new Vector3(angle, bridgeRight.rotation.eulerAngles.y, bridgeRight.rotation.eulerAngles.z));
		}
	}
}
