/*
 * Runs two endless coroutines for as long as the component is enabled. Selling_Check clears
 * _ownedSalePrices every 180 s. Property_Check wakes every periodicalTime seconds. Once more than
 * four ticks have passed and the Pause and Simulation state checks all let it through, it picks a
 * random property type and port and finds the captain listed as owning that property there. It
 * then adds an extra listing through getRandomPort, adjusts skipper reputations and shows a
 * property alert. The chosen id, picture, file number, captain and port stay in fields, so
 * showPropertyOnSale can pass them to the bid screen later. Property_Check_Test runs one such
 * round with logging and without the state checks.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Properties : MonoBehaviour {
	
	public int[] propertiesTypes;
	public float periodicalTime = 60;       // check property updates every time (in sec)
	
	private int propertyId;
	private int captainId;
	private int portId;
	private Texture2D propertypic;
	private int propertyFile;
	
//=============================================	
	public virtual void Start () {

		// Started by name so StopAllCoroutines in OnDisable ends them. Start runs only once, so
		// re-enabling the component does not restart them.
		StartCoroutine("Property_Check", periodicalTime);
		StartCoroutine("Selling_Check", 180f);  // 3min
	}

	public virtual void OnDisable() {
		StopAllCoroutines();
	}	
	
//========================================================================
		public virtual IEnumerator Selling_Check(float waitTime) {
		while (true) {
			// The wait comes first, so the first clearing happens 180 s after Start.
			yield return new WaitForSeconds(waitTime);
			//
			for(int i=0; i<Simulation._ownedSalePrices.Count; i++){
				// Every 180 s each _ownedSalePrices entry is reset to 0, whatever it held.
				Simulation._ownedSalePrices[i] = 0;
			}
		}
	}
//========================================================================
	
	public virtual IEnumerator Property_Check(float waitTime) {
		int count =0; //wait a 1/4 of time, but check in the full time
		
		while (true) {
			yield return new WaitForSeconds(waitTime);
			count++;
			// With periodicalTime 60, the first attempt comes on the fifth tick, at 300 s. Since
			// count is reset only after an alert, each skipped tick after that retries on the next
			// tick.
			if(count>4){   //4times waitTime
				if(Pause._IsGamePaused == true){	continue;	}
				if(Simulation._b_radar != 0){		continue;	}
				if(Simulation._missionId != -1){	continue;	}
				if(Simulation._player_damage >= 0){	continue;	}
				if(Simulation._mode_port == true){	continue;	}
				if(Simulation._mode_docking == true){continue;	}
				if(Simulation._mode_sailing == false){continue;	}
				if(Simulation._mode_dive == true){	continue;	}
				if(Simulation._mode_preview == true){continue;	}
				if(Simulation._mode_pirate == true){continue;	}
				if(Simulation._tutorial_mode == true){continue;	}
				//
				
				propertyFile = Random.Range(0, propertiesTypes.Length);
				propertyId = propertiesTypes[propertyFile];
				propertyFile += 1;
				propertypic = Resources.Load("properties/"+propertyFile) as Texture2D;
				portId = Random.Range(0, Simulation._totalPorts);
				captainId = -1;

				// Entries are (port, captain, property) triples. The first match for this port and
				// property gives the captain; otherwise captainId stays -1.
				for(int i=0; i<Simulation._portsCaptainsProperties.Count; i++){
					if(Simulation._portsCaptainsProperties[i].x == portId){
						if(Simulation._portsCaptainsProperties[i].z == propertyId){
							captainId = (int)Simulation._portsCaptainsProperties[i].y;	
							break;
						}
					}
				}
				// Waiting one frame spreads the listing and reputation work over a frame after the
				// lookup.
				yield return null;
				getRandomPort(portId, propertyId);
				Simulation.Functions_inst.allSkippersReputation(-2, 5);
				
				// No alert is shown, and count stays above 4, so the next tick tries again.
				if(captainId == -1 && Simulation._portsReputation[portId] == 10)	{	continue;	}

				string thisMessage = Simulation._properties[propertyId] + StartGame.str_PropertyAlert;	
				Simulation.PopUp_inst.StartCoroutine_Auto(Simulation.PopUp_inst.Show_Immediate_Property(thisMessage));
				// After an alert, at least five more ticks pass before the next one.
				count = 0; //reset
			}
		}
	}
		
		/// <summary>
		/// Uses the fields set by the most recent Property_Check or Property_Check_Test round.
		/// </summary>
		public virtual void showPropertyOnSale() {
			Simulation.KeyPress_inst.hideMenu();
			Simulation.BIDProperty_inst.gameObject.active = true;
			Simulation.BIDProperty_inst.showInfo(propertyId, propertypic, propertyFile, captainId, portId);
		}
	/// <summary>
	/// The local captainId and the parameters hide the fields of the same names, so the fields keep
	/// the values from the lookup. The captain is drawn from 0 to 8. The search starts at the port
	/// after portId and wraps at _totalPorts: with 12 ports and portId 11, it starts at 0. The loop
	/// ends only when it reaches a port with reputation below 10.
	/// </summary>
	public virtual void getRandomPort(int portId, int propertyId){
		int captainId = Random.Range(0, 9);
		int portId2 = portId+1;
		if(portId2 == Simulation._totalPorts)	portId2 = 0;
		while(true){   //find a port with reputation lower than 10
			if(Simulation._portsReputation[portId2] < 10) { break; }
			portId2 +=1;    //try next port
			if(portId2 == Simulation._totalPorts)	portId2 = 0; 
		}
		
		//=============================
		bool alreadyListed = false;

		// An exact triple match means this captain already lists this property at that port, so
		// nothing is added.
		for(int i=0; i<Simulation._portsCaptainsProperties.Count; i++){
			if(Simulation._portsCaptainsProperties[i].x == portId2){
				if(Simulation._portsCaptainsProperties[i].y == captainId){
					if(Simulation._portsCaptainsProperties[i].z == propertyId){
						alreadyListed = true;	//already found
						break;
					}
				}
			}
		}
		if(alreadyListed == false){				//not found, so add it
			// Each added listing raises the port's reputation by 1. Once a port reaches 10, later
			// searches pass over it.
			Simulation._portsReputation[portId2] +=1;
			Simulation._captainsProps[captainId] = Simulation._captainsProps[captainId] +1;
			Simulation._portsCaptainsProperties.Add(new Vector3(portId2, captainId, propertyId));  //add it to list
			// The reputation change is an integer from -2 to 6, since the maximum is excluded.
			Simulation._captainsRep[captainId] = Simulation.Functions_inst.skipperReputation(captainId, Simulation._captainsRep[captainId], Random.Range(-2, 7));
			Debug.Log("@@ XTRA-ADD. Skipper "+captainId+" properties:"+Simulation._captainsProps[captainId]+" port:"+portId2+"  ("+Simulation._portsReputation[portId2]+")");
		}
	}
	
	/// <summary>
	/// Follows the same selection and listing steps as Property_Check. It ends without an alert
	/// only when no captain was found and the port's reputation is 10.
	/// </summary>
	public virtual IEnumerator Property_Check_Test() {
				
				propertyFile = Random.Range(0, propertiesTypes.Length);
				propertyId = propertiesTypes[propertyFile];
				propertyFile += 1;
				propertypic = Resources.Load("properties/"+propertyFile) as Texture2D;
				portId = Random.Range(0, Simulation._totalPorts);
				captainId = -1;
				
				for(int i=0; i<Simulation._portsCaptainsProperties.Count; i++){
					if(Simulation._portsCaptainsProperties[i].x == portId){
						if(Simulation._portsCaptainsProperties[i].z == propertyId){
							captainId = (int)Simulation._portsCaptainsProperties[i].y;	//found existing property
							print("Port: "+portId+" (rep:"+Simulation._portsReputation[portId]+")  captainId: "+captainId+"  propId: "+propertyId+" -- all props: "+Simulation._portsCaptainsProperties.Count);
							break;
						}
					}
				}
					yield return null;
					getRandomPort(portId, propertyId);
					Simulation.Functions_inst.allSkippersReputation(-2, 5);
					

				if(captainId == -1) {	//no property for sale	
					print("Port: "+portId+" (rep:"+Simulation._portsReputation[portId]+")  captainId: NONE  propId: "+propertyId+"-- all props:"+Simulation._portsCaptainsProperties.Count);
					if(Simulation._portsReputation[portId] == 10) { print (portId+" is 10!!"); yield break;}//set off alert again	
				}
				string thisMessage = Simulation._properties[propertyId] + StartGame.str_PropertyAlert;	
				Simulation.PopUp_inst.StartCoroutine_Auto(Simulation.PopUp_inst.Show_Immediate_Property(thisMessage));
	}
//=============================================		
	public virtual void Main () {
	}
}
