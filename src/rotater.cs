/*
 * Spins the object in place about the world x, y and z axes, each at its own speed in degrees per
 * second.
 */
using UnityEngine;

[System.Serializable]
public class rotater : MonoBehaviour {

	public float xSpeed = 1;
	public float ySpeed = 1;
	public float zSpeed = 1;
	
	public bool manual = false;

	public void Update () 
    {
        // Pivoting on its own position keeps the object from drifting; for example, an xSpeed of
        // 90 turns it a quarter circle each second.
        transform.RotateAround(transform.position, Vector3.right, xSpeed * Time.deltaTime);
        transform.RotateAround(transform.position, Vector3.up, ySpeed * Time.deltaTime);
        transform.RotateAround(transform.position, Vector3.forward, zSpeed * Time.deltaTime);
	}
}
