/*
 * Runs the docking sequence for a dock trigger zone. While colliders tagged parking1 and parking2
 * stay inside, OnTriggerStay starts LerpLightColor, which fades the zone's material out over
 * lerpDuration seconds and, if the conditions still hold, calls docking. docking stops the boat
 * and scores it through getDockingStatistics when the dock differs from samePort. Reaching the
 * destination port opens a results window whose OK button starts portMode, while any other dock
 * charges the mooring fee and starts portMode at once. portMode moves the shared Simulation state
 * into port mode, repositions the camera and finally deactivates this object.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class ParkingZone : MonoBehaviour  {

	 /// <summary>
	 /// Before getDockingStatistics runs, this is read as a start time in Time.time seconds;
	 /// afterwards it holds the elapsed whole seconds used for the score and the mm:ss text.
	 /// </summary>
	 [NonSerialized]
	 public static int _secondsElapsed;
	
	//What colors we lerp
	private Color colorStart = new Color(1,1,1,1);
	/// <summary>
	/// Same white as colorStart with zero alpha, so the lerp fades the zone out.
	/// </summary>
	private Color colorEnd = new Color(1,1,1,0);
	
	/// <summary>
	/// Set by OnTriggerStay for colliders tagged parking1 and parking2; both must stay true for the
	/// fade to go on and for docking to start, and any trigger exit clears both.
	/// </summary>
	private bool inside1 = false;
	private bool inside2 = false;
	/// <summary>
	/// Set by docking so that a fade finishing later cannot dock a second time; OnEnable clears it.
	/// </summary>
	private bool parked = false;
	/// <summary>
	/// Copy of the boat's MoveBoat.b_DragForce; the fade and docking go on only while
	/// Simulation._drag_force differs from it.
	/// </summary>
	private float dragForce = 0;
	
	/// <summary>
	/// Name of the dock where portMode last ran; docking again at a dock of this name skips the
	/// score, the skippers' reputation change and stopping the countdown.
	/// </summary>
	public string samePort = String.Empty;
	
	/// <summary>
	/// Docking score from 0 to 100, set by getDockingStatistics and shown in the statistics text.
	/// </summary>
	public int _dockingRatio;
	
	//labels
	private bool showGUI = false;
	
	public float lerpDuration = 7f;
	
	/// <summary>
	/// earningsMsg and earningsMsgValues are two columns built by earningsBreakdown: labels on the
	/// left, signed amounts on the right.
	/// </summary>
	private string earningsMsg;
	private string earningsMsgValues;
	private string statisticsMsg;
	private string totalMsg;
	private string totalMsgValues;
	/// <summary>
	/// Reputation change as a percentage from playerReputationPercent; deviation_str is the text
	/// placed before it.
	/// </summary>
	private float deviation;
	private string deviation_str;
	
	public AudioClip click;
	
	public GUISkin hudSkin;
	private Rect m_DockingWindowRect;
	
	/// <summary>
	/// Each enable hides the window and clears the docking flags, so a re-enabled zone can dock
	/// again.
	/// </summary>
	public virtual void OnEnable() {
		
		showGUI = false;
		
		inside1 = false;
		inside2 = false;
		
		parked = false;
		
		
		// With no boat, dragForce keeps its previous value; OnTriggerStay reads it again later.
		if(Simulation._boat != null){
			dragForce = Simulation._boat.GetComponent<MoveBoat>().b_DragForce;
		}
	
		// Centres the 498 by 530 window roughly: on a 1280x720 screen it starts at x 440, y 100.
		float x = Screen.width * 0.5f	- 200;
		float y = Screen.height * 0.5f	- 260;
		
		m_DockingWindowRect = new Rect(x, y, 498,530);
	}
	
	//GUI
	public virtual void OnGUI () 
	{
		if(showGUI){
			
	        GUI.skin = hudSkin;
	        
	        // GUI.Window returns the window's rect, which is stored back each frame; the lambda
	        // ignores the window id and draws Tab_GUI.
	        m_DockingWindowRect = GUI.Window (0, m_DockingWindowRect, id => Tab_GUI(),string.Empty,new GUIStyle("bgEarnings"));
	        
		}
		
	}
	
	/// <summary>
	/// Draws the results window from the texts that successfullDocking and earningsBreakdown filled
	/// in.
	/// </summary>
	public virtual void Tab_GUI(){
		
		GUI.Label(new Rect(42,28,100,25),StartGame.str_statistics,new GUIStyle("fntWhite"));
		GUI.Label(new Rect(70,90,300,300),statisticsMsg,new GUIStyle("fntWhiteCenter"));
		
		GUI.Label(new Rect(42,200,100,25),StartGame.str_earningsBreakdown,new GUIStyle("fntWhite"));
		GUI.Label(new Rect(65,250,230,150),earningsMsg,new GUIStyle("fntWhiteRight"));
		GUI.Label(new Rect(305,250,170,150),earningsMsgValues,new GUIStyle("fntWhiteLeft"));
		
		GUI.Label(new Rect(65,390,230,30),totalMsg,new GUIStyle("fntWhiteRight"));
		GUI.Label(new Rect(305,390,100,30),totalMsgValues,new GUIStyle("fntWhiteLeft"));
		
		
		// After a successful docking, only this button moves the player into port; the
		// unsuccessful path starts portMode directly from docking.
		if(GUI.Button(new Rect(190,426,103,103),string.Empty,new GUIStyle("bidOK")))
		{
			AudioSource.PlayClipAtPoint(click, Vector3.zero);
			showGUI = false;
			StartCoroutine(portMode());
			
		}
	}

	//Lerp the color according to position between start and end
	public virtual IEnumerator LerpLightColor(Color col1, Color col2) {
		// t rises by 1/lerpDuration per second, so with lerpDuration 7 the fade takes about 7
		// seconds; leaving either trigger or a matching drag force ends it early without docking.
		float t = 0;
		float rate = (1.0f/lerpDuration);
		
		while (t < 1.0f) {
			if(!inside1){ 
				yield break;
			}else if(!inside2){ 
				yield break;
			}else if(Simulation._drag_force == dragForce)
			{
				yield break;
			}else{
				t += Time.deltaTime * rate;
				renderer.material.color = Color.Lerp(col1, col2, t);
				yield return null;
			}
		}
		// Docking after the full fade needs both triggers still occupied, Simulation._b_anchor
		// equal to 2, a differing drag force, docking mode on and no earlier docking.
		if(inside1 && inside2){
			if(Simulation._b_anchor != 2){
				yield break;
			}else if(Simulation._drag_force == dragForce)
			{
				yield break;
			}else if(!Simulation._mode_docking){
				yield break;
			}else if(parked){ 
				yield break;
			}else{
				docking();
			}
		}
	}
	
	//Lerp the color when something is inside the trigger
	public virtual IEnumerator OnTriggerStay(Collider hit) {
		
		// Unity calls this for each collider inside on every physics step, and each call starts a
		// fresh LerpLightColor; the flags stay set until OnTriggerExit.
		if(hit.gameObject.tag == "parking1"){
			inside1 = true;
		}
		if(hit.gameObject.tag == "parking2"){
			inside2 = true;
		}
		
		dragForce = Simulation._boat.GetComponent<MoveBoat>().b_DragForce;
		
		yield return StartCoroutine(LerpLightColor(colorStart, colorEnd));
	}
	
	public virtual void OnTriggerEnter(Collider hit) {
			
			// In tutorial phase 3 a timed tutorial message is shown once and the phase flag is
			// cleared; later entries show the help message instead.
			if(Simulation.Messages_inst._tut_phase_3){
				Simulation.Functions_inst.StartCoroutine(Simulation.Functions_inst.Message_Tutorial(StartGame.str_tutorial_0,0.1f));
				Simulation.Messages_inst._tut_phase_3 = false;
			}else{
				Simulation.Functions_inst.Message_Help("0",StartGame.str_tutorial_0);
			}
	}
	
	//Set to false
	public virtual void OnTriggerExit(Collider hit) {
		// Any collider leaving clears both flags, so running fades stop at their next check.
		inside1 = false;
		inside2 = false;
	}
	
	public virtual void docking(){
		
		// parked is set first so no other fade finishing later can run docking again.
		parked = true;
		ThrottleHandler.throttleIndicator = 0;
		
		Simulation.Functions_inst.setControlAllOff();
		
		Simulation._boat.transform.Find("Audio - Motor").audio.volume = 0;
		Simulation._target_speed = 0;
		Simulation._current_speed = 0;
		Simulation._boat.constantForce.enabled = false;
		Simulation._wakeObject.SetActiveRecursively(false);
		Simulation._boat.collider.isTrigger = true;
		
		// Layer 2 is Unity's built-in Ignore Raycast layer; the dock and its children, except
		// Anchor-Label, move there, and their labels and anchors are reset.
		Simulation._selectedDock.layer = 2;
		foreach (Transform child in Simulation._selectedDock.transform.GetComponentsInChildren<Transform>()) {
			if(child.gameObject.name == "Anchor-Label"){ 
				continue;
			}else{
				child.gameObject.layer = 2;
				child.gameObject.BroadcastMessage("resetLabel",1f,SendMessageOptions.DontRequireReceiver);
				child.gameObject.BroadcastMessage("removeAnchor",1f,SendMessageOptions.DontRequireReceiver);
			}
		}
		
		// Skinned meshes under the dock and all objects tagged character go back to the Default
		// layer.
		Component[] _renderers = Simulation._selectedDock.GetComponentsInChildren(typeof(SkinnedMeshRenderer));
		foreach (Renderer _renderer in _renderers) {
		  _renderer.gameObject.layer = LayerMask.NameToLayer("Default");
		}
		
		GameObject[] _chars = GameObject.FindGameObjectsWithTag("character");
		foreach (GameObject _char in _chars) {
		  _char.layer = LayerMask.NameToLayer("Default");
		}
		
		Simulation._b_anchor = 0;
		Simulation._b_info = 0;
		
		renderer.enabled = false;
		
		// Scoring happens only at a dock other than samePort.
		if(samePort != Simulation._selectedDock.name) {
			Simulation.Functions_inst.allSkippersReputation(-2,5);
			getDockingStatistics();
			Simulation.Countdown_inst.stopTimer();
		}
		
		// Reaching the destination clears it before successfullDocking; any other dock, or having
		// no destination, counts as unsuccessful and goes to port mode straight away.
		if(Simulation._destination_port != -1 && Simulation._destination_port == Simulation._current_port)
		{
			Simulation._destination_port = -1;
			successfullDocking();
		}else{
			unsuccessfullDocking();
			StartCoroutine(portMode());
		}
	}
	
	public virtual void successfullDocking(){
		
		Simulation.Functions_inst.updateCompletedJourneys(true);
		
		
		Simulation._inMission = false;
		// Elapsed seconds become mm:ss; 125 seconds gives 2 minutes 5 seconds, shown as 02:05.
		int time = Mathf.CeilToInt(_secondsElapsed);
		int seconds = time % 60;
		int minutes = (time / 60); 

		string elapsedReview = String.Format("{0:00}:{1:00}", minutes, seconds);
		
		if(_dockingRatio < 0){ _dockingRatio = 0; }
		
		// Docking again at the same port skipped getDockingStatistics, so, as in unsuccessfullDocking,
		// there is no ratio or time of this docking to show.
		statisticsMsg = String.Empty;
		
		if(samePort != Simulation._selectedDock.name) {
			statisticsMsg = StartGame.c_str10a + _dockingRatio + String.Format(StartGame.c_str10b, elapsedReview) + deviation_str + deviation + "%";
		}
		
		// earningsBreakdown fills the window columns and credits the money before the window
		// opens.
		earningsBreakdown();
		
		showGUI = true;
	}
	
	public virtual void unsuccessfullDocking(){
		
		Simulation._inMission = false;
		
		int time = Mathf.CeilToInt(_secondsElapsed);
		int seconds = time % 60;
		int minutes = (time / 60); 

		string elapsedReview = String.Format("{0:00}:{1:00}", minutes, seconds);
		
		// On this path only the mooring fee is charged; no earnings are added.
		int mooring = Simulation.Functions_inst.calculatePortFee(Simulation._current_port);
		
		string msg = StartGame.c_str12e + mooring + StartGame.moneySymbol + "\n";
		
		if(samePort != Simulation._selectedDock.name) {
			if(_dockingRatio < 0){ _dockingRatio = 0; }
			msg += StartGame.c_str10a + _dockingRatio + String.Format(StartGame.c_str10b, elapsedReview) + deviation_str + deviation + "%" + "\n";
		}
		
		
		if(Simulation._tourist != null) {
			// A trip whose time ran out was counted already, when TimeExpired cleared its destination.
			if(Simulation._destination_port != -1)
				Simulation.Functions_inst.updateCompletedJourneys(false);
			msg += StartGame.c_str12g;
		}
		
		Simulation.PopUp_inst.StartCoroutine(Simulation.PopUp_inst.Show_Immediate(msg));
		// _player_money is kept as a string, so it is parsed, reduced by the fee and passed to
		// setMoney.
		Simulation.Functions_inst.StartCoroutine(Simulation.Functions_inst.setMoney(int.Parse(Simulation._player_money) - mooring));
	}
	
	
	
	public virtual IEnumerator portMode(){
		
		// In port mode the boat is no longer driven by MoveBoat; it becomes kinematic and only
		// bobs in place.
		Simulation._mode_docking = false;
		Simulation._mode_port = true;
		
		Simulation._boat.GetComponent<MoveBoat>().enabled = false;
		Simulation._boat.rigidbody.isKinematic = true;
		Simulation._boat.GetComponent<BobbingBoat>().enabled = true;
		
		Simulation._target_speed = 0;
		Simulation._current_speed = 0;
		
		// The dock's own AudioSource is stopped and its clip replayed on the _port_music object's
		// source.
		AudioSource port_music = Simulation._selectedDock.GetComponent<AudioSource>();
		
		if(port_music != null){
			port_music.Stop();
			AudioSource cam_audio = Simulation._port_music.GetComponent<AudioSource>();
			cam_audio.clip = port_music.clip;
			Simulation._port_music.GetComponent<AudioSource>().Play();
		}
		
		if(Simulation._tourist != null) {
			Simulation.Functions_inst.destroyPassenger();
		}
		
		var charLabels = GameObject.FindGameObjectsWithTag("character");
		for (var i= 0; i < charLabels.Length; i++)
		{
			charLabels[i].renderer.enabled = true;
		}
		
		Simulation._camera_inner.camera.depth = -1;
	
		Simulation.Functions_inst.setControls();
		
		Simulation.Functions_inst.disableMissionObject();
		
		Simulation.Fader_inst.StartCoroutine(Simulation.Fader_inst.FadeOneSecond());
		
		// The camera moves only after a one-second wait, which starts together with the fade.
		yield return new WaitForSeconds(1);
		
		Simulation._selectedCameraPos.active = true;
		Simulation._camera.rigidbody.isKinematic = true;
		Simulation._camera.transform.position = Simulation._selectedCameraPos.transform.position;
		Simulation._camera.transform.LookAt(Simulation._boat.transform.position);
		Simulation._camera_inner.fieldOfView = 90;
		
		Cameras.SelectCamera(4);
		
		
		Simulation.BIDPassenger_inst.gameObject.active = true;
		
		yield return new WaitForSeconds(1);
		
		Simulation.Functions_inst.Message_Help_Or_Tutorial("4", StartGame.str_tutorial_4, StartGame.str_tutorial_tut9);
		
		Simulation.Functions_inst.StartCoroutine(Simulation.Functions_inst.Message_Tutorial(StartGame.str_tutorial_4,5));
		
		// A deactivated object gets no trigger calls, so the zone goes quiet; samePort is recorded
		// last so the next docking here is not scored again.
		gameObject.active = false;
		
		samePort = Simulation._selectedDock.name;
	}
	
	
	///////////////////////////////////////////////////////
	//statistics
	
	public virtual void getDockingStatistics(){
		
		//DECIDE RATIO
		_secondsElapsed = (int)(Time.time - _secondsElapsed);
		
		// _secondsElapsed has just become elapsed whole seconds (start 100, now 134 gives 34). Up
		// to 10 seconds scores 100; after that one point is lost per 2 seconds, so 34 seconds
		// loses (34-10)/2 = 12 and scores 88.
		if(_secondsElapsed <= 10){
			_dockingRatio = 100;
		}else{
			var lostPoints = (_secondsElapsed - 10) / 2;
			if(lostPoints > 99){_dockingRatio = 0;}else{_dockingRatio = 100 - (Mathf.RoundToInt(lostPoints));}
		}
		
		// Each collision since the last scoring costs 30 points and the count is reset; 88 with
		// two collisions becomes 28, and the clamp keeps any result within 0 to 100.
		if(MoveBoat.collisionCount > 0){
			_dockingRatio -= (30 * MoveBoat.collisionCount);
			MoveBoat.collisionCount = 0;
		}
		
		_dockingRatio = Mathf.Clamp(_dockingRatio, 0,100);
	
		
		int reputationChange;
		string _msg;
		
		// Integer Random.Range excludes its upper bound, so a score of 50 or less changes
		// reputation by -6 to -2 and a higher score by +2 to +6.
		if(_dockingRatio <= 50){
			
			reputationChange = UnityEngine.Random.Range(-6, -1);
			
			deviation = Simulation.Functions_inst.playerReputationPercent(reputationChange);
			
			// In tutorial mode a poor docking only shows the tutorial message; the reputation
			// change is not applied.
			if(Simulation._tutorial_mode){
				
				_msg = String.Format(StartGame.str_tutorial_tut8b,deviation);
				
				Simulation.Functions_inst.StartCoroutine(Simulation.Functions_inst.Message_Tutorial(_msg, 2.5f));
			}else{
				Simulation.Functions_inst.StartCoroutine(Simulation.Functions_inst.playerReputation(reputationChange));
			}
			
			deviation_str = StartGame.c_str10d;
		}else{
			reputationChange = UnityEngine.Random.Range(2, 7);
			
			deviation = Simulation.Functions_inst.playerReputationPercent(reputationChange);
			
			Simulation.Functions_inst.StartCoroutine(Simulation.Functions_inst.playerReputation(reputationChange));
			
			_msg = String.Format(StartGame.str_tutorial_tut8a,deviation);
				
			Simulation.Functions_inst.StartCoroutine(Simulation.Functions_inst.Message_Tutorial(_msg, 2.5f));
			
			deviation_str = StartGame.c_str10c;
		}
		
	}
	
	
	/// <summary>
	/// Builds the earnings lines in a fixed order: bid earnings, property rent, boat rent, mission
	/// items (subtracted) and mooring fee (subtracted), then credits the net total. Example: bid
	/// 200, rent 50, boat rent 30, 3 items at 10 and a fee of 20 give 200+50+30-30-20 = 230.
	/// </summary>
	public virtual void earningsBreakdown(){
		
		int nextMoney = Simulation._bid_earnings;
		
		earningsMsg = StartGame.c_str12a;
		
		// A zero amount is shown without a sign; each later amount goes on a new line of the
		// values column.
		if(nextMoney == 0) {
			earningsMsgValues = "0" + StartGame.moneySymbol;
		}else{
			earningsMsgValues = "+" + nextMoney + StartGame.moneySymbol;
		}
		
		var _sum = 0;
		int itemId;
		int itemPrice; 
		
		int id;
		int rep;
		int rent;
		
		// _ownedPropertyIds and _ownedPortIds are read with the same index; _ownedPortIds gives the port whose
		// reputation sets the rent.
		for(var i = 0; i < Simulation._ownedPropertyIds.Count; i++){
			itemId = Simulation._ownedPropertyIds[i];
			itemPrice = Simulation._propertiesSimilarOwned[itemId];
			
			id = Simulation._ownedPortIds[i];
			rep = Simulation._portsReputation[id];
			
			rent = Simulation.Functions_inst.calculatePriceForRent(itemId,rep);
			
			_sum += rent;
		}
		
		earningsMsg += StartGame.c_str12c;
		
		if(_sum == 0) {
			earningsMsgValues += "\n0" + StartGame.moneySymbol;
		}else{
			earningsMsgValues += "\n+" + _sum + StartGame.moneySymbol;
		}
		
		nextMoney += _sum;
		
		
		var _sumBoat = 0;
		// _boatOwnedTypes is read with the same index as _boatOwnedCosts.
		for(var j = 0; j < Simulation._boatOwnedCosts.Count; j++){ 
			// Water taxis earn no rent.
			if(Simulation._boatOwnedTypes[j] != StartGame.str_startBoatName){
				rent = Simulation.Functions_inst.calculateBoatPriceForRent(Simulation._boatOwnedCosts[j]);
				_sumBoat += rent;
			}
		}
		
		earningsMsg += StartGame.c_str12d;
		
		if(_sumBoat == 0) {
			earningsMsgValues += "\n0" + StartGame.moneySymbol;
		}else{
			earningsMsgValues += "\n+" + _sumBoat + StartGame.moneySymbol;
		}
		
		nextMoney += _sumBoat;
		
		//Items
		var taskItems = Simulation._missionItems * Simulation._missionTaskCost;
		// The item count and cost are reset once read, so this breakdown charges them only once.
		Simulation._missionItems = 0;
		Simulation._missionTaskCost = 0;
		
		earningsMsg += StartGame.c_str12b;
		
		if(taskItems == 0) {
			earningsMsgValues += "\n0" + StartGame.moneySymbol;
		}else{
			earningsMsgValues += "\n-" + taskItems + StartGame.moneySymbol;
		}
		
		nextMoney -= taskItems;
		
		var mooring = Simulation.Functions_inst.calculatePortFee(Simulation._current_port);
		
		earningsMsg += StartGame.c_str12e;
		
		if(mooring == 0) {
			earningsMsgValues += "\n0" + StartGame.moneySymbol;
		}else{
			earningsMsgValues += "\n-" + mooring + StartGame.moneySymbol;
		}
		
		nextMoney -= mooring;
		
		//Displaying the result
		
		totalMsg = StartGame.c_str12f;
		totalMsgValues = nextMoney.ToString() + StartGame.moneySymbol;
		
		// The net total, which can be negative, is added to the parsed money string and passed to
		// setMoney.
		Simulation.Functions_inst.StartCoroutine(Simulation.Functions_inst.setMoney(int.Parse(Simulation._player_money) + nextMoney));
	}
	
}
