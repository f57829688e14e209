/*
 * Counts down Simulation._player_time_remaining, shows it as an mm:ss string, and runs TimeExpired
 * when it runs out. startTimer turns the time remaining into a deadline in level time and starts
 * countDown by name. stopTimer and OnDisable stop that coroutine and set -999, which marks that no
 * timer is running.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CountdownTimer : MonoBehaviour
{
	public int startSeconds;
	public int countDownSeconds;
	[System.NonSerialized]
	public static string _Timer_text;
	public AudioClip missionFailedMusic;
	
	public virtual void  startTimer ()
	{
		// At level time 30.4 with 120 s left, the deadline is 150.
		countDownSeconds = (int) (Time.timeSinceLevelLoad + Simulation._player_time_remaining);
		StartCoroutine("countDown", 0.1f);
	}
	
	public virtual void  stopTimer ()
	{
		Simulation._player_time_remaining = -999;
		StopAllCoroutines();
		_Timer_text = string.Empty;
	}
	
	public virtual void  OnDisable ()
	{
		Simulation._player_time_remaining = -999;
		StopAllCoroutines();
		_Timer_text = string.Empty;
	}
	
	public virtual IEnumerator countDown (float waitTime)
	{
		while (Simulation._player_time_remaining > 0)
		{
			yield return new WaitForSeconds(waitTime);
			if (Pause._IsGamePaused)
			{
				continue;
			}
			Simulation._player_time_remaining = (int)(countDownSeconds - Time.timeSinceLevelLoad);
			var roundedRestSeconds = Mathf.CeilToInt(Simulation._player_time_remaining);
			var displaySeconds = roundedRestSeconds % 60;
			var displayMinutes = roundedRestSeconds / 60;
			// With 125 s left, this gives 02:05.
			_Timer_text = string.Format("{0:00}:{1:00}", displayMinutes, displaySeconds);
		}
		// If time was already 0 or less when the timer started, the loop never runs and expiry
		// fires at once. The -999 value set by stopTimer skips it.
		if (Simulation._player_time_remaining < 1 &&
		   	Simulation._player_time_remaining != -999)
		{
			TimeExpired(StartGame.c_str11);
		}
	}
	
	public virtual void  TimeExpired (string str)
	{
		stopTimer();
		// Integer Random.Range excludes its upper bound, so the penalty is from -20 to -10.
		var rep_d = Random.Range(-20, -9);
		Simulation.Functions_inst.StartCoroutine(Simulation.Functions_inst.playerReputation(rep_d));
		if (str != string.Empty)
		{
			Simulation.PopUp_inst.StartCoroutine(Simulation.PopUp_inst.Show_Immediate(str));
		}
		Simulation._destination_port = -1;
		Simulation.Functions_inst.setControls();
		Simulation.Functions_inst.updateCompletedJourneys(false);
		Cameras.SelectCamera(3);
		Simulation._camera.rigidbody.detectCollisions = true;
		Simulation.Functions_inst.PlayAudioClip(missionFailedMusic, Vector3.zero, 0.2f);
		Simulation.Functions_inst.Message_Help("c", StartGame.str_tutorial_C);
	}
	
	public virtual void Main()
	{
	}
}
