/*
 * Picks the diver's swim animation each frame, driven by Swim.speed first and by vertical input
 * otherwise; enabling the component caches the SwimForward state and turns on diving accessories.
 */
using UnityEngine;

[System.Serializable]
public class HeroDiving : MonoBehaviour
{
	AnimationState stand;
	AnimationState mvForward;

	public void OnEnable ()
	{
		mvForward = animation["SwimForward"];
		gameObject.GetComponent<HeroAccesories>().divingOn();
	}

	public void Update () 
	{
		// Pass axis info to animation state
		var v = Input.GetAxis("Vertical");
		
		// animate
		if(Swim.speed > 0)
		{
			// For example, a Swim.speed of 20 gives 0.5 + 0.3 = 0.8.
			mvForward.speed = 0.5f + 0.015f*Swim.speed;
			animation.CrossFade("SwimForward");
		}
		else if(v != 0)
		{
			// For example, a v of 0.5 gives 0.7.
			mvForward.speed = 0.2f + v;
			animation.CrossFade("SwimForward");
		}
		else
		{
			animation.CrossFade("SwimStands");
		}
	}
}
