/*
 * Switches the simulation between sailing and anchoring at the selected dock by writing shared
 * static state on Simulation. buttonAnchorOn is a coroutine that enters docking mode, lowers the
 * sails on boat type 1 and brings the inner camera forward, then marks the dock hierarchy on the
 * Kavos layer and shows the anchor label. buttonAnchorCancel and buttonAnchorOff both leave
 * docking mode: they restore speed and drag from the boat's MoveBoat, show the parking zone again,
 * destroy every ropeLink object and clear the dock's children. buttonAnchorOff also turns boat
 * physics back on and restores the camera that buttonAnchorOn saved.
 */
using UnityEngine;
using System;
using System.Collections;

[System.Serializable]
public class DockingMode : MonoBehaviour {

	/// <summary>
	/// Camera index saved by buttonAnchorOn and read by buttonAnchorOff; when it is 0, camera 3 is
	/// selected instead.
	/// </summary>
	private int _oldCamera;
	
	/// <summary>
	/// The body runs only when started as a coroutine, and everything after yield return null runs
	/// one frame later, once the mode flags and controls are already set.
	/// </summary>
	public IEnumerator buttonAnchorOn () {
		Debug.Log ("buttonAnchorOn");
		//sailing (0), parking (1), waiting in the anchor (2)
		Simulation._b_anchor = 2;
		Simulation._mode_docking = true;
		Simulation._mode_sailing = false;
		
		// Only boat type 1 lowers its sails and has its target speed zeroed; other types keep
		// their target speed.
		if(Simulation._boat_type == 1) {
			Simulation.Functions_inst.StartCoroutine_Auto(Simulation.Functions_inst.bringSailsDown());
			Simulation._target_speed = 0;
		}
		
		// Depth 1 draws the inner camera above the others; both leave methods set it back to -1.
		Simulation._camera_inner.camera.depth = 1;
		Simulation.Functions_inst.setControls();
		_oldCamera = Simulation._cameraIndex;
		
		yield return null;
		
		Simulation._selectedDock.layer = LayerMask.NameToLayer("Kavos");
		// The result includes the dock's own transform, so the loop sets the root's layer again
		// along with every descendant.
		Transform[] children = Simulation._selectedDock.GetComponentsInChildren<Transform>();
		for(int i = 0; i < children.Length; i++) {
			children[i].gameObject.layer = LayerMask.NameToLayer("Kavos");
		}
		
		// The tutorial message appears only once, because clearing _tut_phase_1 sends every later
		// anchoring to the help message.
		if(Simulation.Messages_inst._tut_phase_1) {
			Simulation.Functions_inst.StartCoroutine_Auto(Simulation.Functions_inst.Message_Tutorial(StartGame.str_tutorial_tut5, 1f));
			Simulation.Messages_inst._tut_phase_1 = false;
		} else {
			Simulation.Functions_inst.Message_Help("8", StartGame.str_tutorial_8);
		}
		
		// Needs a direct child named anchor that carries an AnchorScript.
		Simulation._selectedDock.transform.Find("anchor").GetComponent<AnchorScript>().showLabel();
	}
	
	/// <summary>
	/// Returns to the parking state (1) without touching boat physics or the selected camera,
	/// unlike buttonAnchorOff.
	/// </summary>
	public void buttonAnchorCancel () {
		Debug.Log("@@"+Time.time+" buttonAnchorCancel");
		//sailing (0), parking (1), waiting in the anchor (2)
		Simulation._b_anchor = 1;

		// Boat type 1 raises its sails and switches to sailing mode; other types only refresh
		// their controls.
		if(Simulation._boat_type == 1) {
			Simulation.Functions_inst.StartCoroutine_Auto(Simulation.Functions_inst.bringSailsUp());
			Simulation.Functions_inst.setSailingMode();
		} else {
			Simulation.Functions_inst.setControls();
		}
		
		Simulation._camera_inner.camera.depth = -1;
		
		// Speed limit and drag go back to the values stored on the boat's MoveBoat.
		MoveBoat moveBoat = (MoveBoat) Simulation._boat.GetComponent(typeof(MoveBoat));
		Simulation._max_speed = moveBoat.b_MaxSpeed;
		Simulation._drag_force = moveBoat.b_DragForce;
		
		// The parking zone is made active, visible and tinted mid-grey.
		Simulation._parkingZone.active = true;
		Simulation._parkingZone.renderer.enabled = true;
		Simulation._parkingZone.renderer.material.color = new Color(0.5f, 0.5f, 0.5f, 1f);
		
		// Each rope's DestroyRope runs before its GameObject is destroyed.
		GameObject[] ropes = GameObject.FindGameObjectsWithTag("ropeLink");
		foreach(GameObject rope in ropes) {
			Rope2 ropeScript = rope.GetComponent<Rope2>();
			ropeScript.DestroyRope();
			UnityEngine.Object.Destroy(rope);
		}
		
		// Dock audio plays and port music stops only when the dock has an AudioSource.
		AudioSource dockAudio = (AudioSource) Simulation._selectedDock.GetComponent(typeof(AudioSource));
		if(dockAudio != null) {
			dockAudio.Play();
			Simulation._port_music.GetComponent<AudioSource>().Stop();
		}
		
		Simulation._selectedDock.layer = LayerMask.NameToLayer("Kavos");
		Transform[] children2 = Simulation._selectedDock.GetComponentsInChildren<Transform>();
		for(int i = 0; i < children2.Length; i++) {
			// DontRequireReceiver keeps objects that have no resetLabel, removeAnchor or
			// removeKavos handler from raising errors.
			children2[i].gameObject.BroadcastMessage("resetLabel", 1f, SendMessageOptions.DontRequireReceiver);
			children2[i].gameObject.BroadcastMessage("removeAnchor", 1f, SendMessageOptions.DontRequireReceiver);
			children2[i].gameObject.layer = LayerMask.NameToLayer("Kavos");
			Destroy(children2[i].gameObject.GetComponent<LineRenderer>());
			children2[i].gameObject.BroadcastMessage("removeKavos", 1f, SendMessageOptions.DontRequireReceiver);
		}
		
		Simulation._mode_docking = false;
		Simulation._mode_port = false;
	}
	
