/*
 * Draws a full-screen mask texture whose alpha is driven by coroutines, so other code can fade the
 * screen to the mask and back. The fade routines set a starting alpha, free unused assets and run
 * FadeOnGUIAlpha, which rewrites the shared alpha field each frame while OnGUI paints with it.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class FadeInOut : MonoBehaviour
{
	public Texture2D MaskTexture;

	[NonSerialized]
	public static int depth;

	public float fadeTime = 1f;

	public float alpha;

	public bool chk;

	public FadeInOut()
	{
		fadeTime = 1f;
	}
	
	public virtual IEnumerator FadeOneSecond()
	{
		alpha = 1f;
		Resources.UnloadUnusedAssets();
		yield return StartCoroutine_Auto(FadeOnGUIAlpha(fadeTime, Fade.@In));
		yield return new WaitForSeconds(1f);
		yield return StartCoroutine_Auto(FadeOnGUIAlpha(fadeTime, Fade.Out));
	}
	
	public virtual IEnumerator FadeOutImmediate()
	{
		alpha = 1f;
		Resources.UnloadUnusedAssets();
		yield return StartCoroutine_Auto(FadeOnGUIAlpha(fadeTime, Fade.Out));
	}
	
	public virtual void OnGUI()
	{
		// Lower GUI depth is drawn later, keeping the mask above other GUI.
		GUI.depth = -2;
		GUI.color = new Color(1f, 1f, 1f, alpha);
		GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), MaskTexture, ScaleMode.StretchToFill, true, 0f);
	}
	
	public virtual IEnumerator FadeOutStart()
	{
		alpha = 1f;
		Resources.UnloadUnusedAssets();
		yield return StartCoroutine_Auto(FadeOnGUIAlpha(2f, Fade.Out));
	}
	
	public virtual void FadeInStart()
	{
		alpha = 1f;
		Resources.UnloadUnusedAssets();
	}
	
	public virtual IEnumerator FadeInSlowly()
	{
		Resources.UnloadUnusedAssets();
		yield return StartCoroutine_Auto(FadeOnGUIAlpha(1.5f, Fade.@In));
	}
	
	public virtual IEnumerator FadeOnGUIAlpha(float timer, Fade fadeType)
	{
		// In ramps alpha from 0 to 1 (screen covered) and Out ramps it from 1 to 0; e.g. a timer
		// of 2 gives a step of 0.5, about 120 frames at 60 fps.
		float start = fadeType != Fade.@In ? 1f : 0f;
		float end = fadeType != Fade.@In ? 0f : 1f;
		float i = 0f;
		float step = 1f / timer;
		while (i < 1f)
		{
			i += step * Time.deltaTime;
			alpha = Mathf.Lerp(start, end, i);
			yield return null;
		}
		// Snaps to the exact end value once i passes 1.
		alpha = end;
	}
	
	public virtual void Main()
	{
	}
}
