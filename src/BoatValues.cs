/*
 * Serializable component holding a boat's type, velocity and an integer value array.
 */
using UnityEngine;
using System;

[Serializable]
public class BoatValues : MonoBehaviour
{
	public int boatType;
	public float boat_velocity;
	public int[] boatValues;

	public BoatValues()
	{
	}

	public virtual void Main()
	{
	}
}
