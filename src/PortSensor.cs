using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class PortSensor : MonoBehaviour
{	
	public int portNo;				//port unique ID
	public GameObject parkingLabel;			//reference to ParkingArea prefab
	public Transform[] Props;		//position of props (boats)
	public Transform[] spotsPrefabs;	//position of tourist spots
	public Texture2D[] rankTitles;	//textures for reputation titles
	
	int PropsCount; //number of boat spawn locations
	List<GameObject> boatsInstantiated;
	List<GameObject> touristsInstantiated;
	
	int noOfTourists; //number of tourists to be spawned
	
	bool placed = false;		//avoid invoking multiple times
	
	public void Start() {
		PropsCount = Props.Length;
		for(int i=0; i<PropsCount; i++) {						//for all spawn locations
			Props[i].renderer.enabled = false;  //disable "spots", these are used only for positioning purposes
		}
		placed = false;
		enableKavous(false);					//disable volcano decorations
		TextMesh townLabel = parkingLabel.GetComponentInChildren(typeof(TextMesh)) as TextMesh;	//get town name and assign above the port
		townLabel.text = Simulation._ports[portNo];
		parkingLabel.SetActiveRecursively(false); //disable parkingLabel
	}
	
	public IEnumerator OnTriggerEnter(Collider hit) {	
		if(!hit) {
			yield break;
		}
		if(hit.gameObject.layer != LayerMask.NameToLayer("MyBoat")) {	
			yield break;
		}
		if(Simulation._mode_port) {
			yield break;
		}
		if(Simulation._mode_buyBoat) {
			yield break;
		}
			
		// Only the first trigger entry after a reset runs this block. It stays locked until
		// OnTriggerExit or exitPort clears placed.
		yield return null; //wait one frame
			
		if(!placed) {
			// Set first, because determineTouristsAndReputation and displayReputation both index
			// _portsReputation by _current_port.
			Simulation._current_port = portNo;
			Simulation._selectedDock = this.transform.parent.gameObject;
			Simulation._parkingZone.active = true;
			Simulation._parkingZone.renderer.enabled = true;
			Simulation._parkingZone.renderer.material.color = new Color(0.5f,0.5f,0.5f,1f);
			// The coroutine moves the parking zone and label before its first yield, so the label
			// is in place before it is shown below.
			StartCoroutine(randomPlaceBoats());
			// Must run before randomPlaceTourists, which reads noOfTourists before its first
			// yield.
			determineTouristsAndReputation();
			StartCoroutine(randomPlaceTourists());
			// Runs after the tourist count is set and skips this port, so this port's reputation
			// and tourist count are unaffected.
			otherTownsReputation();
			enableKavous(true);
			parkingLabel.SetActiveRecursively(true);
			displayReputation();
			setBidders();
			
			//display help messages
			Simulation.Functions_inst.Message_Help_Always(Simulation._ports[portNo] + StartGame.str_tutorial_AlwaysF);
			if(Simulation._destination_port == -1) { //if entered port is not a destination
				Simulation.Functions_inst.Message_Help("6", StartGame.str_tutorial_6);
			} else {										 //if entered port is destination
				Simulation.Functions_inst.Message_Help("k", StartGame.str_tutorial_K);
			}
			
			placed=true; //flag true to avoid entering this block again until trigger reset
			Debug.Log("@@" + Time.time + " ENTER PORT: " + portNo);
		}
		yield break;
	}
	
	public void OnTriggerExit(Collider hit) {
		if (!hit || hit.gameObject.layer != LayerMask.NameToLayer("MyBoat"))
			return;
		// While docked, leaving the trigger changes nothing and placed stays true.
		if(Simulation._mode_port) { //player is actually in place, dont do it twice
			return;
		}
		if(placed) {
			Simulation._current_port = -1;
			Simulation._selectedDock = null;
			Simulation._parkingZone.active = false;
			parkingLabel.SetActiveRecursively(false);
			StartCoroutine(removeBoats());
			StartCoroutine(removeTourists());
			enableKavous(false);
			placed=false;
			Debug.Log("@@" + Time.time + " EXIT PORT: " + portNo);
		}
	}
	
	//ugly copy of code for exit port, but need to invoke for leaving port manually too
	public void exitPort() {
		Simulation._current_port = -1;
		Simulation._selectedDock = null;
		Simulation._parkingZone.active = false;
		parkingLabel.SetActiveRecursively(false);
		StartCoroutine(removeBoats());
		StartCoroutine(removeTourists());
		enableKavous(false);
		placed=false;
		Debug.Log("@@" + Time.time + " EXIT PORT MANUALLY: " + portNo);
	}
	
	//enable town name above port
	public void enableParkingLabel() {
		parkingLabel.SetActiveRecursively(true); //make it visible and activate scripts
		if(Simulation._destination_port == portNo) {
			(parkingLabel.GetComponent(typeof(SelfRotateLabel)) as SelfRotateLabel).enabled = false; //dont rotate if destination
			(parkingLabel.GetComponent(typeof(SelfPingPongLabel)) as SelfPingPongLabel).enabled = true; //scale pingpong instead
		} else {
			(parkingLabel.GetComponent(typeof(SelfRotateLabel)) as SelfRotateLabel).enabled = true; //rotate town names everywhere
			(parkingLabel.GetComponent(typeof(SelfPingPongLabel)) as SelfPingPongLabel).enabled = false;
		}
	}
	
	//set active all volcano decoration obbjects
	public void enableKavous(bool enable) {
		foreach (Transform child in this.transform.parent) {
			// Any child whose name contains "kavos" matches. The match is case-sensitive.
			if(child.gameObject.name.IndexOf("kavos") == -1) continue;
			
			if(enable) {
				child.gameObject.active = true;
			}
			else {
				child.gameObject.active = false;
			}
		}
	}
	
	//display reputation rank title based on reputation int value
	public void displayReputation() {
		GameObject reputationLabel = parkingLabel.transform.Find("PortReputation").gameObject;
		// Reads _current_port rather than portNo, so it shows this port only after _current_port
		// has been set.
		int rep = Simulation._portsReputation[Simulation._current_port];
		// rankTitles needs six entries. For example, 0–1 gives 0, 2–3 gives 1, 8–9 gives 4, and 10
		// or more gives 5. Negative values also give 0.
		if(rep <= 1) {
			reputationLabel.renderer.material.SetTexture("_MainTex",rankTitles[0]);
		} else if(rep <= 3) {
			reputationLabel.renderer.material.SetTexture("_MainTex",rankTitles[1]);
		} else if(rep <= 5) {
			reputationLabel.renderer.material.SetTexture("_MainTex",rankTitles[2]);
		} else if(rep <= 7) {
			reputationLabel.renderer.material.SetTexture("_MainTex",rankTitles[3]);
		} else if(rep <= 9) {
			reputationLabel.renderer.material.SetTexture("_MainTex",rankTitles[4]);
		} else {
			reputationLabel.renderer.material.SetTexture("_MainTex",rankTitles[5]);
		}
	}
	
	//set random set of players to compete for the best ship
	public void setBidders() {
		// A new list on every entry, so earlier bidders are dropped.
		Simulation._bidders = new List<int>();
		int[] sample = RandFuncs.SampleRemove(9, 3); //pick from 9 players 3 random indexes
		Simulation._bidders.Add(sample[0]);
		Simulation._bidders.Add(sample[1]);
		Simulation._bidders.Add(sample[2]);
	}
	
	//spawn NPC boats randomly in one of spawn locations
	public IEnumerator randomPlaceBoats() {
		// Strips the instance suffix so the name can be compared with the names in _boatPrefabs.
		string myBoatName = Simulation._boat.name.Replace( "(Clone)", string.Empty );		//get boat instance name
			
		// Props must not be empty, because index 0 is read even when PropsCount is 0.
		int startIndex = UnityEngine.Random.Range(0,PropsCount);	//pick a random spawn index
		int index = startIndex;
			
		GameObject npcboat = null;
		boatsInstantiated = new List<GameObject>();
			
		//parking zone circle outside the port
		Simulation._parkingZone.transform.position = Props[index].position;
		Simulation._parkingZone.transform.rotation = Props[index].rotation;
			
		//town name label placing position
		parkingLabel.transform.position = Simulation._parkingZone.transform.position;
		// Fixed world height, whatever the spot's own y.
		float itemHeight = 26;
		Vector3 newPos = parkingLabel.transform.position;
		newPos.y = itemHeight;
		parkingLabel.transform.position = newPos;
			
		// The index moves before each spawn, so the start spot is visited last. For example, with
		// 4 spots and start 1, the order is 2, 3, 0, 1.
		do {
				index++;	//go to next spawn index
				if(index == PropsCount) {	//list loop - go to 0 if end of list is reached
					index = 0;
				}
				// Values 0–2. A boat appears in 2 of 3 cases, and never when the type matches the
				// player's boat.
				int spawnChance = UnityEngine.Random.Range(0,3);	//random chance to get a boat spawned
				int boatType = UnityEngine.Random.Range(0,Simulation._boatPrefabs.Length);	//random boat type
				if(myBoatName == Simulation._boatPrefabs[boatType]) { //random same type as user
				} else {
					if(spawnChance > 0) { 	//chance to spawn is spawnChance bigger than zero
						npcboat = Instantiate(Resources.Load("NPCBoats/" + Simulation._boatPrefabs[boatType]),Props[index].position,Props[index].rotation) as GameObject;
						boatsInstantiated.Add(npcboat);
						setNPCBoat(npcboat);
						// One boat per frame spreads the instantiation cost.
						yield return null;
					}
				}
		} while(index != startIndex); //go all around the list starting from random index
		yield break;
	}
	
	//set number of tourists based on cruise ship distance and port reputation
	public void determineTouristsAndReputation() {
		// A cruise ship within 250 units overrides reputation. Otherwise 8+ gives 6, 5–7 gives 5,
		// and lower gives 4 or 5, since the upper bound of Range is exclusive.
		if((Simulation._cruiseShip.transform.position - Simulation._camera.transform.position).magnitude < 250) {
			noOfTourists = 7;
		} else if(Simulation._portsReputation[Simulation._current_port] > 7) {
			noOfTourists = 6;
		} else if(Simulation._portsReputation[Simulation._current_port] > 4) {
			noOfTourists = 5;
		} else {
			noOfTourists = UnityEngine.Random.Range(4,6);
		}
	}
	
	//set components of NPC boat - not destination -
	public void setNPCBoat(GameObject npcboat) {
		npcboat.rigidbody.useGravity = false;
		npcboat.rigidbody.mass = 3000;
		// Together with useGravity off, this keeps moored boats at their spawn height.
		npcboat.transform.rigidbody.constraints = RigidbodyConstraints.FreezePositionY; //keep boats at water level while in port
		(npcboat.GetComponent(typeof(BobbingBoat)) as BobbingBoat).enabled = true; //boat gently swings/bobs
		(npcboat.GetComponent(typeof(BoyancyNPC)) as BoyancyNPC).enabled = false; //not using buoyancy, kinematic physics are used instead
		AudioSource motorSound = npcboat.GetComponent(typeof(AudioSource)) as AudioSource;
		if(motorSound != null) {
			motorSound.Stop(); //stop motor
		}
		ParticleEmitter exhaust = npcboat.GetComponentInChildren(typeof(ParticleEmitter)) as ParticleEmitter;
		if(exhaust != null) {
			exhaust.emit=false; //stop exhaust fumes
		}
		Transform label = npcboat.transform.Find("Label");
		if(label != null) {
			label.gameObject.active = false;
		}
		//lower sails if any
		Transform frontSail = npcboat.transform.Find("FrontSail");
		if(frontSail != null) {
			frontSail.renderer.enabled = false;
			npcboat.transform.Find("MainSail/BackSail").renderer.enabled = false;
		}
	}
	
	//set tourists / spawn NPC tourists
	public IEnumerator randomPlaceTourists() {
		Debug.Log("@@ noOfTourists="+noOfTourists);
		touristsInstantiated = new List<GameObject>();
		
		// Both sample arrays are indexed from 0 to noOfTourists-1.
		int[] touristIndices = RandFuncs.SampleRemove(Simulation._touristPrefabs.Length, noOfTourists); //pick noOfTourist random ones
		int[] spotIndices = RandFuncs.SampleRemove(spotsPrefabs.Length, noOfTourists); //spawn in noOfTourist random spots
		
		string animName = "";
		
		GameObject touristPrefab;
		
		for(int i=0; i<noOfTourists; i++) {
			// A spot with any other name keeps animName from the previous tourist.
			string spawn_name = spotsPrefabs[spotIndices[i]].gameObject.name; //different attachment for different spawns (objects)
			
			touristPrefab = Instantiate(Resources.Load("Characters/" + Simulation._touristPrefabs[touristIndices[i]]),spotsPrefabs[spotIndices[i]].position,spotsPrefabs[spotIndices[i]].rotation) as GameObject;
			touristsInstantiated.Add(touristPrefab);
			(touristPrefab.GetComponentInChildren(typeof(SelfRotateLabel)) as SelfRotateLabel).enabled = true;
			(touristPrefab.GetComponentInChildren(typeof(ClickMan)) as ClickMan).enabled = true;
			(touristPrefab.GetComponentInChildren(typeof(ScaleToCameraDistance)) as ScaleToCameraDistance).enabled = true;
			
			//play random animation based on assigned spot
			if(spawn_name == "spawn1") {
				animName = Simulation._spotsAnimation1[UnityEngine.Random.Range(0,Simulation._spotsAnimation1.Length)];
			} else if(spawn_name == "spawn2") {
				animName = Simulation._spotsAnimation2[UnityEngine.Random.Range(0,Simulation._spotsAnimation2.Length)];
			} else if(spawn_name == "spawn3") {
				animName = Simulation._spotsAnimation3[UnityEngine.Random.Range(0,Simulation._spotsAnimation3.Length)];
			} else if(spawn_name == "spawn5") {
				animName = Simulation._spotsAnimation5[UnityEngine.Random.Range(0,Simulation._spotsAnimation5.Length)];
			} else if(spawn_name == "spawn4") {
				animName = Simulation._spotsAnimation4[UnityEngine.Random.Range(0,Simulation._spotsAnimation4.Length)];
				// Parented to the moving spot. removeTourists still destroys it through the list.
				touristPrefab.transform.parent = spotsPrefabs[spotIndices[i]].transform; //attach to object on the map for movement
				(touristPrefab.GetComponent(typeof(HumanPath)) as HumanPath).enabled = true; //activate walking script
			}
			(touristPrefab.GetComponentInChildren(typeof(Animation)) as Animation).Play(animName, PlayMode.StopAll);
			yield return null;
		}
	}
	
	//set other port reputation
	public void otherTownsReputation() {
		for(int i=0; i<Simulation._portsReputation.Length; i++) {
			if(i != portNo) {
				// Values -1 to 3. Only -1, 0 and 1 are applied, so each town goes down, stays the
				// same or goes up with 1/5 chance each, and is skipped 2/5 of the time.
				int change = UnityEngine.Random.Range(-1,4);
				if(change < 2) {
					Simulation._portsReputation[i] = Simulation._portsReputation[i] + change; //chance to increase others reputation
					// Keeps values in 0–10, the range displayReputation maps.
					Simulation._portsReputation[i] = Mathf.Clamp(Simulation._portsReputation[i],0,10);
				}
			}
		}
	}
	
	//remove boats from scene on exit port - do not use Network.destroy since wont work with numbered NPC decendants
	public IEnumerator removeBoats() {
		// The list of this visit: entering again before the end gives the field a new one.
		List<GameObject> boats = boatsInstantiated;
		for(int i=0; i<boats.Count; i++) {
			// Entries are nulled after destruction, so a repeated call skips them. Objects
			// destroyed elsewhere also compare equal to null.
			if(boats[i]==null) continue;
			Destroy(boats[i]);
			boats[i]=null;
			// One destroy per frame.
			yield return null;
		}
	}
	
		//remove tourists from scene on exit port - do not use Network.destroy since wont work with numbered NPC decendants
	public IEnumerator removeTourists() {
		List<GameObject> tourists = touristsInstantiated;
		for(int i=0; i<tourists.Count; i++) {
			if(tourists[i]==null) continue;
			Destroy(tourists[i]);
			tourists[i]=null;
			yield return null;
		}
	}
}
