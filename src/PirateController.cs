/*
 * Runs a pirate chase that can start when the boat enters this trigger and ends when it leaves. On
 * entry there is a one-in-three roll; a hit sets Simulation._mode_pirate, spawns the pirate area
 * prefab from Resources, shows a popup and plays the chase music. While the chase lasts,
 * checkDamage polls the player's damage. If it reaches zero or more, endPirateFailure stops the
 * music and removes the area after 5 seconds. Leaving the trigger during a chase calls
 * endPirateSuccess, which fades the music out and removes the area at once. It also stores the
 * time, so no new attack starts within 30 seconds.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PirateController : MonoBehaviour {

	private	BoatValues boatValues;
	private	SteeringAgentComponent steerAgent;
	private	GameObject pirateArea;
	private	AudioSource chase_music;
	private	int timeToRespawn;

		public	string	PirateAreaPrefab;
		public	AudioClip	missionFailedMusic;
		public	float	maxAllowedDistance = 200;
		public	bool dontRun = false;
	
	public void Start () {
		chase_music = Simulation._chase_music.GetComponent<AudioSource>();
		timeToRespawn = -1;
	}
	
	public IEnumerator checkDamage(float waitTime) {
		while(Simulation._mode_pirate){
			yield return new WaitForSeconds(waitTime);
			// The loop also ends on its own once _mode_pirate becomes false, so a successful exit
			// needs no explicit stop.
			if (Simulation._player_damage >= 0) {
				StartCoroutine(endPirateFailure());
				break;
			}
		}
	}
	
	public void OnTriggerEnter(Collider hit) {
	
	if (dontRun) {
		return;
	}
	
	if(Simulation._mode_treasure) return;
	if(timeToRespawn!=-1 && Time.time - timeToRespawn < 30) return; //Have some delay between two consecutive pirate attacks
		if(hit.gameObject.tag=="Boat"){
			// A squared distance below 600 means the boat is within about 24.5 units of the cruise
			// ship, and no attack starts there.
			if((Simulation._cruiseShip.transform.position - transform.position).sqrMagnitude < 600) return;
			
			// The integer Random.Range excludes its upper bound, so this yields 0, 1 or 2, which
			// gives a one-in-three chance per entry.
			int rand = Random.Range(0,3);
			if(rand==0){
				Simulation._mode_pirate = true;
				StartCoroutine("checkDamage",0.5f);
				getPirateDetails();
			}
		}
		
	}
	
	public void getPirateDetails() {
		
		//INSTANTIATE PIRATE AREA PREFAB
		pirateArea = Instantiate(Resources.Load("Pirates/" + PirateAreaPrefab),Vector3.zero,Quaternion.identity) as GameObject;
		
		Simulation.PopUp_inst.StartCoroutine(Simulation.PopUp_inst.Show_Immediate(StartGame.str_piratesNear));		
		chase_music.Play();
	}


	public void OnTriggerExit(Collider hit) {
	
	if (dontRun) {
		return;
	}
	
	if(Simulation._mode_treasure) return;
	
		if(hit.gameObject.tag=="Boat" && Simulation._mode_pirate){
			Simulation._mode_pirate=false;
			Simulation._mode_preview = false;
			// The time is truncated to whole seconds. OnTriggerEnter compares it with Time.time to
			// enforce the 30-second gap.
			timeToRespawn = (int)Time.time;//Get pirate respawn time
			endPirateSuccess();
		}
	}
	
	public void endPirateSuccess() {
		
		//FADE OUT CHASE MUSIC
		Simulation.PopUp_inst.StartCoroutine(Simulation.PopUp_inst.Show_Immediate(StartGame.str_piratesEnd));
		StartCoroutine(fadeOutAudio());
			
		//DESTROY ALL PARTICLES
		ParticleSystem[] effects = FindObjectsOfType(typeof(ParticleSystem)) as ParticleSystem[];
		
		// Only particle objects whose name contains "particle11" are destroyed; other effects
		// stay.
		for(int i = 0, ii = effects.Length;i < ii;i++){
			if(effects[i].gameObject.name.IndexOf("particle11") != -1) Destroy(effects[i].gameObject);
		}
		
		//KILL PIRATE AREA PREFAB
		Destroy(pirateArea);
		pirateArea = null;
	}
	
	public IEnumerator endPirateFailure() {		
		//STOP CHASE MUSIC AND PLAY MISSION FAILED MUSIC
		chase_music.Stop();
		Simulation.Functions_inst.PlayAudioClip(missionFailedMusic,Vector3.zero,0.2f);
		
		//DESTROY ALL PARTICLES
		ParticleSystem[] effects = FindObjectsOfType(typeof(ParticleSystem)) as ParticleSystem[];
		
		for(int i = 0, ii = effects.Length;i < ii;i++){
			if(effects[i].gameObject.name.IndexOf("particle11") != -1) Destroy(effects[i].gameObject);
		}
		
		// On failure the pirate area stays for 5 seconds before it is destroyed.
		yield return new WaitForSeconds(5);
		
		//KILL PIRATE AREA PREFAB
		Destroy(pirateArea);
		pirateArea = null;
	}
	
	public IEnumerator fadeOutAudio() {
		// Volume drops by 0.001 per frame, so from 0.05 the fade lasts about 50 frames. The volume
		// is then reset to 0.05, ready for the next Play.
		while(chase_music.volume > 0) {
			chase_music.volume -= 0.001F;
			yield return null;
		}
		
		chase_music.Stop();
		chase_music.volume = 0.05f;
	}
}
