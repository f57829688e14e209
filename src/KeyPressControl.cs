/*
 * Polls two input buttons each frame and acts through the shared static Simulation state. "Show
 * Menu" toggles the menu by showing or hiding the HUD and BID objects. "Reset" slides the current
 * boat to a fixed water position over 1.5 seconds. Each action is skipped while the game is paused
 * or certain Simulation modes are set.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class KeyPressControl : MonoBehaviour
{
	public KeyPressControl()
	{
	}

	public virtual void Update()
	{
		if (Input.GetButtonDown("Show Menu"))
		{
			if (Pause._IsGamePaused)
			{
			return;
			}

			if (Simulation._mode_photo)
			{
			return;
			}

			if (Simulation._mode_rescue)
			{
			return;
			}

			if (Simulation._mode_dive)
			{
			return;
			}

			if (Simulation.BIDProperty_inst.gameObject.active)
			{
			return;
			}

			if (Simulation._tutorial.active)
			{
				Simulation._tutorial.GetComponent<Tutorial>().audio.Stop();
				Simulation._tutorial.GetComponent<Tutorial>().dontPlayTutorial();
			}

			// Buy-boat mode is cleared whether the menu is being opened or closed.
			Simulation._mode_buyBoat = false;

			if (Simulation._mode_menu)
			{
				hideMenu();
			}
			else
			{
				showMenu();
			}
		}
		else
		{
			if (Input.GetButtonDown("Reset"))
			{
				if (Pause._IsGamePaused)
				{
				return;
				}

				if (Simulation._mode_port)
				{
				return;
				}

				if (Simulation._mode_dive)
				{
				return;
				}

				if (Simulation._boat == null)
				{
				return;
				}

				// Reset works only on a nearly stopped boat whose speed is at most 0.3.
				if (Simulation._boat.rigidbody.velocity.magnitude > 0.3f)
				{
				return;
				}

				StartCoroutine(MoveObjTo(Simulation._waterPosTrack2, 1.5f));
			}
		}
	}

	// Hide menu
	public virtual void hideMenu()
	{
		Simulation.HUDTop_inst.closeHUD(HS.CLOSED, HS.CLOSED, HS.CLOSED, HS.CLOSED, HS.CLOSED, HS.CLOSED, HS.CLOSED, HS.CLOSING, HS.CLOSED);
		Simulation.HUDTop_inst.StartCoroutine(Simulation.HUDTop_inst.showTopHUD());
		Simulation.BIDOther_inst.gameObject.active = false;
		Simulation.BIDProperty_inst.gameObject.active = false;
		Simulation.BIDBoat_inst.gameObject.active = false;
	}

	// Show menu
	public virtual void showMenu()
	{
		Simulation.BIDOther_inst.gameObject.active = true;
		Simulation.BIDOther_inst.StartCoroutine(Simulation.BIDOther_inst.showMap());
		Simulation.HUDTop_inst.StartCoroutine(Simulation.HUDTop_inst.showMenuHUD());
	}

	// Moves object
	public virtual IEnumerator MoveObjTo(Vector3 dest, float time)
	{
		Vector3 pointA = Simulation._boat.transform.position;
		float t = 0;
		// While the boat is a trigger it passes through other colliders during the slide; the flag
		// is restored after the loop.
		Simulation._boat.collider.isTrigger = true;

		while (t < 1)
		{
			// With time 1.5 at 60 fps, t grows by about 0.011 per frame and reaches 1 after about
			// 90 frames. Lerp clamps any overshoot, so the boat ends exactly at dest.
			t += Time.deltaTime / time;
			Simulation._boat.transform.position = Vector3.Lerp(pointA, dest, t);
			yield return null;
		}

		Simulation._boat.collider.isTrigger = false;
	}
}
