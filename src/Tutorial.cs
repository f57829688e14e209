/*
 * Shows a dialog offering the tutorial. Accepting starts the fader, waits 1.8 s, moves the boat to
 * a fixed spot with port 25 as destination and a fresh timer, then starts the fader again.
 * Skipping clears tutorial mode. Both paths enable Messages and deactivate this object.
 */
using System;
using System.Collections;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class Tutorial : MonoBehaviour
{
	public Texture2D AreYouSure;

	public GUISkin hudSkin;

	private bool hide;

	private float nativeHorizontalResolution;

	private float nativeVerticalResolution;

	public Tutorial()
	{
		nativeHorizontalResolution = 1024f;
		nativeVerticalResolution = 768f;
	}

	public virtual void Start()
	{
		hide = false;
		if (Simulation.Functions_inst != null && !Simulation._mode_menu)
		{
			audio.Play();
		}
	}

	public virtual void OnGUI()
	{
		GUI.skin = hudSkin;
		// Layout is in 1024x768 units scaled to the screen, so on 2048x1536 every rect doubles.
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width / nativeHorizontalResolution, Screen.height / nativeVerticalResolution, 1f));
		if (!hide)
		{
			GUILayout.BeginArea(new Rect(270f, 294f, 487f, 245f));
			GUI.DrawTexture(new Rect(0f, 0f, 487f, 183f), AreYouSure);
			GUI.Label(new Rect(100f, 16f, 250f, 35f), StartGame.str_tutorial_title, "fntWhiteBoldCenter");
			GUI.Label(new Rect(50f, 75f, 360f, 60f), StartGame.str_tutorial_text, "fntWhiteCenter");
			if (GUI.Button(new Rect(110f, 140f, 82f, 82f), string.Empty, "bidAcceptButton"))
			{
				StartCoroutine(playTutorial());
			}
			if (GUI.Button(new Rect(270f, 140f, 82f, 82f), string.Empty, "bidSkipButton"))
			{
				dontPlayTutorial();
			}
			GUILayout.EndArea();
		}
	}

	public virtual IEnumerator playTutorial()
	{
		// hide is set first so the dialog and its buttons stop drawing during the 1.8 s wait.
		hide = true;
		Simulation.Fader_inst.StartCoroutine(Simulation.Fader_inst.FadeInSlowly());
		yield return new WaitForSeconds(1.8f);
		GoNearPort();
		Simulation.Fader_inst.StartCoroutine(Simulation.Fader_inst.FadeOutStart());
		Simulation.Messages_inst.enabled = true;
		// Deactivating stops this object's coroutines, so this must stay the last step.
		gameObject.active = false;
	}

	public virtual void dontPlayTutorial()
	{
		hide = true;
		Simulation._tutorial_mode = false;
		Simulation.Messages_inst.enabled = true;
		gameObject.active = false;
	}

	public virtual void GoNearPort()
	{
		// The body is kinematic while it is moved and rotated, and is released at the end.
		Simulation._boat.rigidbody.isKinematic = true;
		Simulation._destination_port = 25;
		Simulation._current_port = 25;
		Simulation._inMission = true;
		Simulation._boat.transform.position = new Vector3(-696.18f, 0.17f, 1230f);
		Simulation._boat.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
		Transform tr = Simulation._camera.transform;
		Vector3 position = Simulation._boat.transform.position;
		// The camera sits 4 up and 30 back along z: for the boat at (-696.18, 0.17, 1230) that is
		// (-696.18, 4.17, 1200).
		tr.position = new Vector3(position.x, position.y + 4f, position.z - 30f);
		Simulation._camera.transform.LookAt(Simulation._boat.transform.position);
		Cameras.SelectCamera(3);
		Simulation._player_time_remaining = 2000;
		Simulation.Countdown_inst.startTimer();
		Simulation._boat.rigidbody.isKinematic = false;
	}
}
