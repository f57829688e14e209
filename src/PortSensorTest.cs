using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


[Serializable]
public class PortSensorTest : MonoBehaviour {
	
    public int portNo; // no. of port in the list. Set in editor.
    public GameObject parkingLabel; //set in editor
    public Transform[] Props; ///set in editor
        //list of prefabs of floating docks
	public Transform[] spotsPrefabs;

	//properties
	private int PropsCount;
	private List<GameObject> boatsInstantiated;
	private List<GameObject> touristsInstantiated;
	private int noOfTourists;
	private GameObject touristPrefab;
	
	private bool placed;
	
	// Use this for initialization
    public virtual void Start()
    {
		
		PropsCount = Props.Length;
		
		//deactivate all "npc boats" initially.
		for (int i = 0; i < PropsCount; ++i) {
			// Docks are only hidden markers; their transforms place the NPC boats and the parking
			// zone.
			Props[i].renderer.enabled = false;
		}
		
		placed = false;
		
		enableKavous(false);
		
		//label setup
		TextMesh townLabel = parkingLabel.GetComponentInChildren(typeof(TextMesh)) as TextMesh;
		// portNo indexes Simulation._ports, so it must be within that array.
		townLabel.text = Simulation._ports[portNo];
		parkingLabel.SetActiveRecursively(false);

		//docklists
		boatsInstantiated = new List<GameObject>();
		touristsInstantiated = new List<GameObject>();
	}
	
    //Player boat enters port:
    //random place boats, tourists, computes rep)
    public virtual IEnumerator OnTriggerEnter(Collider hit)
    {
        // Unity runs this handler as a coroutine. Only an object tagged "Boat" sets up the port,
        // and not while port or buy-boat mode is on.
        if (hit == null) yield break;
        if (hit.gameObject.tag != "Boat") yield break;
        //don't enter if port mode is on
        if (Simulation._mode_port == true) yield break;
        //if npc boat and boat creation mode are on, don't randomly place boats
        if (Simulation._mode_buyBoat == true) yield break;

        //in case something happens earlier.
        yield return null;
        // placed stops a repeat enter from spawning a second set of boats and tourists; only a
        // full exit clears it.
        if (!placed) {
            Simulation._current_port = portNo;
            Simulation._selectedDock = transform.parent.gameObject;
            Simulation._parkingZone.active = true;
            Simulation._parkingZone.renderer.enabled = true;

            Simulation._parkingZone.renderer.material.color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
            // StartCoroutine runs randomPlaceBoats up to its first yield at once, so the parking
            // zone and label are already moved to their dock when the label is shown below.
            StartCoroutine(randomPlaceBoats());
            // noOfTourists must be set here, before randomPlaceTourists starts, because that
            // coroutine samples with it before its first yield.
            determineTouristsAndReputation();

            StartCoroutine(randomPlaceTourists());
            otherTownsReputation();

            //kavous!
            enableKavous(true);
            //label
            parkingLabel.SetActiveRecursively(true);
            //set bidders
            setBidders();

            //Tutorial Message
			Simulation.Functions_inst.Message_Help_Always(Simulation._ports[portNo] + StartGame.str_tutorial_AlwaysF);
			if(Simulation._destination_port == -1)
				Simulation.Functions_inst.Message_Help("6",StartGame.str_tutorial_6);
            else
                Simulation.Functions_inst.Message_Help("k", StartGame.str_tutorial_K);

            placed = true;
            UnityEngine.Debug.Log("ENTER PORT: " + portNo);
        }
    }



	//this sets the "exit port distance display".
    //it also cleans these up when the player steps out.
	public virtual void OnTriggerExit(Collider hit) {
		if (hit.gameObject.tag != "Boat") return;

		//don't deactivate collider if port is clicked
		if (Simulation._mode_port == true) return;
			
		//otherwise deactivate everything, reset
		if (placed) {
			Simulation._current_port = -1;
			Simulation._selectedDock = null;
			Simulation._parkingZone.active = false;

			parkingLabel.SetActiveRecursively(false);
			//boats
			StartCoroutine(removeBoats());
			//tourists
			StartCoroutine(removeTourists());
			//kavous
			enableKavous(false);
			
			placed = false;
			UnityEngine.Debug.Log("EXIT PORT: " + portNo);
		}
	}
	
