/*
 * While the game is in port mode, the object's scale is recomputed every frameInterval frames. The
 * new scale is proportional to the object's distance from the simulation camera, but never smaller
 * than the starting scale.
 */
using UnityEngine;

[System.Serializable]
public class ScaleToCameraDistance : MonoBehaviour {
	
	public float scaleFactor = 0.05f; //Adjust as wanted
	
	private Transform tr;
	private Transform cam_tr;
	private Vector3 startingScale;
	private Vector3 newScale;
	
	private float curDistance;
	private int frameInterval;
	
//=============================================
	public virtual void Start () {
		tr = transform;
		cam_tr = Simulation._camera.transform;
		startingScale =tr.localScale;
		// The interval is 3 to 8 frames, which staggers the work across instances.
		frameInterval = Random.Range(3,9); 	//random consecutive frame calculations
	}

//=============================================
	public virtual void Update () {
	   	if(!Simulation._mode_port)	{return;} //don't run if not in port mode
		if(Time.frameCount % frameInterval == 0){
			curDistance = Vector3.Distance(cam_tr.position, tr.position);
			newScale = startingScale * curDistance * scaleFactor;
			// Vector3.Max works component by component. With a scaleFactor of 0.05, a distance of
			// 40 doubles the starting scale, while at 10 the computed half-size is raised back to
			// the starting scale.
			tr.localScale = Vector3.Max(newScale, startingScale);
		}
	}
	
//=============================================	
	public virtual void Main () {
	}
}
