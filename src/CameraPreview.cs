using UnityEngine;
using System.Collections;

/// <summary>
/// Camera 8: a short look at what a mission or a pirate attack brings before play goes on. The caller
/// raises Simulation._mode_preview and selects camera 8; the preview stands the camera near the
/// subject for previewTime seconds, then lowers _mode_preview and gives the view back to the camera
/// that was on before (remembered when camera 8 was switched on).
/// </summary>
[System.Serializable]
public class CameraPreview : MonoBehaviour
{
	public float previewTime = 2f;
	int previousCamera = 3;
	int shown;
	Transform subject;
	Vector3 subjectAt;

	public void OnEnable()
	{
		// Cameras.SelectCamera enables this before it stores the new index, so this is the old one.
		if (Simulation._cameraIndex != 8)
			previousCamera = Simulation._cameraIndex;
	}

	public void LateUpdate()
	{
		transform.LookAt(subject != null ? subject.position : subjectAt);
	}

	public IEnumerator showCruiseShip(int dockIndex, GameObject dock)
	{
		return show(dock.transform.TransformPoint(0, 25, -70), dock.transform, dock.transform.position);
	}

	public IEnumerator showSinkinBoat(Vector3 cameraAt, Vector3 sinkinPosition)
	{
		return show(cameraAt, null, sinkinPosition);
	}

	public IEnumerator showTornado(Vector3 cameraAt, GameObject tornado)
	{
		return show(cameraAt, tornado.transform, tornado.transform.position);
	}

	public IEnumerator showPirate(GameObject pirate)
	{
		return show(pirate.transform.TransformPoint(0, 10, 40), pirate.transform, pirate.transform.position);
	}

	IEnumerator show(Vector3 cameraAt, Transform target, Vector3 targetAt)
	{
		int mine = ++shown;
		subject = target;
		subjectAt = targetAt;
		transform.position = cameraAt;
		LateUpdate();
		yield return new WaitForSeconds(previewTime);
		// A later preview ends itself; a mission that ended meanwhile has switched the view already.
		if (mine != shown)
			yield break;
		Simulation._mode_preview = false;
		if (enabled) {
			Simulation._camera_inner.depth = -1;
			Cameras.SelectCamera(previousCamera);
		}
	}
}
