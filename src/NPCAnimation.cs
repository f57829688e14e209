/*
 * Plays one clip, chosen at random from possibleAnims, on npcman each time chk1 is set, then
 * clears the flag so it plays only once.
 */
using UnityEngine;

[System.Serializable]
public class NPCAnimation : MonoBehaviour {

	public GameObject npcman;
	private UnityScript.Lang.Array states;
	private string animName;
	public AnimationClip[] possibleAnims;
	public bool chk1;

	void Start () {

		npcman.animation.Stop();
	}

	void Update () {

		if (chk1){
			animName = possibleAnims[Random.Range(0, possibleAnims.Length)].name;
			chk1 = false;
			npcman.animation.Play(animName, PlayMode.StopAll);
	
		}
	}
}
