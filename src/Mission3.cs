using UnityEngine;
using System.Collections;

/// <summary>
/// Storm mission. It spawns a tornado near the mission collider and ends through WrapUp,
/// missionFailed or missionFailedSinking. The failure paths set failed so Update starts no further
/// ending.
/// </summary>
[System.Serializable]
public class Mission3 : MonoBehaviour {
	public int spawnSizeArea = 80;
	public GameObject tornadoPrefab;

	public AudioClip missionSuccessMusic;
	
	
	private float old_Freq;
	private MoveBoat mvBoat;
	GameObject tornado;
	private Vector2 insideArea; //inside area where contact starts
	private bool failed;
	

	public virtual void OnEnable () {
        if(Simulation._mission3 == null) return; //if this mission has been completed before, the barrels have been destroyed
		//very important!
		Simulation._b_radar = 1;
		Simulation._ding_snd.GetComponent<AudioSource>().Play();
		//pick random point within spawnRadius
		insideArea= Random.insideUnitCircle * spawnSizeArea;
		// The offset lies on the XZ plane only, so this object sits at most spawnSizeArea (80 by
		// default) horizontally from the collider, at the collider's height.
		transform.position = new Vector3(insideArea.x,0,insideArea.y) + Simulation._missionCollider.position;
		//instantiate thunder cloud object
		tornado = Instantiate(tornadoPrefab,transform.position, Quaternion.identity) as GameObject;

		mvBoat = Simulation._boat.GetComponent<MoveBoat>();
		if(mvBoat!=null){
			// Saved so every ending can restore the boat's wave frequency after the storm sets it
			// to 2.5.
			old_Freq = mvBoat.waveFreq1;
		}
		failed=false;
		Simulation.PopUp_inst.StartCoroutine_Auto(Simulation.PopUp_inst.Show_Immediate(StartGame.str_MissionObjective3));
		StartCoroutine_Auto(showCameraPreview());
	}
	//
	public virtual IEnumerator showCameraPreview(){
		Vector3 xz = Random.onUnitSphere *40;
		
		Vector3 cameraAt = new Vector3(xz.x,3,xz.y) + tornado.transform.position;
		
		Simulation._mode_preview= true;
		Simulation._camera_inner.depth= 0;
		// The current camera index is kept and written back after two seconds, when the preview
		// ends.
		int camIndex = Simulation._cameraIndex;
		Cameras.SelectCamera(8);
		Simulation._camera.GetComponent<CameraPreview>().StartCoroutine_Auto(Simulation._camera.GetComponent<CameraPreview>().showTornado(cameraAt,tornado));
		yield return new WaitForSeconds(2);
		Simulation._cameraIndex= camIndex;//return back
	}
	
