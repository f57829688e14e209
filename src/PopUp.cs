/*
 * Shows a banner that slides down into the 1600x1200 layout, either with a timed message or with a
 * clickable property offer. The static _labelOn chooses what OnGUI draws: 0 is the backdrop alone,
 * 1 is a message, and 2 is a button that opens the property on sale. ShowHover and HideHover ease
 * messagePos between its hidden value of -177 and 33. The Show_ coroutines set the text and mode
 * and then start the hide.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PopUp : MonoBehaviour
{
	[System.NonSerialized]
	public static int _labelOn;
	public Texture2D messageBackdrop;
	public Texture2D PropertyImage;
	public AudioClip popupClip;
	public GUISkin hudSkin;
	
	private string thisMessage;
	private string secs;
	private float messagePos;
	private int nativeVerticalResolution = 1200;
	private int nativeHorizontalResolution = 1600;
	
	public virtual void  Start ()
	{
		_labelOn = 0;
		// At -177, the 204-unit-tall backdrop still shows its bottom 27 units along the top edge.
		messagePos = -177;
	}
	
	public virtual void  OnGUI ()
	{
		// Nothing is drawn in menu mode or while paused, not even the backdrop.
		if (Simulation._mode_menu)
		{
			return;
		}
		if (Pause._IsGamePaused)
		{
			return;
		}
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1.0f * Screen.width / nativeHorizontalResolution, 1.0f * Screen.height / nativeVerticalResolution, 1));
		GUI.skin = hudSkin;
		switch (_labelOn)
		{
		case 0:
			//off
			GUI.DrawTexture(new Rect(0, messagePos, 995, 204), messageBackdrop, ScaleMode.StretchToFill, true);
			break;
		case 1:
			//message
			GUI.DrawTexture(new Rect(0, messagePos, 995, 204), messageBackdrop, ScaleMode.StretchToFill, true);
			GUI.Label(new Rect(640, messagePos + 10, 320, 150), thisMessage, "PopUp");
			break;
		case 2:
			//action
			if (GUI.Button(new Rect(640, messagePos + 10, 360, 166), string.Empty, "propertyButton"))
			{
				Simulation.Properties_inst.showPropertyOnSale();
				StartCoroutine(HideHover());
				_labelOn = 0;
			}
			GUI.DrawTexture(new Rect(0, messagePos, 995, 204), messageBackdrop, ScaleMode.StretchToFill, true);
			GUI.Label(new Rect(770, messagePos + 20, 220, 150), thisMessage, "PopUp");
			break;
		}
	}
	
	public virtual IEnumerator ShowHover ()
	{
		var time = 0.0f;
		AudioSource.PlayClipAtPoint(popupClip, Vector3.zero);
		while(time <= 1)
		{
			// Lerping from the current position with a rising fraction eases the slide over about
			// 0.5 s. Once time passes 1, the clamped Lerp sets messagePos to exactly 33.
			time += Time.deltaTime / 0.5f;
			messagePos = Mathf.Lerp(messagePos, 33, time);
			yield return null;
		}
	}
	
	public virtual IEnumerator HideHover ()
	{
		var time = 0.0f;
		while(time <= 1)
		{
			time += Time.deltaTime / 0.5f;
			messagePos = Mathf.Lerp(messagePos, -177, time);
			yield return null;
		}
	}
	
	public virtual IEnumerator Show_Immediate (string message)
	{
		// A message that arrives while any banner is up is dropped, not queued.
		if (_labelOn != 0)
		{
			yield break;
		}
		thisMessage = message;
		_labelOn = 1;
		StartCoroutine(ShowHover());
		// The message stays for 10.5 s, counted from the start of the slide-in.
		yield return new WaitForSeconds(10.5f);
		StartCoroutine(HideHover());
		_labelOn = 0;
	}
	
	public virtual IEnumerator Show_Immediate_Property (string message)
	{
		string secs = "9";
		// The message holds a {0} placeholder for the seconds left: 9 for the first 2 s, then 8
		// down to 1 for one second each, 10 s in all. Unlike Show_Immediate, this runs even if
		// another banner is showing.
		thisMessage = string.Format(message, secs);
		_labelOn = 2;
		StartCoroutine(ShowHover());
		yield return new WaitForSeconds(2f);
		secs = "8";
		thisMessage = string.Format(message, secs);
		yield return new WaitForSeconds(1f);
		secs = "7";
		thisMessage = string.Format(message, secs);
		yield return new WaitForSeconds(1f);
		secs = "6";
		thisMessage = string.Format(message, secs);
		yield return new WaitForSeconds(1f);
		secs = "5";
		thisMessage = string.Format(message, secs);
		yield return new WaitForSeconds(1f);
		secs = "4";
		thisMessage = string.Format(message, secs);
		yield return new WaitForSeconds(1f);
		secs = "3";
		thisMessage = string.Format(message, secs);
		yield return new WaitForSeconds(1f);
		secs = "2";
		thisMessage = string.Format(message, secs);
		yield return new WaitForSeconds(1f);
		secs = "1";
		thisMessage = string.Format(message, secs);
		yield return new WaitForSeconds(1f);
		StartCoroutine(HideHover());
		_labelOn = 0;

	}
	
	public virtual void Main()
	{
	}
	
}
