/*
 * Layers additive head-turn clips over a looping boat-turn animation driven by the Horizontal
 * axis; key 5 cross-fades into Crash on layer 1.
 */
using UnityEngine;

[System.Serializable]
public class TestAnimHero : MonoBehaviour {
	
	AnimationState leanLeft;
	AnimationState leanRight;
	AnimationState leanBack;
	
	public void Start ()
	{
		animation["Crash"].layer = 1;
		leanLeft = animation["turnheadL"];
		leanRight = animation["turnheadR"];
		leanBack = animation["turnheadB"];
		
		// Layer 10, additive, enabled at weight 1: the head turns sit on top of the lower layers,
		// and Update picks their pose by setting normalizedTime every frame.
		leanLeft.layer = 10;
		leanRight.layer = 10;
		leanBack.layer = 10;
		
		leanLeft.blendMode = AnimationBlendMode.Additive;
		leanRight.blendMode = AnimationBlendMode.Additive;
		leanBack.blendMode = AnimationBlendMode.Additive;
		
		leanRight.enabled = true;
		leanLeft.enabled = true;
		leanBack.enabled = true;
		
		leanRight.weight = 1;
		leanLeft.weight = 1;
		leanBack.weight = 1;
	}
	
	public void Update ()
	{
		
		if (Input.GetKeyDown("5"))
		{
		    animation.CrossFade("Crash");
		}
		
		var turnAngle = Input.GetAxis("Horizontal");
		
		// An axis of 0.5 puts leanRight at time 0.5 and leanLeft at -0.5; leanBack is never driven
		// here.
		leanLeft.normalizedTime = -turnAngle;
		leanRight.normalizedTime = turnAngle;
		
		if (turnAngle > 0)
		{
			animation["taxiboatTurn"].wrapMode = WrapMode.Loop;
			animation["taxiboatTurn"].speed = 1.0f;
			animation.CrossFade("taxiboatTurn");
		}
		else if (turnAngle < 0)
		{
			animation["taxiboatTurn"].wrapMode = WrapMode.Loop;
			animation["taxiboatTurn"].speed = -1.0f;
			animation.CrossFade("taxiboatTurn");
		}
		else if (animation["taxiboatTurn"].wrapMode != WrapMode.Once)
		{
			// Once, when the steering is let go: speed is left at whatever the last turn set, 1 or -1.
			animation["taxiboatTurn"].wrapMode = WrapMode.Once;
			animation.CrossFade("taxiboatTurn");
		}
		
	}
	
}
