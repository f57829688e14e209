/*
 * Logs each touching object's name on every physics step while contact lasts.
 */
using UnityEngine;

[System.Serializable]
public class Swim_Collide : MonoBehaviour {
	
	public virtual void  OnCollisionStay ( UnityEngine.Collision other  )  {
		print("XXX--->"+other.gameObject.name);
	}
}
