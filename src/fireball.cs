/*
 * Flies the object along its local z axis each frame, then swaps it for an explosion that lasts
 * 1.2 seconds when it touches any trigger.
 */
using UnityEngine;

[System.Serializable]
public class fireball : MonoBehaviour {
	
	public float fireballSpeed = -6;
	public Transform explosion;
	private Transform particleTransform;

	public void Update () {
		transform.Translate(new Vector3(0, 0, fireballSpeed * Time.deltaTime));
	}
	
	public void OnTriggerEnter(Collider other) {
		// Unity defers destruction to the end of the frame, so the position read below still
		// holds.
		Destroy(gameObject);
		particleTransform = (Transform)Instantiate(explosion, transform.position, Quaternion.identity);
		Destroy(particleTransform.gameObject, 1.2f);
	}
}
