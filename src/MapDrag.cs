using UnityEngine;

public class MapDrag : MonoBehaviour
{
    public float dragSpeed = -10;
    public float damping = 1.5f;
    public float dampingReset = 0.3f;
    public float timeToPause = 1.5f;

    private Vector3 dragOrigin;
    private Vector3 originPos;
    private Transform tr, parent_tr;
    private float timeleft;
    private Vector2 mapPosition;

    void Start()
    {
        originPos = new Vector3(0,56,-1.5f);
        tr = transform;
        parent_tr = transform.parent;
    }
    void Update()
    {
        if(BID_Other.mapFocus){//As long as the player has the map out, he cannot drag the map, to interact with map UI
            return;
        }
        if (Input.GetMouseButtonDown(0))
        {
            dragOrigin = Input.mousePosition;
            return;
        }
        
        // After the last drag, waits timeToPause seconds, then eases back toward originPos at a
        // rate set by dampingReset.
        if(!Input.GetMouseButton(0)) 
        {
            timeleft -= Time.deltaTime;
            if(timeleft>=0)
            {
                return;
            }
            tr.localPosition = Vector3.Lerp(tr.localPosition,originPos,Time.deltaTime * dampingReset);
            return;
        }
        //Map bounds code (map moves abs position from the GAME (becuase parent is not in place):
        mapPosition.x = parent_tr.position.x + tr.localPosition.x;
        mapPosition.y = parent_tr.position.z + tr.localPosition.z;
        // Dragging applies only while parent position plus local offset stays within x
        // -1400..-1000 and z -780..-380. Once outside, the map stays put until the reset eases it
        // back.
        if(mapPosition.x >= -1400 && mapPosition.x <= -1000 && mapPosition.y >= -780 && mapPosition.y <= -380)
        {
            timeleft = timeToPause;
            // Speed comes from the mouse's offset from the press point in viewport units, so
            // holding still off the press point keeps scrolling. A negative dragSpeed moves the
            // map against the mouse.
            Vector3 pos = Camera.main.ScreenToViewportPoint(Input.mousePosition - dragOrigin);
            Vector3 move = new Vector3(pos.x * dragSpeed, 0, pos.y * dragSpeed);
            tr.Translate(move * Time.deltaTime * damping, Space.World);
        }
    }
}
