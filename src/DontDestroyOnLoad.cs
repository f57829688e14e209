/*
 * Keeps its game object alive across scene loads, then destroys it once the loaded level's name
 * equals sceneLoaded.
 */
using UnityEngine;

[System.Serializable]
public class DontDestroyOnLoad : MonoBehaviour {

	public string sceneLoaded;

	public virtual void Awake(){
		DontDestroyOnLoad(transform.gameObject);
	}
	
	public virtual void  Update (){
		if(Application.loadedLevelName == sceneLoaded) {
			Destroy(gameObject);
		}
	}
}
