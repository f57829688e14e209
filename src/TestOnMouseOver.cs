using UnityEngine;

[System.Serializable]
public class TestOnMouseOver : MonoBehaviour {

	private GUILayer test;
	
	 public virtual void Start ()
	 {
      // This needs a GUILayer on the same object. Without one, test is null and Update throws
      // every frame.
      test = GetComponent(typeof(GUILayer)) as GUILayer;
	}

     public virtual void Update()
     {
         if (test.HitTest(Input.mousePosition) != null)
         {
             Debug.Log(test.HitTest(Input.mousePosition).name);
         }
     }
	
}