	//[PING-PONG LABEL IF LOCATION IS A QUEST LOCATION]
	//enables the parking label for the village + toggles between pingpong/normal label
    public virtual void enableParkingLabel() {
		parkingLabel.SetActiveRecursively(true);
        // Only the destination port gets the ping-pong label. The two label scripts are always
        // switched opposite to each other.
        if (Simulation._destination_port == portNo) {
            parkingLabel.GetComponent<SelfRotateLabel>().enabled = false;
            parkingLabel.GetComponent<SelfPingPongLabel>().enabled = true;
		}
        else {
            parkingLabel.GetComponent<SelfRotateLabel>().enabled = true;
            parkingLabel.GetComponent<SelfPingPongLabel>().enabled = false;
		}
	}

	//Enables the fishing kavous visual
    public virtual void enableKavous(bool enable) {
		foreach (Transform child in gameObject.transform.parent) {
			// This matches any child of the parent whose name contains "kavos".
			if (child.gameObject.name.IndexOf("kavos") == -1) continue;
            if (enable == true) {
				child.gameObject.active = true;
			}
			else {
				child.gameObject.active = false;
			}
		}
	}

	//Sets a random list of indeces of future bidders
    public virtual void setBidders() {
        Simulation._bidders = new List<int>();
        // Int Random.Range excludes the upper bound, so bidder indices are 0 to 8. The loops
        // redraw until all three differ.
        Simulation._bidders.Add(UnityEngine.Random.Range(0,9));
        Simulation._bidders.Add(UnityEngine.Random.Range(0,9));
        //check for sameness
        while (Simulation._bidders[1] == Simulation._bidders[0]) {
            Simulation._bidders[1] = UnityEngine.Random.Range(0, 9);
        }
        Simulation._bidders.Add(UnityEngine.Random.Range(0, 9));
        //check for sameness
        while (Simulation._bidders[2] == Simulation._bidders[0] || Simulation._bidders[2] == Simulation._bidders[1]) {
            Simulation._bidders[2] = UnityEngine.Random.Range(0, 9);
        }
    }
   
	//randomplaceboats
	//pr: sets NPC boats to random positions around docks
	//post: got correct boat insertion
    public virtual IEnumerator randomPlaceBoats() {
        int randNo;
        int startNo;

        //randomly populate port with boats
		//choose random position from available Props 
		randNo = UnityEngine.Random.Range(0, PropsCount);
		startNo = randNo;
		
		GameObject _npcboat = null;
		
		// The randomly chosen dock becomes the player's parking spot and never gets an NPC boat.
		// The loop below fills every other dock once, walking the ring and wrapping to 0. For
		// example, with 4 docks and randNo 2, parking is at 2 and boats go to 3, 0, 1. With one
		// dock, no boat is placed.
		Simulation._parkingZone.transform.position = Props[startNo].position;
		Simulation._parkingZone.transform.rotation = Props[startNo].rotation;
		//and position the label accordingly
		parkingLabel.transform.position = Simulation._parkingZone.transform.position;
		int yPosLabel;
		yPosLabel = 26;
		Vector3 tmp;
		tmp = parkingLabel.transform.position;
		// The label keeps the dock's x and z but sits at a fixed world height of 26.
		tmp.y = yPosLabel;
		parkingLabel.transform.position = tmp;
		
		yield return null;
		
		//move to the next dock, the parking spot stays free
		startNo++;
		if (startNo == PropsCount) {
			startNo = 0;
		}
		
		//instantiate corresponding prefab at that position
		//quit when we've populated all the nodes
		while(startNo != randNo){
			//instantiate a random boat type
			int boat_rand;
			boat_rand = UnityEngine.Random.Range(0, Simulation._boatPrefabs.Length);
			_npcboat = Instantiate(Resources.Load("NPCBoats/" + Simulation._boatPrefabs[boat_rand]), Props[startNo].position, Props[startNo].rotation) as GameObject;
	
			// Kept so removeBoats can destroy them on exit.
			boatsInstantiated.Add(_npcboat);
			
			//set the other NPC boat properties (i.e. steering, imports, etc)
			setNPCBoat(_npcboat);
			
			yield return null;
			
			//move to the next dock
			//wrap indeces around for node ring
			startNo++;
			if (startNo == PropsCount) {
				startNo = 0;
			}
		}
	}


