using UnityEngine;
using System.Collections;

[System.Serializable]
public class Weather : MonoBehaviour {
	public bool manualWaves = false;
	public float manualScale = 0.5f;
	
	//"Calculated" Info
	[System.NonSerialized] public static int _wind_speed;
	[System.NonSerialized] public static int _wind_angle;
	[System.NonSerialized] public static int _apparent_wind;
	[System.NonSerialized] public static float _weather_boost;
	
	//Private instances
	float currentScale;
	float targetScale;
	int currentHour;
	
	public void Start () {
		Ocean.scale = 0.05f;
		targetScale = Ocean.scale;
		currentScale = Ocean.scale;
		// Starting the coroutines by name lets OnDisable stop them by name. Wave easing runs every
		// 0.1 s and the forecast is read every 5 s.
		StartCoroutine("updateWind", 0.1f);
		StartCoroutine("calculateWind", 5f);
	}
	
	//Update Wind
	public IEnumerator updateWind (float waitTime) {
		//Wait 1 second before processing anything, just to allow this script to load properly
		yield return new WaitForSeconds(1f);
		
		while(true) {
			yield return new WaitForSeconds(waitTime);
			
			calculate_apparent_wind();
			if(manualWaves) {
				Ocean.choppy_scale = 0.5f;
				Ocean.scale = manualScale;
			} else {
				//Check if old scale is greater than new scale (then restrict the change)
				if(!(currentScale <= targetScale + 0.01f)) {
					// The 0.01 dead band stops the scale from flipping around its target. Each
					// tick steps by 0.1 times the frame's deltaTime, not by the 0.1 s wait.
					currentScale -= 0.1f * Time.deltaTime;
				}
				
				//Check if old scale is smaller than new scale (then restrict the change)
				if(!(currentScale + 0.01f >= targetScale)) {
					currentScale += 0.1f * Time.deltaTime;
				}
				
				//Apply old scale to ocean (SLOW, but avoids abrupt changes)
				Ocean.scale = currentScale;
			}
		}
	}
	
	public void OnDisable () {
		StopCoroutine("calculateWind");
		StopCoroutine("updateWind");
	}
	
	
	//Calculate Wind & directions
	public void calculate_apparent_wind() {
		if(Simulation._boat == null) return;
		// eulerAngles.y is in 0..360, so the difference is in -360..360, and one +360 is enough.
		// Example: wind 30, heading 350 gives -320, which becomes 40.
		_apparent_wind = (int)(_wind_angle - Simulation._boat.transform.rotation.eulerAngles.y);
        if(_apparent_wind < 0) _apparent_wind = _apparent_wind + 360;
	}
	
	//Smoothly change wind angle
	public void lerpWindAngle() {
		// The angle moves one degree per calculateWind tick toward the forecast for the hour.
		// currentHour only catches up once the angle matches, so stepping goes on until then.
		if(currentHour != TimeOfDay._TimeOfDay_Hour) {
			//Check if I have finished changing angle
			if(_wind_angle == TimeOfDay._weatherForecastAngle[TimeOfDay._TimeOfDay_Hour]) {
				currentHour = TimeOfDay._TimeOfDay_Hour;
			} else {
				//Need to change angle first
				if(_wind_angle > TimeOfDay._weatherForecastAngle[TimeOfDay._TimeOfDay_Hour]) _wind_angle--;
				if(_wind_angle < TimeOfDay._weatherForecastAngle[TimeOfDay._TimeOfDay_Hour]) _wind_angle++;
				
				//Fix number
				if(_wind_angle > 360) _wind_angle = 1;
				// Steps are numeric, not the shortest way round: going from 350 to 10 walks down
				// through 180.
				if(_wind_angle < 0) _wind_angle = 359;
			}
		}
	}
	
	//Update Wind
	public IEnumerator calculateWind (float waitTime) {
		
		//Wait half a second before processing anything, just to allow this script to load properly
		yield return new WaitForSeconds(0.5f);
		
		
		// Seeding straight from the forecast means the first tick doesn't ramp up from zero.
		currentHour = TimeOfDay._TimeOfDay_Hour;
		_wind_speed = TimeOfDay._weatherForecastSpeed[TimeOfDay._TimeOfDay_Hour];
		// The boost is 0.03 per unit of speed, e.g. a speed of 20 gives 0.6.
		_weather_boost = _wind_speed*0.03f;
		_wind_angle = TimeOfDay._weatherForecastAngle[TimeOfDay._TimeOfDay_Hour];
	
		while(true) {
			yield return new WaitForSeconds(waitTime);
			
			lerpWindAngle();
			
			if(Simulation._mode_storm) {
				// Storm mode ignores the forecast; 40 lands in the top wave band.
				_wind_speed = 40;
				_weather_boost = 0.1f;
			} else {
				_wind_speed = TimeOfDay._weatherForecastSpeed[TimeOfDay._TimeOfDay_Hour];
				_weather_boost = _wind_speed*0.03f;
			}

			//Waves Animation
			if(Simulation._nearCoast) {
				// Near the coast the sea is calm whatever the wind. targetScale is only a
				// target that updateWind eases Ocean.scale toward.
				Ocean.choppy_scale = 0;
				targetScale = 0.05f;
			} else if(_wind_speed < 6) {
				Ocean.choppy_scale = 0;
				targetScale = 0.05f;
			} else if(_wind_speed < 11) {
				Ocean.choppy_scale = 0;
				targetScale = 0.2f;
			} else if(_wind_speed < 16) {
				Ocean.choppy_scale = 0.5f;
				targetScale = 0.3f;
			} else if(_wind_speed < 21) {
				Ocean.choppy_scale = 1f;
				targetScale = 0.4f;
			} else if(_wind_speed < 26) {
				Ocean.choppy_scale = 2f;
				targetScale = 0.5f;
			} else if(_wind_speed < 31) {
				Ocean.choppy_scale = 3f;
				targetScale = 0.6f;
			} else if(_wind_speed <= 37) {
				Ocean.choppy_scale = 4f;
				targetScale = 0.7f;
			} else {
				Ocean.choppy_scale = 5f;
				targetScale = 0.85f;
			}
		}
	}
}
