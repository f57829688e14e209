/*
 * Replaces the system cursor with a 32x32 texture drawn at the mouse in OnGUI, except in photo and
 * preview modes. Every chkRate seconds Update samples the mouse, and if it has not moved since the
 * last sample the drawn cursor is hidden.
 */
using UnityEngine;

[System.Serializable]
public class Cursor : MonoBehaviour
{
	public static Texture2D cursorImage;
	public Texture2D cursorImagePoint;
	public Texture2D cursorImageDrag;
	
	public float chkRate;
	
	Vector3 lastMousePosition;
	Vector3 idleMousePosition;
	
	float nextCheck;
	public bool hideCursor;
	
	public Cursor ()
	{
		chkRate=2;
	}
	
	public void OnEnable ()
	{
		Screen.showCursor = false;
		
		lastMousePosition = Input.mousePosition;
		
		nextCheck=0;
		hideCursor = false;
		
		cursorImage = cursorImagePoint;
	}
	
	public void OnGUI ()
	{
		// Any move away from the position recorded when hiding shows the cursor again at once,
		// without waiting for the next sample.
		if (idleMousePosition != Input.mousePosition)
		{
			hideCursor = false;
		}
		
		if (hideCursor)
		{
			return;
		}
		
		if (!(Simulation._mode_photo || Simulation._mode_preview))
		{
			GUI.depth = -2;
			// Mouse y counts up from the bottom but GUI y counts down from the top, hence the
			// flip.
			GUI.DrawTexture(new Rect(Input.mousePosition.x, Screen.height - Input.mousePosition.y, 32, 32), cursorImage);
		}
	}
	
	public void Update ()
	{
		if (Time.time > nextCheck)
		{
			nextCheck = Time.time + chkRate;
			
			if (lastMousePosition != Input.mousePosition)
			{
				lastMousePosition = Input.mousePosition;
			}
			else
			{
				idleMousePosition = Input.mousePosition;
				hideCursor = true;
			}
		}
	}
}