	//determineTouristsAndReputation
	//pr: determine number of tourists randomly and store in private list
	//post: sets noOfTourists to a number
	public virtual void determineTouristsAndReputation() {
		//reputation is implicit here.
        ///for now, 7 - assume rep = 7.
        noOfTourists = 7;
	}

    //randomPlaceTourists
	//pr: noOfTourists > 0, noOfTourists <= spotsPrefabs.length
	//post: spawns this many tourists randomly around island and starts appropriate animation 
    public virtual IEnumerator randomPlaceTourists() {
        string animName = null;
        Debug.Log("noOfTourists=" + noOfTourists);

		//pick noOfTourists random tourists from the available ones
		int[] touristIndices = RandFuncs.SampleRemove(Simulation._touristPrefabs.Length, noOfTourists);
		// With noOfTourists at 7, at least 7 tourist prefabs and 7 spots are needed.
		int[] spotIndices = RandFuncs.SampleRemove(spotsPrefabs.Length, noOfTourists);
		
        //instantiate its prefab there
        for (int i = 0; i < noOfTourists; ++i) {
			
            touristPrefab = Instantiate(Resources.Load("Characters/" + Simulation._touristPrefabs[touristIndices[i]]), spotsPrefabs[spotIndices[i]].position, spotsPrefabs[spotIndices[i]].rotation) as GameObject;
			
			//you need to activate rotation script too cause of parenting

            touristPrefab.GetComponentInChildren<SelfRotateLabel>().enabled = true;

            touristPrefab.GetComponentInChildren<ClickMan>().enabled = true;

            //spot info for which animation to initialize
            string spawn_name = spotsPrefabs[spotIndices[i]].gameObject.name;
            if (spawn_name == "spawn1") {
                animName = Simulation._spotsAnimation1[UnityEngine.Random.Range(0, Simulation._spotsAnimation1.Length)];
            }
            else if (spawn_name == "spawn2") {
                animName = Simulation._spotsAnimation2[UnityEngine.Random.Range(0, Simulation._spotsAnimation2.Length)];
            }
            else if (spawn_name == "spawn3") {
                animName = Simulation._spotsAnimation3[UnityEngine.Random.Range(0, Simulation._spotsAnimation3.Length)];
            }
			else if (spawn_name == "spawn5") {
                animName = Simulation._spotsAnimation5[UnityEngine.Random.Range(0, Simulation._spotsAnimation5.Length)];
            }
            else if (spawn_name == "spawn4") {
                animName = Simulation._spotsAnimation4[UnityEngine.Random.Range(0, Simulation._spotsAnimation4.Length)];

                //enable path following script
                touristPrefab.transform.parent = spotsPrefabs[spotIndices[i]];
                touristPrefab.GetComponent<HumanPath>().enabled = true;
            }
			//playAnimation for tourists
			touristPrefab.GetComponentInChildren<Animation>().Play(animName, PlayMode.StopAll);
			touristsInstantiated.Add(touristPrefab);

            yield return null;
        }
    }


	//pr:set the other portReputations
	//post: get values for other town's reputation
	public virtual void otherTownsReputation() {
		int repChange;
		//for town other than the current
		for (int i = 0; i < Simulation._portsReputation.Length; ++i) {
			if (i == portNo) continue;
			// The int range gives -1 to 3. Only -1, 0 and 1 are applied, so 2 and 3 leave a town
			// unchanged. The result is clamped to 0..10, and the current port is never touched.
			repChange = UnityEngine.Random.Range(-1,4);
			if(repChange<2){
				Simulation._portsReputation[i] = Simulation._portsReputation[i] + repChange;       	      Simulation._portsReputation[i] = Mathf.Clamp(Simulation._portsReputation[i],0,10);
			} 
		}
	}

