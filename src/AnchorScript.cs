using UnityEngine;

[System.Serializable]
public class AnchorScript : MonoBehaviour
{
	public GameObject myLabel;
	
	// Use this for initialization
	public virtual void Start () {
		// The label is hidden on start. showLabel makes it visible.
		myLabel.active = false;
	}
	
	public virtual void showLabel ()
	{
		myLabel.active = true;
	}
}
