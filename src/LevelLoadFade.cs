using System;
using System.Collections;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class LevelLoadFade : MonoBehaviour
{
	public LevelLoadFade()
	{
	}

	public static void FadeAndLoadLevel(string level, Texture2D fadeTexture, float fadeLength)
	{
		// A null texture falls back to a plain white fade.
		if (fadeTexture == null)
		{
			FadeAndLoadLevel(level, Color.white, fadeLength);
			return;
		}
		GameObject gameObject = new GameObject("Fade");
		gameObject.AddComponent(typeof(LevelLoadFade));
		gameObject.AddComponent(typeof(GUITexture));
		// This is the centre of the screen in viewport units. The large z puts this GUITexture in
		// front of other GUI elements.
		gameObject.transform.position = new Vector3(0.5f, 0.5f, 1000f);
		gameObject.guiTexture.texture = fadeTexture;
		gameObject.GetComponent<LevelLoadFade>().StartCoroutine(gameObject.GetComponent<LevelLoadFade>().DoFade(level, fadeLength, false));
	}

	public static void FadeAndLoadLevel(string level, Color color, float fadeLength)
	{
		// A 1x1 texture of the colour fills the fade. It is passed destroyTexture true, so it is
		// freed after the fade.
		Texture2D texture2D = new Texture2D(1, 1);
		texture2D.SetPixel(0, 0, color);
		texture2D.Apply();
		GameObject gameObject = new GameObject("Fade");
		gameObject.AddComponent(typeof(LevelLoadFade));
		gameObject.AddComponent(typeof(GUITexture));
		gameObject.transform.position = new Vector3(0.5f, 0.5f, 1000f);
		gameObject.guiTexture.texture = texture2D;
		UnityEngine.Object.DontDestroyOnLoad(texture2D);
		gameObject.GetComponent<LevelLoadFade>().StartCoroutine(gameObject.GetComponent<LevelLoadFade>().DoFade(level, fadeLength, true));
	}

	public virtual IEnumerator DoFade(string level, float fadeLength, bool destroyTexture)
	{
		// The fade object must outlive the level load so it can fade the new level back in.
		UnityEngine.Object.DontDestroyOnLoad(gameObject);
		int num;
		int num2 = num = 0;
		Color color;
		Color color2 = color = guiTexture.color;
		float num3;
		color2.a = (num3 = (float)num2);
		Color color3;
		guiTexture.color = (color3 = color2);
		float time = 0f;
		// Alpha rises linearly; fadeLength 2 gives 0.5 after 1 s. With fadeLength 0 or less, both
		// loops are skipped and alpha jumps to 1, then to 0.
		while (time < fadeLength)
		{
			time += Time.deltaTime;
			float num4;
			float lerp = num4 = Mathf.InverseLerp(0f, fadeLength, time);
			Color color4 = guiTexture.color;
			float num5;
			color4.a = (num5 = lerp);
			guiTexture.color = (color = color4);
			yield return null;
		}
		int num6;
		int num7 = num6 = 1;
		Color color5;
		Color color6 = color5 = guiTexture.color;
		float num8;
		color6.a = (num8 = (float)num7);
		Color color7;
		guiTexture.color = (color7 = color6);
		// One frame at full alpha is drawn before the level loads.
		yield return null;
		Application.LoadLevel(level);
		time = 0f;
		while (time < fadeLength)
		{
			time += Time.deltaTime;
			float num9;
			// Reversed bounds make alpha fall from 1 to 0 over the same length.
			float lerp2 = num9 = Mathf.InverseLerp(fadeLength, 0f, time);
			Color color8 = guiTexture.color;
			float num10;
			color8.a = (num10 = lerp2);
			guiTexture.color = (color = color8);
			yield return null;
		}
		int num11;
		int num12 = num11 = 0;
		Color color9;
		Color color10 = color9 = guiTexture.color;
		float num13;
		color10.a = (num13 = (float)num12);
		Color color11;
		guiTexture.color = (color11 = color10);
		yield return null;
		// Destroy is deferred to the end of the frame, so guiTexture is still reachable for the
		// texture below.
		UnityEngine.Object.Destroy(gameObject);
		if (destroyTexture)
		{
			UnityEngine.Object.Destroy(guiTexture.texture);
		}
	}
}