	//Cleanup functions for the boats and tourists
    public virtual IEnumerator removeBoats() {
        // Objects are destroyed one per frame to spread the cost. Entries already destroyed
        // compare equal to null and are skipped. The field gets a new list at once, so the boats
        // of an entry during the removal are not in it.
        List<GameObject> boats = boatsInstantiated;
        boatsInstantiated = new List<GameObject>();
        for (int i = 0; i < boats.Count; ++i) {
            if (boats[i] == null) continue;
            Destroy(boats[i]);
            yield return null;
        }
    }
    public virtual IEnumerator removeTourists() {
        List<GameObject> tourists = touristsInstantiated;
        touristsInstantiated = new List<GameObject>();
        for (int i = 0; i < tourists.Count; ++i) {
            if (tourists[i] == null) continue;
            Destroy(tourists[i]);
            yield return null;
        }
    }

	//other helper functions
	//set steering, collider etc
    public virtual void setNPCBoat(GameObject _npcboat) {
		//for all boats
        // gravity stuff
        _npcboat.rigidbody.useGravity = false;
        _npcboat.rigidbody.mass = 3000f;
        // Gravity is off and Y is frozen, so only the direct position edits below change the
        // boat's height.
        _npcboat.transform.rigidbody.constraints = RigidbodyConstraints.FreezePositionY;
        // A boat without ConstantForce only gets bobbing and keeps its tag, layer and player
        // scripts.
        if (!_npcboat.constantForce)
        {
            _npcboat.GetComponent<BobbingBoat>().enabled = true;
            return;
        }
        else   
        {
            // Tag "NPC" and layer 20 mean these boats no longer pass the "Boat" tag check in the
            // port triggers.
            _npcboat.tag = "NPC";
            _npcboat.layer = 20;
            _npcboat.constantForce.enabled = false;
            //boat type
            int type = _npcboat.GetComponent<BoatValues>().boatType;
            //deactivate the player scripts
            _npcboat.GetComponent<MoveBoat>().enabled = false;
            _npcboat.GetComponent<Map>().enabled = false;
            _npcboat.GetComponent<SelfRotate>().enabled = false;
		    _npcboat.GetComponent<BobbingBoat>().enabled = true;

            //lower the boat
            float _npcFloater = _npcboat.transform.position.y - 0.4f;
            Vector3 _npcPos = _npcboat.transform.position;
            _npcPos.y = _npcFloater;
            _npcboat.transform.position = _npcPos;
            
            //mute all audio sources
            foreach (AudioSource c in _npcboat.GetComponentsInChildren(typeof(AudioSource))) {
                c.enabled = false;
            }

            
            //change type of set NPC Boat accordingly
            //MAZEMENO
            if (type == 1) {
                //change mass 
                _npcboat.rigidbody.mass = 5000f;
                //change position floater
                float _npcFloaterMod = _npcboat.transform.position.y - 0.5f;
                // Together with the 0.4 above, a type 1 boat ends 0.9 below its spawn height, with
                // mass 5000 instead of 3000.
                Vector3 _npcNewPos = _npcboat.transform.position;
                _npcNewPos.y = _npcFloaterMod;
                _npcboat.transform.position = _npcNewPos;
                //change mesh
                _npcboat.transform.Find("MainSail/BackSail").renderer.enabled = false;
                _npcboat.transform.Find("FrontSail").renderer.enabled = false;
                _npcboat.transform.Find("MazemenoBack").renderer.enabled = true;
                _npcboat.transform.Find("MazemenoFront").renderer.enabled = true;
                //deactivate movement script so Mazemeno doesn't roam around
                _npcboat.GetComponent<Sailboat>().enabled = false;
            }
            //POWER BOAT, deactivate particle emmiters
            if (type == 2) {
                //deactivate particle emmiters
                _npcboat.transform.Find("SternParticleEmitterLeft-Powerboat").gameObject.active = false;
                _npcboat.transform.Find("SternParticleEmitterRight-PowerBoat").gameObject.active = false;
            }
        }
	}
}