	/*
	move thunder cloud box in a random manner but keep within range
	
	*/
	public virtual IEnumerator moveTornado(){
		while(Simulation._mode_storm){
			Vector3 pointA = tornado.transform.position;
			// Each leg targets a point within 230 units of this object. Lerping between such
			// points keeps the tornado inside that disc.
			insideArea = Random.insideUnitCircle * 230;
			Vector3 pointB = transform.position + new Vector3(insideArea.x,0,insideArea.y);
			yield return StartCoroutine_Auto(MoveObject(tornado.transform,pointA,pointB, 60.0f ));
		}
	}
	public virtual void Update () {	
		if(failed){
			return;
		}
		// Checks run in priority order: timeout first, then docking (success), then damage.
		if (Simulation._player_time_remaining < 1) {			
			missionFailed();
		} else if (Simulation._mode_docking) {			
			WrapUp();
		} else if (Simulation._player_damage >= 0 && Simulation._b_radar!=0) {			
			StartCoroutine_Auto(missionFailedSinking());
		}
	}
	//=======================================================
	//=======================================================
	//enter the storm only once, show particles for a while otherwise it will cause galare
	public virtual IEnumerator OnTriggerEnter (Collider hit) {
		if (hit.gameObject.tag== "Boat"){
			Simulation._mode_storm= true;
			// This multiplies again on every entry. The endings set drag back to b_DragForce
			// rather than dividing, so repeated entries don't carry over.
			Simulation._drag_force *=6;
			mvBoat.waveFreq1 = 2.5f;
			StartCoroutine_Auto(moveTornado());//object follows player around
			
			Simulation.PopUp_inst.StartCoroutine_Auto(Simulation.PopUp_inst.Show_Immediate(StartGame.str_stormOn));
			yield return new WaitForSeconds(6);//wait the player enjoys, then show other messages
			//tell the player they must leave the storm
			Simulation.Functions_inst.Message_Help("j",StartGame.str_tutorial_J);
		}
		
	}
	//=======================================================
	public virtual void OnTriggerExit (Collider hit) {
		// The _mode_storm check stops an exit with no matching entry from completing the mission.
		if (hit.gameObject.tag== "Boat" && Simulation._mode_storm){
			WrapUp();
	    }
	}
	//=======================================================
	public virtual IEnumerator MoveObject (Transform thisTransform, Vector3 startPos, Vector3 endPos, float time)
	{
	    var i= 0.0f;
	    // With time 60, i grows by deltaTime/60 each frame, so one leg takes about 60 seconds.
	    // Lerp clamps i above 1 to endPos.
	    var rate= 1.0f / time;
	   while (i < 1.0f) {
			if(!Simulation._mode_storm){
				//may have ended while coroutine is in middle of moving object
				break;
			}
	        i += Time.deltaTime * rate;
	        thisTransform.position = Vector3.Lerp(startPos, endPos, i);
	        yield return null;
	    }
	}
	

	
	//======================================================
	//deal with OnTriggerExit
	public virtual void WrapUp() {
		//radar active no longer needed because its mode storm and everyone knows location
		Simulation._b_radar = 0;
		Simulation._radar.active = false;
        Simulation._mode_preview = Simulation._mode_storm = false;
		Simulation._drag_force = mvBoat.b_DragForce;
		mvBoat.waveFreq1 = old_Freq;
		mvBoat.constantForce.force = new Vector3 (0.0f, 0.0f, 0.0f);
		Simulation.Functions_inst.updateCompletedMissions(true);
		
		Destroy(tornado);
		tornado=null;
	
		Simulation.Functions_inst.PlayAudioClip(missionSuccessMusic,Vector3.zero , 0.3f);
		Simulation.PopUp_inst.StartCoroutine_Auto(Simulation.PopUp_inst.Show_Immediate(StartGame.str_stormOff));
		Simulation.Functions_inst.disableMissionObject();
		Simulation.Functions_inst.setControls();//bring sails up for eg
	}
	//=======================================================
	public virtual void missionFailed() {
		failed=true;
		//radar active no longer needed because its mode storm and everyone knows location
		Simulation._b_radar = 0;
		Simulation._radar.active = false;
        Simulation._mode_preview = Simulation._mode_storm = false;
		Simulation._drag_force = mvBoat.b_DragForce;
		mvBoat.waveFreq1 = old_Freq;
		mvBoat.constantForce.force = new Vector3 (0.0f, 0.0f, 0.0f);
		Simulation.Functions_inst.updateCompletedMissions(false);
		
		Destroy(tornado);
		tornado=null;
	
		Simulation.Functions_inst.disableMissionObject();//mission3.disable mission object just because de-activates captain text
		Simulation.Functions_inst.Message_Help("i",StartGame.str_tutorial_I);
	}
//=======================================================
	public virtual IEnumerator missionFailedSinking() {
		// Set before the first yield, so Update, which calls this every frame while damage is at
		// least zero, starts only one sinking coroutine.
		failed=true;
		//radar active no longer needed because its mode storm and everyone knows location
		Simulation._b_radar = 0;
		Simulation._radar.active = false;
        Simulation._mode_preview = Simulation._mode_storm = false;
		Simulation._drag_force = mvBoat.b_DragForce;
		mvBoat.waveFreq1 = old_Freq;
		mvBoat.constantForce.force = new Vector3 (0.0f, 0.0f, 0.0f);
		Simulation.Functions_inst.updateCompletedMissions(false);
		// Boat settings are restored at once, but the popup and the tornado removal wait six
		// seconds.
		yield return new WaitForSeconds(6);
		Simulation.PopUp_inst.StartCoroutine_Auto(Simulation.PopUp_inst.Show_Immediate(StartGame.str_sinking));
		
		Destroy(tornado);
		tornado=null;
	
		Simulation.Functions_inst.disableMissionObject();//mission3.disable mission object just because de-activates captain text
		Simulation.Functions_inst.Message_Help("i",StartGame.str_tutorial_I);
	
	}
	//======================================================
	//help was in Simulation 
	public virtual void hideTornado(){
		ParticleSystem lightningbolt = tornado.GetComponent<ParticleSystem>();
		Destroy(tornado);
		tornado=null;
	}
//=======================================================
	public virtual Vector3 RandomCircle ( Vector3 center ,   float radius  )
	{
		float ang = Random.value * 360;
		Vector3 pos=new Vector3();
		// Example: ang 90 gives x = center.x + radius and z = center.z. y is copied from center.
		pos.x = center.x + radius * Mathf.Sin(ang * Mathf.Deg2Rad);
		pos.z = center.z + radius * Mathf.Cos(ang * Mathf.Deg2Rad);
		pos.y = center.y;
		return new Vector3(pos.x,pos.y,pos.z);
	}
}
