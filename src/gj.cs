/*
 * Reacts while the object tagged Boat is inside this trigger: every tenth frame it plays a break
 * sound near the camera and adds damage, and it raises the boat's wave frequency to 4. Leaving the
 * trigger sets the frequency back to 2.5. Both cases start a short camera shake.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class gj : MonoBehaviour
{
	public AudioClip break1sound;
	public AudioClip break2sound;
	/// <summary>
	/// Cached in OnEnable, so Simulation._boat must exist when this component is enabled.
	/// </summary>
	MoveBoat mvBoat;	
	
	void OnEnable()
	{
		mvBoat = Simulation._boat.GetComponent<MoveBoat>(); 
	}
	
	void OnTriggerStay(Collider hit)
	{		
		if(hit.gameObject.tag == "Boat")
		{
			if ((Time.frameCount % 10) == 0) //play sound every 10 frames
			{
				// Integer Random.Range gives a sideways offset of -3 to 3 units.
				CollisionSound((Random.value),Simulation._camera.transform.TransformPoint(Random.Range(-3,4),0,0));
				Simulation._player_damage = Simulation.Functions_inst.playerDamage(3);
			}
			
			mvBoat.waveFreq1 = 4;
			StartCoroutine(ShakeCamera(0.001f));
		}
	}
	
	void OnTriggerExit(Collider hit)
	{
		if(hit.gameObject.tag == "Boat")
		{
			mvBoat.waveFreq1 = 2.5f;
			StartCoroutine(ShakeCamera(0.001f));			
		}		
	}	
	
	public void CollisionSound(float rand, Vector3 position)
	{
		Simulation._collision_snd.transform.position = position;
		AudioSource snd = Simulation._collision_snd.GetComponent<AudioSource>();
		
		// A sound that is already playing is not interrupted or replaced.
		if (snd.isPlaying)
			return;
				
		if (rand < 0.5f) 
			snd.clip = break1sound;
		else 
			snd.clip = break2sound;
			
		snd.Play();
	}
	
	IEnumerator ShakeCamera(float magnitude)
	{
		Transform cam = Camera.main.transform;
		float shakeInt = 15f;
		
		// shakeInt only nears zero, so the shake ends once it is below 0.1.
		while (shakeInt > 0.1f)
		{
			// Each frame multiplies shakeInt by (1 - 10 times deltaTime); at 60 fps that is 5/6,
			// so 15 falls below 0.1 in about 28 frames.
			shakeInt -= 10 * shakeInt * Time.deltaTime;
			Quaternion rotX = cam.rotation;
			rotX.x = rotX.x + Random.Range(-magnitude * shakeInt, magnitude * shakeInt);
			cam.rotation = rotX;
			Quaternion rotY = cam.rotation;
			rotY.y = rotY.y + Random.Range(-magnitude * shakeInt, magnitude * shakeInt);
			cam.rotation = rotY;
			Quaternion rotZ = cam.rotation;
			rotZ.z = rotZ.z + Random.Range(-magnitude * shakeInt, magnitude * shakeInt);
			cam.rotation = rotZ;
			yield return null;
		}
	}
}
