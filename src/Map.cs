/*
 * Places a tagged map marker to mirror this object's position, scaled down and shifted into map
 * space, while the boat stays inside a square area and map focus is off.
 */
using UnityEngine;

[System.Serializable]
public class Map : MonoBehaviour
{
	Transform moverDot;
	
	Vector3 terrainPosition;
	float scaleX;
	float scaleZ;
	Vector3 offset;
	
	Transform xform;
	
	
	public void Start ()
	{
		moverDot = GameObject.FindWithTag("Mover").transform;
		
		terrainPosition = new Vector3(0, -100, 0);
		scaleX = 0.05884f;
		scaleZ = 0.05884f;
		
		xform = Simulation._boat.transform;
	}
	
	public void Update ()
	{
		if (xform.position.x <= 4400 && xform.position.x >= -2400 && xform.position.z <= 4400 && xform.position.z >= -2400)
		{
			if (false == BID_Other.mapFocus)
			{
				offset = transform.position - terrainPosition;
				
				offset.y = 0.5f;
				// Both axes share one scale, so an offset of 1000 becomes about 58.8 map units.
				offset.x = offset.x * scaleX;
				offset.z = offset.z * scaleZ;
				
				moverDot.position = offset + new Vector3(-1255, -402.5f, -636.8f);
			}
		}
	}
}
