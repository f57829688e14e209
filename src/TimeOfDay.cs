/*
 * Runs a game clock and drives the sun, sky, fog, lightmaps, clouds, rain, wind and port-glass
 * materials from it. Start hides clouds and weather, restores or builds a 24-entry hourly wind
 * forecast of angles and speeds, then starts three looping coroutines. loopTimeOfDay advances
 * minutes and hours and eases the current hour's speed toward the next. setEnvironment polls every
 * 0.3 s, mapping the time (through Hour, slider and Tod, set partly in OnGUI) to light and fog and
 * mapping the forecast speed to one of three weather bands. loopPortGlasses swaps port-glass
 * materials between day and night. Clock, forecast, weather band and light state are public
 * statics.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class TimeOfDay : MonoBehaviour
{
	private LightmapData[] lightmaparray;

	public GameObject rain;

	public GameObject wind;

	/// <summary>
	/// Clock as two-digit hour and minute, for example 07:05, rebuilt on every tick of
	/// loopTimeOfDay.
	/// </summary>
	[NonSerialized]
	public static string _TimeOfDay_text;

	/// <summary>
	/// Hour 0–23; it indexes both forecast lists, and wrapping past 23 increments
	/// Simulation._dayNum.
	/// </summary>
	[NonSerialized]
	public static int _TimeOfDay_Hour;

	/// <summary>
	/// One wind angle per hour, 24 entries, in degrees 0–360.
	/// </summary>
	[NonSerialized]
	public static List<int> _weatherForecastAngle;

	/// <summary>
	/// One wind speed per hour, 24 entries of 2–37 from Random.Range. setEnvironment reads the
	/// current entry as ind, so 23 and 33 are its band edges.
	/// </summary>
	[NonSerialized]
	public static List<int> _weatherForecastSpeed;

	/// <summary>
	/// Weather band set by setEnvironment: 0 no clouds, 1 clouds, 2 rain and storm; -1 matches no
	/// band so the next setup always runs.
	/// </summary>
	[NonSerialized]
	public static int _weather;

	/// <summary>
	/// True while the port glasses carry the night material; loopPortGlasses checks it so each swap
	/// starts once.
	/// </summary>
	[NonSerialized]
	public static bool LightsOn;

	public AudioClip thunderSound;

	public Material Day_Material;

	public Material Night_Material;

	public Light sun;

	public Light nightlight;

	public Light underwaterlight;

	public GameObject Cloud_dome;

	public GameObject cloud_High;

	public GameObject cloud_Low;

	/// <summary>
	/// slider2 scaled to hours, so 0–12 hours from the nearest midnight; morning and evening give
	/// the same value.
	/// </summary>
	public float Tod;

	/// <summary>
	/// Fraction of the day, 0 at midnight and 0.5 at noon.
	/// </summary>
	public float slider;

	/// <summary>
	/// slider folded about noon, 0–0.5.
	/// </summary>
	public float slider2;

	public int mins;

	public Color NightFogColor;

	public Color DuskFogColor;

	public Color MorningFogColor;

	public Color MiddayFogColor;

	public Color StormFogColor;

	public Color DiveFogColor;

	public float NightFogDensity;

	public float DuskFogDensity;

	public float MorningFogDensity;

	public float MiddayFogDensity;

	public float StormFogDensity;

	public float UnderwaterFogDensity;

	public float DiveFogDensity;

	public Color NightAmbientLight;

	public Color DuskAmbientLight;

	public Color MorningAmbientLight;

	public Color MiddayAmbientLight;

	public Color DiveAmbientLight;

	public Color NightTint;

	public Color DuskTint;

	public Color MorningTint;

	public Color MiddayTint;

	public Material SkyBoxMaterial1;

	public Material SkyBoxMaterial2;

	public Color SunNightColor;

	public Color SunDayColor;

	/// <summary>
	/// Holds the lightmaps while they are removed in daytime, so night can put them back.
	/// </summary>
	public LightmapData[] lightArray;

	/// <summary>
	/// Multiplied by Time.deltaTime as the Lerp factor; at 60 fps that is about 1.67, and
	/// Mathf.Lerp clamps it to 1, so a cloud size jumps to its target in one frame.
	/// </summary>
	public float lerpCloudsTime;

	/// <summary>
	/// When true, Hour sets the clock hour and ind is not replaced from the forecast.
	/// </summary>
	public bool manual;

	/// <summary>
	/// Wind index that selects the weather band; 23 puts the first polls in the cloud band until
	/// the forecast is read.
	/// </summary>
	public int ind;

	public float Hour;

	public TimeOfDay()
	{
		lerpCloudsTime = 100f;
		ind = 23;
	}

	public virtual void Start()
	{
		int[] savedAngles = default(int[]);
		int[] savedSpeeds = default(int[]);
		int index = default(int);
		Color domeColor = Cloud_dome.renderer.material.color;
		domeColor.a = 0f;
		Cloud_dome.renderer.material.color = domeColor;
		cloud_High.renderer.enabled = false;
		cloud_Low.renderer.enabled = false;
		rain = Simulation._camera.transform.Find("Rain").gameObject;
		if (rain == null)
		{
			Debug.Log("Camera - Rain not found");
		}
		underwaterlight.enabled = false;
		nightlight.enabled = false;
		wind.audio.volume = 0f;
		wind.audio.Stop();
		rain.audio.volume = 0f;
		rain.active = false;
		Simulation.RainDrops_inst.enabled = false;
		cloud_High.GetComponent<ParticleRenderer>().maxParticleSize = 0f;
		cloud_Low.GetComponent<ParticleRenderer>().maxParticleSize = 0f;
		lightmaparray = LightmapSettings.lightmaps;
		LightsOn = false;
		_weather = 0;
		StartCoroutine_Auto(SetPortDay());
		// The forecast lists are static and outlive this component. When they already exist, the
		// saved arrays, where there are any, replace their entries, and the speed array needs at least
		// as many entries as the angle array.
		if (!RuntimeServices.EqualityOperator(_weatherForecastAngle, null))
		{
			savedAngles = PlayerPrefsX.GetIntArray("Weather angle");
			savedSpeeds = PlayerPrefsX.GetIntArray("Weather speed");
			if (Extensions.get_length(savedAngles) > 0)
			{
				_weatherForecastAngle.Clear();
				_weatherForecastSpeed.Clear();
			}
			for (index = 0; index < Extensions.get_length(savedAngles); index++)
			{
				_weatherForecastAngle.Add(savedAngles[index]);
				_weatherForecastSpeed.Add(savedSpeeds[index]);
			}
		}
		else
		{
			// No forecast yet, so a new one is built.
			setDailyWind();
		}
		// Started by name with their wait arguments; loopTimeOfDay replaces its own argument on
		// every pass.
		StartCoroutine("setEnvironment", 0.3f);
		StartCoroutine("loopTimeOfDay", 4f);
		StartCoroutine("loopPortGlasses", 1.2f);
	}

	/// <summary>
	/// Builds the angles as a random walk: a start of 1–359, then each hour within -30..+29 of the
	/// last, wrapped, e.g. 350 + 25 = 375 becomes 15. Speeds are drawn independently.
	/// </summary>
	public virtual void setDailyWind()
	{
		int angle = default(int);
		_weatherForecastAngle = new List<int>();
		_weatherForecastAngle.Add(UnityEngine.Random.Range(1, 360));
		angle = _weatherForecastAngle[0];
		int index = 1;
		while (index < 24)
		{
			angle = UnityEngine.Random.Range(angle - 30, angle + 30);
			if (angle < 0)
			{
				angle = 360 + angle;
			}
			if (angle > 360)
			{
				angle -= 360;
			}
			_weatherForecastAngle.Add(angle);
			index++;
		}
		_weatherForecastSpeed = new List<int>();
		_weatherForecastSpeed.Add(UnityEngine.Random.Range(2, 38));
		index = 1;
		while (index < 24)
		{
			_weatherForecastSpeed.Add(UnityEngine.Random.Range(2, 38));
			index++;
		}
		if (StartGame._new_game || StartGame._firstTime)
		{
			// Hour 10 gets speed 3, below 23, so that hour of a new or first game has no clouds.
			_weatherForecastSpeed[10] = 3;
		}
	}

	/// <summary>
	/// Rerolls hours 21–23 in place and needs both lists to hold 24 entries. The walk for 22 and 23
	/// starts from the old value at 22, not the new one at 21.
	/// </summary>
	public virtual void setDailyWindLast3HrsOnly()
	{
		int angle = default(int);
		_weatherForecastAngle[21] = UnityEngine.Random.Range(1, 360);
		angle = _weatherForecastAngle[22];
		for (int i = 22; i < 24; i++)
		{
			angle = UnityEngine.Random.Range(angle - 30, angle + 30);
			if (angle < 0)
			{
				angle = 360 + angle;
			}
			if (angle > 360)
			{
				angle -= 360;
			}
			_weatherForecastAngle[i] = angle;
		}
		_weatherForecastSpeed[21] = UnityEngine.Random.Range(2, 38);
		_weatherForecastSpeed[22] = UnityEngine.Random.Range(2, 38);
		_weatherForecastSpeed[23] = UnityEngine.Random.Range(2, 38);
	}

	/// <summary>
	/// Outside dive mode, hours 5–18 get the day material and others the night material, checked
	/// every _waitTime seconds.
	/// </summary>
	public virtual IEnumerator loopPortGlasses(float _waitTime)
	{
		LightsOn = false;
		StartCoroutine_Auto(SetPortDay());
		while (true)
		{
			yield return new WaitForSeconds(_waitTime);
			if (Simulation._mode_dive)
			{
			}
			else
			{
				if (_TimeOfDay_Hour >= 5 && _TimeOfDay_Hour <= 18)
				{
					if (LightsOn)
					{
						StartCoroutine_Auto(SetPortDay());
					}
				}
				else if (!LightsOn)
				{
					StartCoroutine_Auto(SetPortNight());
				}
			}
		}
	}

	/// <summary>
	/// Moves the current hour's stored speed one step per minute toward the next hour's over the
	/// last minutes of the hour. Speed 10 before 14: minutes 56, 57, 58 and 59 give 11, 12, 13 and
	/// 14, so the hour change brings no jump.
	/// </summary>
	public virtual void lerpWindSpeed()
	{
		if (!Simulation._mode_dive)
		{
			int speed = _weatherForecastSpeed[_TimeOfDay_Hour];
			int nextHour = _TimeOfDay_Hour + 1;
			if (nextHour > 23)
			{
				nextHour = 0;
			}
			int nextSpeed = _weatherForecastSpeed[nextHour];
			if (nextSpeed > speed)
			{
				if (mins >= 60 - (nextSpeed - speed))
				{
					_weatherForecastSpeed[_TimeOfDay_Hour] = _weatherForecastSpeed[_TimeOfDay_Hour] + 1;
				}
			}
			else if (nextSpeed < speed && mins >= 60 - (speed - nextSpeed))
			{
				_weatherForecastSpeed[_TimeOfDay_Hour] = _weatherForecastSpeed[_TimeOfDay_Hour] - 1;
			}
		}
	}

	/// <summary>
	/// One game minute per pass: 4 s of real time for hours 5–20, 1.5 s otherwise. The pass after
	/// minute 59 sets minute 0 and the next hour instead of calling lerpWindSpeed.
	/// </summary>
	public virtual IEnumerator loopTimeOfDay(float _waitTime)
	{
		mins = 0;
		while (true)
		{
			if (mins < 59)
			{
				mins++;
				lerpWindSpeed();
			}
			else
			{
				mins = 0;
				_TimeOfDay_Hour++;
				if (_TimeOfDay_Hour > 23)
				{
					_TimeOfDay_Hour = 0;
					Simulation._dayNum++;
					// Runs only at midnight; the whole forecast is also rebuilt at hours 22 and 23
					// below, so a day uses the list built at 23:00.
					setDailyWindLast3HrsOnly();
				}
				if (_TimeOfDay_Hour > 21)
				{
					setDailyWind();
				}
			}
			_TimeOfDay_text = $"{_TimeOfDay_Hour:00}:{mins:00}";
			if (!manual)
			{
				// Fractional hours; 0.01666 is about 1/60, so 14:30 gives roughly 14.5.
				Hour = _TimeOfDay_Hour + mins * 0.01666f;
			}
			else
			{
				_TimeOfDay_Hour = (int)Hour;
			}
			_waitTime = ((_TimeOfDay_Hour >= 5 && _TimeOfDay_Hour <= 20) ? 4f : 1.5f);
			yield return new WaitForSeconds(_waitTime);
		}
	}

	public virtual void OnGUI()
	{
		// Tod is derived from slider2, which setEnvironment computes from slider.
		slider = Hour / 24f;
		Tod = slider2 * 24f;
		if (Simulation._mode_dive)
		{
			return;
		}
		// Left alone while the left mouse button is pressed, held or released.
		if (!Input.GetMouseButtonDown(0) && !Input.GetMouseButtonUp(0) && !Input.GetMouseButton(0))
		{
			Vector3 sunAngles = sun.transform.localEulerAngles;
			// Pitch runs from -90 at midnight through 0 at 06:00 to 90 at noon.
			sunAngles.x = slider * 360f - 90f;
			sun.transform.localEulerAngles = sunAngles;
		}
	}

	public virtual IEnumerator setEnvironment(float wait)
	{
		float cloudTime = default(float);
		while (true)
		{
			// Boat-shop mode leaves only the underwater light on and re-checks on each poll.
			if (Simulation._mode_buyBoat)
			{
				underwaterlight.enabled = true;
				nightlight.enabled = false;
				sun.enabled = false;
				yield return new WaitForSeconds(wait);
				continue;
			}
			if (Simulation._mode_dive)
			{
				// The enabled underwater light marks that the dive setup has already run.
				if (!underwaterlight.enabled)
				{
					underwaterlight.enabled = true;
					nightlight.enabled = false;
					sun.enabled = false;
					RenderSettings.fogColor = DiveFogColor;
					RenderSettings.fogDensity = DiveFogDensity;
					RenderSettings.ambientLight = DiveAmbientLight;
					rain.audio.volume = 0f;
					rain.active = false;
					wind.audio.volume = 0f;
					wind.audio.Stop();
					Simulation.RainDrops_inst.enabled = false;
					StopCoroutine("Storm");
				}
				yield return new WaitForSeconds(wait);
				continue;
			}
			// Back from a dive (or the boat shop): -1 makes the weather band's setup below run again,
			// as the dive silenced rain and wind and stopped the storm.
			if (!sun.enabled)
			{
				sun.enabled = true;
				underwaterlight.enabled = false;
				_weather = -1;
			}
			// The factor clamps at 1, so the sun has its full day color from noon on; at 06:00 it
			// is halfway.
			sun.color = Color.Lerp(SunNightColor, SunDayColor, slider * 2f);
			// At exactly 0.5 neither branch runs and slider2 keeps its last value.
			if (slider < 0.5f)
			{
				slider2 = slider;
			}
			if (slider > 0.5f)
			{
				slider2 = 1f - slider;
			}
			// The storm band keeps a fixed dim sun.
			if (ind >= 33)
			{
				sun.intensity = 0.35f;
			}
			else
			{
				// Noon gives (0.5-0.2)*2.5 = 0.75; slider2 of 0.2 (about 04:48) gives 0.
				sun.intensity = (slider2 - 0.2f) * 2.5f;
				if (!nightlight.enabled)
				{
					sun.intensity = Mathf.Clamp(sun.intensity, 0.4f, 1f);
				}
			}
			// Tod exactly 1, 6 or 9 matches no branch, so that poll keeps the previous sky and
			// fog.
			if (Tod < 1f)
			{
				RenderSettings.skybox = SkyBoxMaterial1;
				RenderSettings.skybox.SetFloat("_Blend", 0f);
				SkyBoxMaterial1.SetColor("_Tint", NightTint);
				RenderSettings.ambientLight = NightAmbientLight;
				if (!CameraUnderwater._underwater)
				{
					RenderSettings.fogDensity = NightFogDensity;
				}
				RenderSettings.fogColor = NightFogColor;
			}
			else if (Tod > 1f && Tod < 6f)
			{
				RenderSettings.skybox = SkyBoxMaterial1;
				RenderSettings.skybox.SetFloat("_Blend", 0f);
				// Tod/2-2 is 0 at Tod 4 and 1 at Tod 6; below 4 it is negative, and Color.Lerp
				// clamps it to 0.
				RenderSettings.skybox.SetFloat("_Blend", Tod / 2f - 2f);
				SkyBoxMaterial1.SetColor("_Tint", Color.Lerp(NightTint, DuskTint, Tod / 2f - 2f));
				RenderSettings.ambientLight = Color.Lerp(NightAmbientLight, DuskAmbientLight, Tod / 2f - 2f);
				if (!CameraUnderwater._underwater)
				{
					RenderSettings.fogDensity = DuskFogDensity;
				}
				RenderSettings.fogColor = Color.Lerp(NightFogColor, DuskFogColor, Tod / 2f - 2f);
			}
			else if (Tod > 6f && Tod < 9f)
			{
				RenderSettings.skybox = SkyBoxMaterial2;
				RenderSettings.skybox.SetFloat("_Blend", 0f);
				RenderSettings.skybox.SetFloat("_Blend", Tod / 2f - 3f);
				SkyBoxMaterial2.SetColor("_Tint", Color.Lerp(DuskTint, MorningTint, Tod / 2f - 3f));
				RenderSettings.ambientLight = Color.Lerp(DuskAmbientLight, MorningAmbientLight, Tod / 2f - 3f);
				if (!CameraUnderwater._underwater)
				{
					RenderSettings.fogDensity = MorningFogDensity;
				}
				RenderSettings.fogColor = Color.Lerp(DuskFogColor, MorningFogColor, Tod / 2f - 3f);
			}
			else if (Tod > 9f)
			{
				RenderSettings.ambientLight = MiddayAmbientLight;
				RenderSettings.skybox = SkyBoxMaterial2;
				RenderSettings.skybox.SetFloat("_Blend", 1f);
				// Tod/2-4 is 0.5 at Tod 9 and reaches 1 at Tod 10, so the midday colors hold from
				// there to noon.
				SkyBoxMaterial2.SetColor("_Tint", Color.Lerp(MorningTint, MiddayTint, Tod / 2f - 4f));
				RenderSettings.ambientLight = Color.Lerp(MorningAmbientLight, MiddayAmbientLight, Tod / 2f - 4f);
				if (!CameraUnderwater._underwater)
				{
					RenderSettings.fogDensity = MiddayFogDensity;
				}
				RenderSettings.fogColor = Color.Lerp(MorningFogColor, MiddayFogColor, Tod / 2f - 4f);
			}
			SetLightMaps();
			if (!manual)
			{
				if (Simulation._mode_storm)
				{
					ind = 40;
				}
				else
				{
					// The current hour's entry, which lerpWindSpeed may be easing.
					ind = _weatherForecastSpeed[_TimeOfDay_Hour];
				}
			}
			if (ind < 33 && ind >= 23)
			{
				if (_weather != 1)
				{
					_weather = 1;
					Simulation._windZoneCalm.active = true;
					Simulation._windZoneStorm.active = false;
					Color domeColor = Cloud_dome.renderer.material.color;
					domeColor.a = 0f;
					Cloud_dome.renderer.material.color = domeColor;
					wind.audio.volume = 0f;
					wind.audio.Stop();
					rain.audio.volume = 0f;
					rain.active = false;
					Simulation.RainDrops_inst.enabled = false;
				}
				// ind 23 gives 0.034 and ind 32 gives 0.34. Unlike the setup above, these starts
				// repeat on every poll.
				cloudTime = (ind - 22) * 0.034f;
				StartCoroutine_Auto(LerpClouds(cloud_High.GetComponent<ParticleRenderer>(), cloudTime));
				StartCoroutine_Auto(LerpClouds(cloud_Low.GetComponent<ParticleRenderer>(), cloudTime));
				if (ind <= 30)
				{
					Color domeColor = Cloud_dome.renderer.material.color;
					domeColor.a = 0.2f;
					Cloud_dome.renderer.material.color = domeColor;
				}
				else
				{
					Color domeColor = Cloud_dome.renderer.material.color;
					domeColor.a = 0.8f;
					Cloud_dome.renderer.material.color = domeColor;
				}
			}
			else if (ind >= 33)
			{
				if (_weather != 2)
				{
					Simulation._windZoneCalm.active = false;
					Simulation._windZoneStorm.active = true;
					_weather = 2;
					rain.audio.volume = 0.9f;
					rain.active = true;
					wind.audio.volume = 0.2f;
					wind.audio.Play();
					// Rain drops are enabled only under deferred lighting.
					if (Simulation._camera_inner.renderingPath == RenderingPath.DeferredLighting)
					{
						Simulation.RainDrops_inst.enabled = true;
					}
					Color domeColor = Cloud_dome.renderer.material.color;
					domeColor.a = 0.9f;
					Cloud_dome.renderer.material.color = domeColor;
					StartCoroutine_Auto(LerpClouds(cloud_High.GetComponent<ParticleRenderer>(), 0.35f));
					StartCoroutine_Auto(LerpClouds(cloud_Low.GetComponent<ParticleRenderer>(), 0.35f));
					domeColor = Cloud_dome.renderer.material.color;
					domeColor.a = 0.9f;
					Cloud_dome.renderer.material.color = domeColor;
					// Started by name so StopCoroutine("Storm") in dive mode can end it; a setup run
					// again stops the one already running first.
					StopCoroutine("Storm");
					StartCoroutine("Storm");
				}
			}
			else if (_weather != 0)
			{
				Simulation._windZoneCalm.active = true;
				Simulation._windZoneStorm.active = false;
				_weather = 0;
				Color domeColor = Cloud_dome.renderer.material.color;
				domeColor.a = 0f;
				Cloud_dome.renderer.material.color = domeColor;
				StartCoroutine_Auto(LerpClouds(cloud_High.GetComponent<ParticleRenderer>(), 0f));
				StartCoroutine_Auto(LerpClouds(cloud_Low.GetComponent<ParticleRenderer>(), 0f));
				domeColor = Cloud_dome.renderer.material.color;
				domeColor.a = 0f;
				Cloud_dome.renderer.material.color = domeColor;
				rain.audio.volume = 0f;
				rain.active = false;
				wind.audio.volume = 0f;
				wind.audio.Stop();
				Simulation.RainDrops_inst.enabled = false;
			}
			yield return new WaitForSeconds(wait);
		}
	}

	/// <summary>
	/// Daytime stashes and removes the lightmaps and turns the night light off; night restores them
	/// and turns it on. nightlight.enabled records which state is current, so each switch runs
	/// once.
	/// </summary>
	public virtual void SetLightMaps()
	{
		if (_TimeOfDay_Hour >= 5 && _TimeOfDay_Hour <= 18)
		{
			if (!nightlight.enabled)
			{
				return;
			}
			LightmapData[] lightmaps = LightmapSettings.lightmaps;
			lightArray = new LightmapData[Extensions.get_length(lightmaps)];
			for (int i = 0; i < Extensions.get_length(lightmaps); i++)
			{
				lightArray[i] = lightmaps[i];
			}
			LightmapSettings.lightmaps = new LightmapData[0];
			nightlight.enabled = false;
		}
		else
		{
			if (nightlight.enabled)
			{
				return;
			}
			// With nothing stashed, night only turns the light on.
			if (!RuntimeServices.EqualityOperator(lightArray, null))
			{
				LightmapSettings.lightmaps = lightArray;
			}
			nightlight.enabled = true;
		}
	}

	/// <summary>
	/// The same switch without the nightlight guard, so it acts even after Start has turned the
	/// night light off.
	/// </summary>
	public virtual void SetLightMapsAtLoad()
	{
		if (_TimeOfDay_Hour >= 5 && _TimeOfDay_Hour <= 18)
		{
			LightmapData[] lightmaps = LightmapSettings.lightmaps;
			lightArray = new LightmapData[Extensions.get_length(lightmaps)];
			for (int i = 0; i < Extensions.get_length(lightmaps); i++)
			{
				lightArray[i] = lightmaps[i];
			}
			LightmapSettings.lightmaps = new LightmapData[0];
		}
		else if (!RuntimeServices.EqualityOperator(lightArray, null))
		{
			LightmapSettings.lightmaps = lightArray;
		}
	}

	/// <summary>
	/// A target of 0 hides both cloud renderers whichever one is passed; any other target shows
	/// both and eases the given one until within 0.01. Several runs may drive one renderer at once.
	/// </summary>
	public virtual IEnumerator LerpClouds(ParticleRenderer cloudType, float maxparticle)
	{
		if (maxparticle == 0f)
		{
			cloud_Low.renderer.enabled = false;
			cloud_High.renderer.enabled = false;
			yield break;
		}
		cloud_Low.renderer.enabled = true;
		cloud_High.renderer.enabled = true;
		while (Mathf.Abs(cloudType.maxParticleSize - maxparticle) > 0.01f)
		{
			cloudType.maxParticleSize = Mathf.Lerp(cloudType.maxParticleSize, maxparticle, lerpCloudsTime * Time.deltaTime);
			yield return null;
		}
	}

	public virtual void OnDisable()
	{
		// Start does not run again on re-enable, so the loops stay stopped.
		StopAllCoroutines();
	}

	/// <summary>
	/// A strike every 7–17 s; after the weather leaves band 2 the loop ends following its current
	/// wait.
	/// </summary>
	public virtual IEnumerator Storm()
	{
		while (_weather == 2)
		{
			yield return new WaitForSeconds(7f + UnityEngine.Random.Range(0f, 10f));
			if (_weather == 2)
			{
				StartCoroutine_Auto(stormEffect());
			}
		}
	}

	public virtual IEnumerator stormEffect()
	{
		// 1–5 flickers, as the integer Range excludes 6.
		int flickers = UnityEngine.Random.Range(1, 6);
		float fadeSpeed = 15f;
		if (!CameraUnderwater._underwater)
		{
			float vol = UnityEngine.Random.value;
			Simulation.Functions_inst.PlayAudioClip(thunderSound, Simulation._camera.transform.position, vol);
		}
		// Earlier flickers sweep 0.5 to 1.5 in about 1/15 s with intensity 1, 0.5, 1 via PingPong.
		// The last, at speed 1, fades from 1 to 0 over one second, and the sun stays dim until
		// setEnvironment next sets its intensity.
		for (int i = flickers; i >= 1; i--)
		{
			if (i == 1)
			{
				fadeSpeed /= 15f;
			}
			float lightIncrement = 0.5f;
			while (lightIncrement < 1.5f)
			{
				float lightColor = ((i != 1) ? (Mathf.PingPong(lightIncrement, 0.5f) + 0.5f) : (1.5f - lightIncrement));
				sun.intensity = lightColor;
				yield return null;
				lightIncrement += Time.deltaTime * fadeSpeed;
			}
		}
	}

	public virtual IEnumerator SetPortNight()
	{
		// Set before the first yield so the poller does not start another swap meanwhile.
		LightsOn = true;
		GameObject[] portGlasses = GameObject.FindGameObjectsWithTag("PortGlasses");
		yield return null;
		for (int j = 0; j < Extensions.get_length(portGlasses); j++)
		{
			// One tagged object's children per frame; objects destroyed since the search compare
			// equal to null and are skipped.
			if (portGlasses[j] != null)
			{
				for (int i = 0; i < portGlasses[j].transform.childCount; i++)
				{
					portGlasses[j].transform.GetChild(i).renderer.material = Night_Material;
				}
			}
			yield return null;
		}
	}

	public virtual IEnumerator SetPortDay()
	{
		// Mirror of SetPortNight with the day material.
		LightsOn = false;
		GameObject[] portGlasses = GameObject.FindGameObjectsWithTag("PortGlasses");
		yield return null;
		for (int j = 0; j < Extensions.get_length(portGlasses); j++)
		{
			if (portGlasses[j] != null)
			{
				for (int i = 0; i < portGlasses[j].transform.childCount; i++)
				{
					portGlasses[j].transform.GetChild(i).renderer.material = Day_Material;
				}
			}
			yield return null;
		}
	}
}
