/*
 * Spins the object about its local z axis at rotateSpeed degrees per second, independent of frame
 * rate.
 */
using UnityEngine;

[System.Serializable]
public class SelfRotateLabel : MonoBehaviour {
	
	public int rotateSpeed = 60;
	
//=============================================
	public virtual void Update () {
	   transform.Rotate(Vector3.forward * rotateSpeed * Time.deltaTime, Space.Self);
	}
	
//=============================================	
	public virtual void Main () {
	}
}
