/*
 * Releasing the right mouse button casts a ray up to 800 units along the main camera's forward
 * axis and, on a MissionItem, scores the shot from 0 to 100 and logs it; OnGUI draws photo over
 * the whole screen.
 */
using UnityEngine;

[System.Serializable]
public class TestPhoto : MonoBehaviour 
{
	
	public Texture2D photo;
	
	private float nativeVerticalResolution = 1200f;
	private float nativeHorizontalResolution = 1600f;
	
	public void Update ()
	{
		
		if (Input.GetMouseButtonUp(1))
		{	

			takeShot();
			
		}
		
	}
		
		public void OnGUI()
		{
			// Scales a 1600 by 1200 layout to the screen: at 800 by 600 both factors are 0.5, so
			// the full-size rect fills it.
			GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(Screen.width / this.nativeHorizontalResolution, Screen.height / this.nativeVerticalResolution, 1));
			GUI.DrawTexture(new Rect(0, 0, this.nativeHorizontalResolution, this.nativeVerticalResolution), photo);	
		}
		
		public void takeShot()
		{
			RaycastHit hit = new RaycastHit();
			print("Shoot");
			if (Physics.Raycast(Camera.main.transform.position, Camera.main.transform.forward, out hit, 800)) 
			{
				if (hit.transform.tag == "MissionItem")
				{
					
					float target_distance = Vector3.Distance(hit.point, hit.transform.position);
					
					float accuracy_bounds = (hit.collider.bounds.size.x * hit.collider.bounds.size.y) / 13;

					int shotPercent = 0;
					// The offset is the gap between hit point and target pivot. Outside 0.4 to the
					// bounds, distance 100 and offset 2 give ceil(75) = 75; inside, 50 + ceil(7.5)
					// = 58.
					if (target_distance <= 0.4f || target_distance >= accuracy_bounds) 
					{
						shotPercent = Mathf.CeilToInt(hit.distance*(1.5f/target_distance));
					}
					else 
					{
						shotPercent = 50 + Mathf.CeilToInt(hit.distance*0.075f);
					}
					
					shotPercent = Mathf.Clamp(shotPercent, 0, 100);
					
					Debug.Log(hit.collider.bounds.size.x +"  "+ hit.collider.bounds.size.y );
					Debug.Log("@@ HIT: " + hit.transform.name +"  "+ hit.transform.tag + "...accuracy:" + target_distance + " dist:" + hit.distance + " shotPercent:" + shotPercent + " bounds:" + accuracy_bounds);
					
				}		
			}
		}
				
	
}
