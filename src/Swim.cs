using UnityEngine;

/// <summary>
/// Steering, self-righting, speed and sinking for the swimmer, all applied per physics step in
/// FixedUpdate.
/// </summary>
[System.Serializable]
public class Swim : MonoBehaviour {

	public int crashforce;
	int rotationx;
	float rotationy;
	float rotationz;
	
	float positionx;
	float positiony;
	float positionz;
	
	/// <summary>
	/// Static, so the value is shared by every Swim instance and kept across disable and enable.
	/// </summary>
	[System.NonSerialized] public static float speed;
	public float pseudogravitation = -0.05f;
	public float rightleftsoft;
	public float rightleftsoftabs;
	public float divesalto;
	public float diveblocker;
	
	public float speed_neutral;
	public float speed_min = -20;
	public float speed_max = 80;
	public float rotate_up = 25;
	public float rotate_down = 40;
	public float rotate_leftright = 40;
	public float accelerate= 10;
	public float smoothTime  = 2;
	
	public void OnEnable()
	  {
		  // Clear the shared ground flag so a contact left over from before cannot zero speed
		  // after re-enabling.
		  Swim_groundtrigger.triggered = 0;	  
	 }
	 
	 public void OnDisable()
	  {
		  Swim_groundtrigger.triggered = 0;	  
	 }
     
	public void FixedUpdate()
	{
		// the hero will try to stand up always 
		rotationx = (int)transform.eulerAngles.x; //axis up/down
		rotationy = transform.eulerAngles.y; // axis left/right
		rotationz = transform.eulerAngles.z; // axis around his moving point
		
		positionx = transform.position.x; 
		positiony = transform.position.y; 
		positionz = transform.position.z;	
		
		if (!(Input.GetAxis("Vertical") > 0))
		{ transform.Rotate(Input.GetAxis("Vertical") * Time.deltaTime * rotate_up,0,0); } // swim up

		 
		if (Input.GetAxis("Vertical") > 0)
		{
			// Pitching down is blocked while pitch is between 60 and 100 degrees, so the dive
			// stops near straight down.
			if(rotationx < 60 || rotationx > 100)
			{ transform.Rotate(Input.GetAxis("Vertical") * Time.deltaTime * rotate_down,0,0); } // swim down
			
		} // swim down
		
		transform.Rotate(0, Time.deltaTime * rotate_leftright * rightleftsoft, 0, Space.World); // wobble right-left

		// Roll input shrinks as lean grows: with rightleftsoftabs 1 and diveblocker 0 the key has
		// no effect.
		transform.Rotate(0,0,Time.deltaTime*100*(1-rightleftsoftabs-diveblocker)*Input.GetAxis("Horizontal")*(-1)); // z-axis rotation controlled by keyboard
		
		// Roll 30 gives -0.66; on the other side, roll 330 gives 7.92 - 7.26 = 0.66, a mirror of
		// the same lean.
		if(!(Input.GetAxis("Horizontal") > 0) && !(rotationz <= 0) && !(rotationz >= 90)) rightleftsoft = rotationz*2.2f/100*(-1); // the hero on th eright side will rise
		if(!(Input.GetAxis("Horizontal") < 0) && !(rotationz <= 270)) rightleftsoft = 7.92f-rotationz*2.2f/100; // the hero on th eright side will rise
		
		if(!(rightleftsoft <= 1)) rightleftsoft = 1; // limit for right-left undulation
		if(!(rightleftsoft >= (-1))) rightleftsoft =(-1);
		// Tiny values snap to zero so the turn stops instead of drifting.
		if(rightleftsoft > -0.01f && rightleftsoft < 0.01f) rightleftsoft = 0;
		
		
		rightleftsoftabs = Mathf.Abs(rightleftsoft);	
		
				   
		if(!(rotationz >= 180) && !(Input.GetAxis("Horizontal") <= 0)) transform.Rotate(0,0,rightleftsoft * Time.deltaTime*30); else
			   	if(!(rotationz <= 180) && !(Input.GetAxis("Horizontal") >= 0)) transform.Rotate(0,0,rightleftsoft * Time.deltaTime*30); // rotate back when key to rotate is supressed
			
		if(!Input.GetButton("Horizontal")) 
		{
			if(!(rotationz >= 135))transform.Rotate(0,0,rightleftsoftabs *Time.deltaTime*(-20)); // back rotation if key to rotate z-axis is left	
			if(!(rotationz <= 225))transform.Rotate(0,0,rightleftsoftabs *Time.deltaTime*20); // forward rotation
		}
		
 		if(!(Input.GetButton("Vertical"))) // if no key is pressed then to make a rotation to normal
		{
			if(rotationx > 0 && rotationx < 180) transform.Rotate(Time.deltaTime*(-25),0,0); 
			if(rotationx > 0 && rotationx > 180) transform.Rotate(Time.deltaTime*25,0,0);
			if(rotationx < 0) rotationx = 0;
		}
		

		if(!(Input.GetMouseButton(0))  && !(speed <= speed_neutral)) 
		{
			speed = speed - (Time.deltaTime*accelerate);
			if(!(speed >=0 )) speed = 0;
			
		}
		if (Input.GetMouseButton(0) && !(speed >= speed_max))
		{
			speed = speed + (Time.deltaTime*accelerate);
			if(!(speed <= speed_max)) speed = speed_max;
		
		}
	
		
		float s;
    	// At speed_max 80 this moves 4 units per second.
    	s = speed / 20*Time.deltaTime;
		
		// s was already computed, so the step that hits the ground still moves.
		if(Swim_groundtrigger.triggered == 1) speed = 0;
		transform.Translate(Vector3.forward*s);
		if(!(speed > speed_neutral) && !(Input.GetMouseButton(0)) && Swim_groundtrigger.triggered == 0) transform.Translate(0, pseudogravitation*Time.deltaTime, 0); // gravitation
		
		
		
		if(!(positiony <= -3)) // above level -3: ease back down towards it
		{	
		// Moves a fraction of the gap each step, e.g. 2 * 0.02 = 4%, so the approach slows near
		// -3.
		var t= Mathf.Lerp( transform.position.y, -3, Time.deltaTime * smoothTime);
		var v = transform.position;
		v.y = t;
		transform.position = v;
		}
	}
}
