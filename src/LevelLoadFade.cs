/*
 * Fades the screen to a solid colour or texture, loads a level and fades back. The static entry
 * points build a GUITexture object and run DoFade on it. DoFade keeps the object alive through the
 * load and destroys it afterwards.
 */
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
		if (fadeTexture == null)
		{
			FadeAndLoadLevel(level, Color.white, fadeLength);
			return;
		}
		GameObject gameObject = new GameObject("Fade");
		gameObject.AddComponent(typeof(LevelLoadFade));
		gameObject.AddComponent(typeof(GUITexture));
		// At viewport centre with scale one it fills the screen, and a z of 1000 draws it in front
		// of GUITextures with lower z.
		gameObject.transform.position = new Vector3(0.5f, 0.5f, 1000f);
		gameObject.guiTexture.texture = fadeTexture;
		gameObject.GetComponent<LevelLoadFade>().StartCoroutine(gameObject.GetComponent<LevelLoadFade>().DoFade(level, fadeLength, false));
	}

	public static void FadeAndLoadLevel(string level, Color color, float fadeLength)
	{
		Texture2D texture2D = new Texture2D(1, 1);
		texture2D.SetPixel(0, 0, color);
		texture2D.Apply();
		GameObject gameObject = new GameObject("Fade");
		gameObject.AddComponent(typeof(LevelLoadFade));
		gameObject.AddComponent(typeof(GUITexture));
		gameObject.transform.position = new Vector3(0.5f, 0.5f, 1000f);
		gameObject.guiTexture.texture = texture2D;
		// The generated texture must outlive the level load; DoFade is told to destroy it at the
		// end, whereas a caller's texture is left alone.
		UnityEngine.Object.DontDestroyOnLoad(texture2D);
		gameObject.GetComponent<LevelLoadFade>().StartCoroutine(gameObject.GetComponent<LevelLoadFade>().DoFade(level, fadeLength, true));
	}

	public virtual IEnumerator DoFade(string level, float fadeLength, bool destroyTexture)
	{
		UnityEngine.Object.DontDestroyOnLoad(gameObject);
		Color color = guiTexture.color;
		color.a = 0f;
		guiTexture.color = color;
		float time = 0f;
		while (time < fadeLength)
		{
			time += Time.deltaTime;
			// InverseLerp clamps to 0..1: with fadeLength 2, alpha is 0.25 at 0.5 s, and the
			// second loop gives 0.75 at the same time.
			float lerp = Mathf.InverseLerp(0f, fadeLength, time);
			color = guiTexture.color;
			color.a = lerp;
			guiTexture.color = color;
			yield return null;
		}
		color = guiTexture.color;
		color.a = 1f;
		guiTexture.color = color;
		yield return null;
		// Alpha is held at 1 for a frame first, so the new level appears under a fully opaque
		// cover.
		Application.LoadLevel(level);
		time = 0f;
		while (time < fadeLength)
		{
			time += Time.deltaTime;
			float lerp2 = Mathf.InverseLerp(fadeLength, 0f, time);
			color = guiTexture.color;
			color.a = lerp2;
			guiTexture.color = color;
			yield return null;
		}
		color = guiTexture.color;
		color.a = 0f;
		guiTexture.color = color;
		yield return null;
		// Destroy takes effect at frame end, so guiTexture can still be read on the next line.
		UnityEngine.Object.Destroy(gameObject);
		if (destroyTexture)
		{
			UnityEngine.Object.Destroy(guiTexture.texture);
		}
	}
}
