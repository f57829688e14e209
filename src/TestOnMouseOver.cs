using UnityEngine;

[System.Serializable]
public class TestOnMouseOver : MonoBehaviour {

	private GUILayer guiLayer;
	
	 public virtual void Start ()
	 {
      // This needs a GUILayer on the same object. Without one, guiLayer is null and Update throws
      // every frame.
      guiLayer = GetComponent(typeof(GUILayer)) as GUILayer;
	}

     public virtual void Update()
     {
         if (guiLayer.HitTest(Input.mousePosition) != null)
         {
             Debug.Log(guiLayer.HitTest(Input.mousePosition).name);
         }
     }
	
}
