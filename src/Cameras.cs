/*
 * Switches the shared simulation camera between ten behaviour components and briefly shows the
 * name of the player view that is active. SelectCamera turns on only the component matching an
 * index and records that index in Simulation._cameraIndex, and other scripts call it directly.
 * Update maps four buttons to indices 0 to 3 and restarts the fade coroutine. OnGUI draws the icon
 * and label at the alpha that coroutine sets, until the coroutine clears cameraView.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class Cameras : MonoBehaviour
{
	private int cameraIndex;
	private Vector3 startPoint;
	private Vector3 endPoint;
	private float startTime;
	public float duration = 1.0f;
	public int defaultCamera = 3;
	public GUISkin hudSkin;
	private float alpha;
	public Texture2D cameraTex;
	private bool cameraView = false;
	private string cameraLabel;
	private float ratio_x;
	private float ratio_y;
	private float nativeHorizontalResolution= 1600.0f;
	private float nativeVerticalResolution = 1200.0f;
	
	public virtual IEnumerator Start ()
	{
		// These ratios scale the 1600x1200 layout that OnGUI uses to the real screen, so at
		// 800x600 both are 0.5.
		ratio_x = Screen.width / nativeHorizontalResolution;
		ratio_y = Screen.height / nativeVerticalResolution;
		cameraView = false;
		Simulation._camera.camera.aspect = 1.3333334f;
		Simulation._camera.GetComponent<BlurEffect>().enabled = false;
		yield break;
	}
	
	public static void  SelectCamera (int cameraIndex)
	{
		if (Simulation._camera != null)
		{
			// Each enabled flag comes from a comparison, so an index from 0 to 9 leaves exactly
			// one component on. Any other index turns them all off but is still stored.
			Simulation._camera.GetComponent<CameraFollow>().enabled = (cameraIndex == 2);
			Simulation._camera.GetComponent<CameraOrbit>().enabled = (cameraIndex == 3);
			Simulation._camera.GetComponent<CameraSkipper>().enabled = (cameraIndex == 1);
			Simulation._camera.GetComponent<CameraFirstPerson>().enabled = (cameraIndex == 0);
			Simulation._camera.GetComponent<CameraDock>().enabled = (cameraIndex == 4);
			Simulation._camera.GetComponent<CameraPhoto>().enabled = (cameraIndex == 5);
			Simulation._camera.GetComponent<CameraRescue>().enabled = (cameraIndex == 6);
			Simulation._camera.GetComponent<CameraFollowCharacter>().enabled = (cameraIndex == 7);
			Simulation._camera.GetComponent<CameraSwim>().enabled = (cameraIndex == 9);
			Simulation._camera.GetComponent<CameraPreview>().enabled = (cameraIndex == 8);
			Simulation._cameraIndex = cameraIndex;
		}
	}
	
	public virtual void  Update ()
	{
		// The buttons work only while index 0 to 3 is active. If several are pressed in one frame,
		// each block runs in turn and the last one, first person, wins.
		if (Input.GetButtonDown("Camera Orbit") && Simulation._cameraIndex < 4)
		{
			SelectCamera(3);
			cameraView = true;
			cameraLabel = StartGame._orbit_camera;
			StopAllCoroutines();
			StartCoroutine(FadeOnGUIAlpha(2f, Fade.Out));
		}
		if (Input.GetButtonDown("Camera Action") && Simulation._cameraIndex < 4)
		{
			SelectCamera(2);
			cameraView = true;
			cameraLabel = StartGame._action_camera;
			StopAllCoroutines();
			StartCoroutine(FadeOnGUIAlpha(2f, Fade.Out));
		}
		if (Input.GetButtonDown("Camera On Board") && Simulation._cameraIndex < 4)
		{
			SelectCamera(1);
			cameraView = true;
			cameraLabel = StartGame._onboard_camera;
			StopAllCoroutines();
			StartCoroutine(FadeOnGUIAlpha(2f, Fade.Out));
		}
		if (Input.GetButtonDown("Camera First Person") && Simulation._cameraIndex < 4)
		{
			SelectCamera(0);
			cameraView = true;
			cameraLabel = StartGame._firstperson_camera;
			StopAllCoroutines();
			StartCoroutine(FadeOnGUIAlpha(2f, Fade.Out));
		}
	}
	
	public virtual void  OnGUI ()
	{
		if (cameraView)
		{
			GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(ratio_x, ratio_y, 1));
			GUI.skin = hudSkin;
			GUI.color = new Color(1, 1, 1, alpha);
			GUI.DrawTexture(new Rect(1410, 60, 47, 63), cameraTex);
			GUI.Label(new Rect(1460, 70, 150, 30), cameraLabel, "fntLightBlue");
		}
	}
	
	public virtual IEnumerator FadeOnGUIAlpha (float timer, Fade fadeType)
	{
		// Fade.Out goes from 2 to 0 and the result is halved, so alpha drops from 1 to 0, while
		// Fade.In goes from 0 to 0.5. With timer 2, step is 0.5 per second, so after one second a
		// fade out gives Lerp 1 and alpha 0.5.
		var start = (fadeType == Fade.In) ? 0.0f : 2;
		var end = (fadeType == Fade.In) ? 1.0f : 0;
		var i = 0.0f;
		var step = 1.0f / timer;
		while (i < 1)
		{
			i += step * Time.deltaTime;
			alpha = Mathf.Lerp(start, end, i) * 0.5f;
			yield return null;
		}
		// A newer key press stops this fade first, so only the latest one hides the label.
		cameraView = false;
		yield break;
	}
	
	public virtual void  Main ()
	{
		
	}
	
}
