using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class Seagulls : MonoBehaviour
{	
	public Transform[] seagullsPrefab;		//different no. of seagull types
	
	/// <summary>
	/// Static, so the count is shared by every Seagulls instance and reset on each OnEnable.
	/// </summary>
	[System.NonSerialized]
	public static int countSpawns;
	
	[System.NonSerialized]
	public static List<GameObject> birdInstantiated;
	
	public void OnEnable() {
		countSpawns = 0;
		birdInstantiated = new List<GameObject>();
		// Started by name, which allows a single argument: waitTime of 80 seconds.
		StartCoroutine("MainRoutine",80f);
	}
	
	//main method to spawn seagulls in circular fashion
	public IEnumerator MainRoutine(float waitTime) {
		yield return new WaitForSeconds(5); //wait for first seagulls circular movement to complete (5 sec)
		while(true) {
			// At most two sets are spawned. Nothing in this class lowers countSpawns, so after two
			// spawns the loop only waits until OnEnable resets it.
			if(Simulation._mode_dive || countSpawns > 1) { //if diving or more than 1 set already spawned
				yield return new WaitForSeconds(waitTime); //wait before checking again
			} else {
				//spawn new circle set of seagulls
				int xOffset = UnityEngine.Random.Range(-200,200); //random position around camera loook at with given random offset x
				Vector3 newPosition = Simulation._camera.transform.TransformPoint(Vector3.forward * UnityEngine.Random.Range(0,260)); //random position around camera loook at with given random offset x
				newPosition.x = newPosition.x + xOffset;
				newPosition.y = 40;
				
				int randSeagull = UnityEngine.Random.Range(0,seagullsPrefab.Length); //pick a random seagulls prefab to spawn
				Quaternion rotation = Quaternion.identity;
				rotation.eulerAngles = new Vector3(0, UnityEngine.Random.Range(1,360), 0);
				Transform trans = Instantiate(seagullsPrefab[randSeagull], newPosition, rotation) as Transform;
				birdInstantiated.Add(trans.gameObject);
				countSpawns++; //one set spawned
				yield return new WaitForSeconds(waitTime); //wait for circular movement completion
			}
		}
	}
	
	//remove all spawned seagulls
	public static void removeBirds() {
		// Neither the list nor countSpawns is cleared, so the spawn cap stays reached.
		for(int i=0; i<birdInstantiated.Count; i++) {
			if(birdInstantiated[i]==null) continue;
			Destroy(birdInstantiated[i]);
			birdInstantiated[i]=null;
		}
	}
	
	public void OnDisable() {
		StopAllCoroutines();
	}
}
