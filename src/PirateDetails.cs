/*
 * Places each pirate actor when the pirate area is enabled. For every actor it spawns a pirate
 * character at the actor's SpawnPoint child and sets the steering speed near the player boat's
 * velocity. It then moves the actor to one of four shuffled spawn points lying farther than
 * maxAllowedDistance from the boat. Afterwards it switches to camera 8 for a 2-second preview of
 * the last spawned character.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PirateDetails : MonoBehaviour {

	private	BoatValues boatValues;
	private	SteeringAgentComponent steerAgent;
	private GameObject Character;

		public	GameObject[]	Actors;
		public	Transform[]	spawnPoints;
		public	float	maxAllowedDistance = 200;
		public	GameObject	pirateCharacter;
	
	
	public void OnEnable () {
		int ctr;
		
		//GET PIRATE SPAWN POINTS
		
		int[] spawnOrder = new int[4];
		spawnOrder[0] = 0;
		spawnOrder[1] = 1;
		spawnOrder[2] = 2;
		spawnOrder[3] = 3;
		
		// Shuffling the four indices varies which spawn points the actors take; spawnPoints needs
		// at least four entries.
		RandFuncs.Shuffle(spawnOrder);
		ctr = 0;

		//GET PIRATE DETAILS	
		for(int i = 0; i < Actors.Length; i++){
			Transform actorSpawn = Actors[i].transform.Find("SpawnPoint");
			
			Character = Instantiate(pirateCharacter, actorSpawn.position, actorSpawn.rotation) as GameObject;
			Character.transform.parent = Actors[i].transform;
			
			boatValues = Simulation._boat.GetComponent<BoatValues>();
			steerAgent = Actors[i].GetComponent<SteeringAgentComponent>() as SteeringAgentComponent;
			
			//STEER SPEED
			if(Simulation._boat_type==1){ //Yacht
				// A yacht's pirates range from 0.5 slower to 0.2 faster than the boat; a
				// speedboat's range from 0.3 slower to 0.3 faster.
				steerAgent.m_maxSpeed = boatValues.boat_velocity + Random.Range(-0.5f,0.2f);
			}else{ //Speedboat
				steerAgent.m_maxSpeed = boatValues.boat_velocity + Random.Range(-0.3f,0.3f);
			}
			
			//STEER POSITION
			Vector3 pos = Simulation._boat.transform.position;
			// ctr steps cyclically through the shuffled order, skipping any point within
			// maxAllowedDistance of the boat. Advancing ctr afterward gives the next actor a
			// different starting point.
			while(Vector3.Distance(pos, spawnPoints[spawnOrder[ctr]].position) <= maxAllowedDistance){
				ctr++;
				if(ctr>3){
					ctr = 0;
				}
			}
	
			Actors[i].transform.position = spawnPoints[spawnOrder[ctr]].position;
			ctr++;
			if(ctr>3){
				ctr = 0;
			}
		}
		
		StartCoroutine(showCameraPreview());
	}
	
	public IEnumerator showCameraPreview() {
		//CAMERA PREVIEW FOR PIRATE
		Simulation._mode_preview = true;
		Simulation._camera_inner.depth = 0;
				
		// The camera index is saved before selecting the preview camera and restored after 2
		// seconds.
		int camIndex = Simulation._cameraIndex;

		Cameras.SelectCamera(8);
		Simulation._camera.GetComponent<CameraPreview>().StartCoroutine(Simulation._camera.GetComponent<CameraPreview>().showPirate(Character));
		yield return new WaitForSeconds(2); //Let the preview run for 2 seconds
		Simulation._cameraIndex = camIndex;
	}

}
