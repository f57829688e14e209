/*
 * Loops a swimmer's animations and cries while enabled. OnEnable stops any sound, loops
 * "swimsfree" and starts two endless coroutines, which OnDisable stops.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SwimmerAnimation : MonoBehaviour {	
	public virtual void OnEnable () {
		audio.Stop();
		animation.wrapMode = WrapMode.Loop; animation.Play("swimsfree");
    	StartCoroutine("ChangeAnimations", (float) 0);
		StartCoroutine("Yell", (float) 13);
	}
	
	public virtual IEnumerator ChangeAnimations (float waitime) {
		while (true) {
			// Integer Range excludes its upper bound, so the poses last 5 to 11, 5 to 14 and 5 to
			// 11 seconds.
			yield return new WaitForSeconds( Random.Range(5, 12) );
			animation.CrossFade("swimhelp");
			yield return new WaitForSeconds( Random.Range(5, 15) );
			animation.CrossFade("swims");
			yield return new WaitForSeconds( Random.Range(5, 12) );
			animation.CrossFade("swimsfree");
		}
	}
	
	public virtual IEnumerator Yell (float waitime) {
		while (true) {
			yield return new WaitForSeconds( Random.Range(12, 16) );
			audio.Play();			
		}		
	}
	
	public virtual void OnDisable () {
		StopAllCoroutines();
	}

	public virtual void Main () {
	}
}
