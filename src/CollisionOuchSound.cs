using UnityEngine;
using System.Collections;

[System.Serializable]
public class CollisionOuchSound : MonoBehaviour {
	public AudioClip ouchSound;
	public float pitchIntensity;
	
	public virtual void OnCollisionEnter (Collision collision) {
		StartCoroutine( PlayAudioClip(ouchSound, transform.position, 1) );
	}
	
	public virtual IEnumerator PlayAudioClip (AudioClip clip, Vector3 position, float volume) {
		// Happens in sequence. I need it fast.
		// The "Ouch audio" object acts as a guard: while one exists anywhere, further collisions
		// play nothing.
		if (GameObject.Find("Ouch audio") != null )
			yield break;
		
		GameObject go = new GameObject("Ouch audio");
		go.transform.position = position;
		var source = go.AddComponent<AudioSource>();
		source.clip = clip;
		source.volume = volume;
        source.pitch = pitchIntensity;
        source.Play();
		
		yield return new WaitForSeconds(6);
		
        // The object lives 6 s plus the clip length, so the guard lasts that long.
        Destroy(go, clip.length);
    }

	public virtual void Main () {
	}
}
