/*
 * Switches the scene between above-water and underwater rendering as the camera crosses a height
 * of 0.5. Each Update sets the static _underwater flag from the camera's y, then calls
 * setUnderwater or setOverwater. The isUnder field makes each switch run only once per crossing. A
 * switch changes the Ocean render flags, fog density, the post effect, sounds, the skydome, rain
 * in weather 2, and the renderers under the winch and throttle.
 */
using UnityEngine;

[System.Serializable]
public class CameraUnderwater : MonoBehaviour
{
	public float UnderwaterFogDensity;

	[System.NonSerialized]
	static public bool _underwater = false;
	
	/// <summary>
	/// Records which state was last applied, so the switch work is not repeated every frame.
	/// </summary>
	private bool isUnder = false;
	private GameObject rain, skydome;
	private AudioSource underwater_snd, wind_snd;
	private float currentFogDensity;
	
	public virtual void Start ()
	{
		// Rain is looked up among the camera parent's children, while skydome and wind are
		// searched by name in the whole scene. A missing object is only logged, and a later switch
		// that uses it would fail.
		Transform rainTransform = transform.parent.Find ("Rain");
		rain     = rainTransform != null ? rainTransform.gameObject : null;
		if (rain == null)
				Debug.Log ("Rain Object not found");
		skydome = GameObject.Find("Skydome");				
		if(skydome == null)
			Debug.Log ("Skydome Object not found");

		GameObject windObject = GameObject.Find("Wind-Blowing");
		wind_snd = windObject != null ? windObject.GetComponent<AudioSource>() : null;
		if(wind_snd == null)
			Debug.Log ("Wind-Blowing/Audiosource not found");


	}

	public virtual void Update ()
    {
        // A y of 0.4 gives true and 0.5 gives false.
        _underwater = transform.position.y < 0.5f;

		if (_underwater)
        {
            setUnderwater();
        }
		else
        {
            setOverwater();
        }
	}

	public virtual void setUnderwater ()
    {
		if(!isUnder)
		{
			this.camera.depth = 1;
			GetComponent<WaterPostEffect>().enabled = _underwater;
            Simulation._under_snd.audio.Play();
			Ocean.renderReflection           = false;
			Ocean.renderRefraction           = false;
			// _underwater is true here, so these three turn on. In setOverwater it is false, so
			// they turn off.
			Ocean.renderUnderwaterRefraction = _underwater;
			Ocean.renderUnderwater           = _underwater;
			Ocean.renderWaterDepth           = _underwater;
			Ocean.waterDirtyness             = 0.02f;
			// The fog density is saved before it is overwritten, so surfacing can restore it.
			currentFogDensity                = RenderSettings.fogDensity;
			RenderSettings.fogDensity        = UnderwaterFogDensity;
			if (TimeOfDay._weather == 2) {
					rain.active     = false;
					wind_snd.enabled= false;
					rain.audio.Stop ();
			}
			skydome.active = false;
			Simulation._caustics.active = true;
			if (Simulation._winch.active) {
				foreach(Transform t in Simulation._winch.transform) {
					t.gameObject.renderer.enabled = false;
				}
			}
			if (Simulation._throttle.active) {
				foreach(Transform t in Simulation._throttle.transform) {
					t.gameObject.renderer.enabled = false;
				}
			}
			isUnder = true;
		}
    }
	
	public virtual void setOverwater ()
	{
		if(isUnder)
		{
			// The camera goes back to depth -1 only when not in docking mode.
			if (!Simulation._mode_docking)
				camera.depth = -1;
			GetComponent<WaterPostEffect>().enabled = _underwater;
            Simulation._under_snd.audio.Stop();
			Ocean.renderReflection           = true;
			Ocean.renderRefraction           = true;
			Ocean.renderUnderwaterRefraction = _underwater;
			Ocean.renderUnderwater           = _underwater;
			Ocean.renderWaterDepth           = _underwater;
			Ocean.waterDirtyness             = 0.02f;
			RenderSettings.fogDensity        = currentFogDensity;
			if (TimeOfDay._weather == 2) {
					rain.active = true;
					wind_snd.enabled = true;
					rain.audio.Play ();
			}
			skydome.active = true;
			Simulation._caustics.active = false;
			if (Simulation._winch.active) {
				foreach(Transform t in Simulation._winch.transform) {
					t.gameObject.renderer.enabled = true;
				}
			}
			if (Simulation._throttle.active) {
				foreach(Transform t in Simulation._throttle.transform) {
					t.gameObject.renderer.enabled = true;
				}
			}
			isUnder = false;
		}
	}
	
	public virtual void RenderingPath_Deffered ()
	{
		Camera.main.renderingPath = RenderingPath.DeferredLighting;
	}
	
	public virtual void RenderingPath_Forward ()
	{
		Camera.main.renderingPath = RenderingPath.Forward;
	}
}