	/// <summary>
	/// Fully undocks: parking state, modes cleared, physics restored, passenger panel closed and
	/// the camera reselected.
	/// </summary>
	public void buttonAnchorOff () {
		Debug.Log("@@"+Time.time+" buttonAnchorOff");
		//sailing (0), parking (1), waiting in the anchor (2)
		Simulation._b_anchor = 1;
		Simulation._mode_port = false;
		Simulation._mode_docking = false;
		
		Simulation._parkingZone.active = true;
		Simulation._parkingZone.renderer.enabled = true;
		Simulation._parkingZone.renderer.material.color = new Color(0.5f, 0.5f, 0.5f, 1f);
		
		// Hands the boat back to physics: MoveBoat on, non-kinematic body, solid collider, bobbing
		// off and constant force on.
		MoveBoat moveBoat = (MoveBoat) Simulation._boat.GetComponent(typeof(MoveBoat));
		moveBoat.enabled = true;
		Simulation._boat.rigidbody.isKinematic = false;
		Simulation._boat.collider.isTrigger = false;	
		BobbingBoat bobbing = (BobbingBoat) Simulation._boat.GetComponent(typeof(BobbingBoat));
		bobbing.enabled = false;
		Simulation._boat.constantForce.enabled = true;
		
		MoveBoat moveBoatScript = (MoveBoat) Simulation._boat.GetComponent(typeof(MoveBoat));
		Simulation._max_speed = moveBoatScript.b_MaxSpeed;
		Simulation._drag_force = moveBoatScript.b_DragForce;
		
		Simulation._camera_inner.camera.depth = -1;

		Simulation.Functions_inst.setDockingMode();
		Simulation.BIDPassenger_inst.currentTab = Tab1.None;
		// Hides the passenger panel after resetting its tab to None.
		Simulation.BIDPassenger_inst.gameObject.active = false;
		
		// Hides the renderer of every object tagged character.
		GameObject[] characters = GameObject.FindGameObjectsWithTag("character");
		foreach(GameObject character in characters) {
			character.renderer.enabled = false;
		}

		GameObject[] ropes = GameObject.FindGameObjectsWithTag("ropeLink");
		foreach(GameObject rope in ropes) {
			Rope2 ropeScript = rope.GetComponent<Rope2>();
			ropeScript.DestroyRope();
			Destroy(rope);
		}
		
		AudioSource dockAudio = (AudioSource) Simulation._selectedDock.GetComponent(typeof(AudioSource));
		if(dockAudio != null) {
			dockAudio.Play();
			Simulation._port_music.GetComponent<AudioSource>().Stop();
		}
		
		if(Simulation._selectedCameraPos != null)
			Simulation._selectedCameraPos.GetComponent<AudioSource>().minDistance = 10f;
		
		// The camera is detached and made non-kinematic before the saved camera is selected.
		Simulation._camera.transform.parent = null;
		Simulation._camera.rigidbody.isKinematic = false;
		if(_oldCamera != 0) {
			Cameras.SelectCamera(_oldCamera);
		} else {
			Cameras.SelectCamera(3);
		}
		
		Simulation._selectedDock.layer = LayerMask.NameToLayer("Kavos");
		
		Transform[] children2 = Simulation._selectedDock.GetComponentsInChildren<Transform>();
		for(int i = 0; i < children2.Length; i++) {
			children2[i].gameObject.BroadcastMessage("resetLabel", 1f, SendMessageOptions.DontRequireReceiver);
			children2[i].gameObject.BroadcastMessage("removeAnchor", 1f, SendMessageOptions.DontRequireReceiver);
			children2[i].gameObject.layer = LayerMask.NameToLayer("Kavos");
			Destroy(children2[i].gameObject.GetComponent<LineRenderer>());
			children2[i].gameObject.BroadcastMessage("removeKavos", 1f, SendMessageOptions.DontRequireReceiver);
		}
	}
}
