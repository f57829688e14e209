/*
 * Rocks the boat while its medium-detail hull renderer is enabled: a once-per-second check starts
 * or stops a per-frame bobbing coroutine, and near records whether bobbing is running.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class BobbingBoat : MonoBehaviour
{
	private Transform xform;
	private bool near = false;
	public Renderer carina_medium;

	public BobbingBoat()
	{
	}

	public virtual void OnEnable()
	{
		xform = transform;
		near = false;
		StartCoroutine("checkLOD", 1.0f);
	}

	public virtual IEnumerator checkLOD( float waitTime )
	{
		while ( true )
		{
			yield return new WaitForSeconds( waitTime );
			if ( carina_medium.renderer.enabled )
			{
				if ( ! near )
				{
					near = true;
					// Started by name because StopCoroutine("Bob") only stops coroutines that were
					// started with that string.
					StartCoroutine( "Bob", 1.0f );
				}
			}
			else
			{
				if ( near )
				{
					near = false;
					StopCoroutine( "Bob" );
				}
			}
		}
	}

	public virtual IEnumerator Bob( float waitTime )
	{
		while ( true )
		{
			yield return null;

			Vector3 angles = xform.eulerAngles;
			// Sin stays between -1 and 1, so pitch and roll stay within one degree; roll runs at
			// 0.8 times the speed so the two motions drift apart.
			angles.x = Mathf.Sin(Time.time);
			xform.eulerAngles = angles;

			angles = xform.eulerAngles;
			angles.z = Mathf.Sin(Time.time * 0.8f);
			xform.eulerAngles = angles;
		}
	}

	public virtual void OnDisable()
	{
		StopAllCoroutines();
	}

	public virtual void Main()
	{
	}
}
