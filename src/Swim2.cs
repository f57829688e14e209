/*
 * Steers a swimming object each frame from the Vertical and Horizontal axes and the Fire buttons.
 * It pitches, yaws and rolls the transform, derives bank and dive factors from the current Euler
 * angles, moves forward at a speed that drifts toward speed_neutral, then lifts or sinks the
 * object. Steering and speed changes depend on Swim_groundtrigger.triggered being 0 or 1. Derived
 * fields carry over, so each turn uses values from the previous frame.
 */
using UnityEngine;

[System.Serializable]
public class Swim2 : MonoBehaviour {

	public int  crashforce;
	
	private int  rotationx;
	private float  rotationy;
	private float  rotationz;
	
	private float  positionx;
	private float  positiony;
	private float  positionz;

//New Public Vars
	public float speed;
	public float uplift;
	public float pseudogravitation = -0.3f;
	
	public float rightleftsoft;
	public float rightleftsoftabs;
	public float divesalto;
	
	public float diveblocker;

	public float speed_neutral = 400f;
	public float speed_min = 300f;
	public float speed_max = 500f;

	public float rotate_updown = 80f;
	public float rotate_leftright = 30f;

	
	public virtual void Update () {
		
	//grep position and rotation values
		rotationx = (int) transform.eulerAngles.x;
		rotationy = transform.eulerAngles.y;
		rotationz = transform.eulerAngles.z;
		
		positionx = transform.position.x;
		positiony = transform.position.y;
		positionz = transform.position.z;

//vertical arrow maniuplations
		if (Input.GetAxis ("Vertical") <= 0 && !(speed<=speed_min) ) {
			transform.Rotate((Input.GetAxis ("Vertical")*Time.deltaTime*rotate_updown*0.4f), 0, 0); }	
			
		if (Input.GetAxis ("Vertical") > 0 && !(speed<=speed_min)) {
			transform.Rotate((0.8f - (divesalto )) * (Input.GetAxis ("Vertical")* Time.deltaTime*(rotate_updown)), 0, 0); }
	
//horizontal arrow maniuplations
		if( Swim_groundtrigger.triggered == 1){
			transform.Rotate(0, Input.GetAxis("Horizontal") * Time.deltaTime * rotate_leftright, 0, Space.World);
		}
		
		if( Swim_groundtrigger.triggered == 0){
			transform.Rotate (0, rightleftsoft *rotate_leftright*Time.deltaTime, 0, Space.World);
		}
			
		if( Swim_groundtrigger.triggered == 0){
			transform.Rotate (0, 0, Time.deltaTime * 100 *(1 - rightleftsoftabs - diveblocker)* Input.GetAxis("Horizontal")*-1, Space.Self);
		}
	
//axis rotationz
		if (!(Input.GetAxis("Horizontal")>0) && !(rotationz <= 0) && !(rotationz >= 90) ) {
			rightleftsoft = rotationz*2.2f/100 *-1 ; } //offset: *2.2f
			
		if (!(Input.GetAxis("Horizontal")<0) && !(rotationz<=270) ) {
			rightleftsoft = 3.96f*2 - rotationz*2.2f/100; }
			
		if( !(rightleftsoft<=1) ) {
			rightleftsoft=1; }
			
		if( !(rightleftsoft>=-1) ) {
			rightleftsoft=-1; }
		
		// Values within 0.01 of zero snap to zero, so the small drift yaw stops.
		if( (rightleftsoft < 0.01f && rightleftsoft > -0.01f) ) {
			rightleftsoft=0; }
	
		rightleftsoftabs = Mathf.Abs(rightleftsoft);
		
	//funtion for winkel angle
		if (rotationx < 90) {
			divesalto = (rotationx/50f );}
			
		if (rotationx > 90) { 
			divesalto = (-0.2f); }
		
	//function to block uplifting with acceleration on dive rotation
		if (rotationx < 90 ){
			diveblocker = (rotationx/100f); }
			
		else {
			diveblocker =  0;}
		
	//axis rotationx
		if( !(rotationz>=180) && ! (Input.GetAxis("Horizontal") <= 0)) {
			transform.Rotate (0, 0, rightleftsoft*Time.deltaTime*40);
		}
			
		if( !(rotationz<=180) && ! (Input.GetAxis("Horizontal") >= 0)) {
			transform.Rotate(0, 0, rightleftsoft*Time.deltaTime*40);
		}	
		
		if (!Input.GetButton("Horizontal")) {
			if ( !(rotationz>=135)) {
			transform.Rotate (0 , 0,  rightleftsoftabs*Time.deltaTime*-50); }
			if ( !(rotationz<=225)) {
			transform.Rotate (0 , 0,  rightleftsoftabs*Time.deltaTime*50); } 
		}

//rotate to horizontal without arrow
		if (!Input.GetButton("Vertical") && (Swim_groundtrigger.triggered == 0 )) {
			if ((rotationx > 0 && rotationx < 180)) {
            	transform.Rotate((Time.deltaTime*-30),0,0); }
			
			if ((rotationx > 0 && rotationx > 180)) {
				transform.Rotate((Time.deltaTime*30),0,0); }
		
			}
		
//speed settings
		transform.Translate (0, 0, ((speed/20) * Time.deltaTime));
		
		if( (Swim_groundtrigger.triggered == 0) &&  Input.GetButton("Fire1") && !(speed>=speed_max)) {
			speed = speed + Time.deltaTime*10;
		}
		
		if( (Swim_groundtrigger.triggered == 0) &&  Input.GetButton("Fire2") && !(speed<=speed_min)) {
			speed = speed - Time.deltaTime*10;
		}
		
		if( !(speed>=0) ) {
			speed = 0;
		}
		
		// With neither Fire button held, speed drifts toward speed_neutral at 10 per second, but
		// only while above speed_min.
		if( !(Input.GetButton("Fire1")) && !(Input.GetButton("Fire2")) && !(speed<=speed_min) && !(speed>=speed_neutral)) {
			speed = speed + (Time.deltaTime*10);
		}
		if( !(Input.GetButton("Fire1")) && !(Input.GetButton("Fire2")) && !(speed<=speed_min) && !(speed<=speed_neutral) ) {
			speed = speed - (Time.deltaTime*10);
		}
		
		// Uses the uplift from the previous frame before recomputing it from speed.
		transform.Translate (0, (uplift*Time.deltaTime)/10, 0);
		uplift = 0.5f * speed;
		
		if( !(speed>speed_neutral) && (Swim_groundtrigger.triggered == 0)) {
			transform.Translate (0, (pseudogravitation*Time.deltaTime)/10, 0);	
		}
		
		// Whenever the height read at the start of the frame is above -3, the object is set back
		// to y = -3.
		if( !(positiony<=-3) ) {
			Vector3 clampedPos = transform.position;
			clampedPos.y = -3;
			transform.position = clampedPos;
		}
	}
	
	
	 
	 public virtual void  OnCollisionEnter ( Collision collision  )  {
	 }
}
