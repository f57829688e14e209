/*
 * Loads the scene named levelToLoad asynchronously and draws a loading screen while it loads. Each
 * frame, the coroutine copies the load progress into progressMeter (0 to 100) and into a formatted
 * percent string. OnGUI reads both values to draw the background, the label and a bar whose filled
 * width follows progressMeter. LoadLevelWithProgressFake starts the same load but advances the
 * meter by elapsed time instead.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ProgressBar : MonoBehaviour {

	
	public string levelToLoad;
	
	public Texture2D progressBarEmpty;
	public Texture2D progressBarFull;
	public Texture2D bgImage;
	public float progressMeter;
	private string progress_str;
		public GUISkin hudSkin;
		/// <summary>
		/// Both vectors are in 1600×1200 design units: the bar's top-left corner is at 480,1050 and
		/// it is 642 wide and 28 high.
		/// </summary>
		private Vector2 pos = new Vector2(480, 1050);	//required for Texture2D [!]
		private Vector2 size = new Vector2(642, 28);
		//Determine you HUD texture scale
		private float nativeHorizontalResolution = 1600;
		private float nativeVerticalResolution = 1200;
//==========================================================
	public virtual IEnumerator Start () {
		yield return StartCoroutine(LoadLevelWithProgress(levelToLoad));
		Debug.Log("Loading complete");
	}
//==========================================================
	public virtual IEnumerator LoadLevelWithProgress (string levelToLoad) {
		AsyncOperation async = Application.LoadLevelAsync (levelToLoad);
		while (!async.isDone) {
			// async.progress runs from 0 to 1, so a value of 0.45 gives a meter of 45.
			progressMeter = async.progress*100;
			// The format gives one decimal place with group separators, so 45 becomes "45.0 %".
			progress_str = string.Format("{0:#,0.0}", progressMeter) +" %";
			Debug.Log("%: "+async.progress);
			yield return null;
		}
	}
//==========================================================
	public virtual IEnumerator LoadLevelWithProgressFake (string levelToLoad) {
		AsyncOperation async = Application.LoadLevelAsync (levelToLoad);
		while (progressMeter < 100) {
			// At 26 per second, the meter goes from 0 to 100 in about 3.85 s. The clamp stops it
			// at exactly 100, which ends the loop.
			progressMeter += Time.deltaTime*26;
			progressMeter = Mathf.Clamp (progressMeter, 0.0f, 100);
			progress_str = string.Format("{0:#,0.0}", progressMeter) +" %";
			yield return null;
		}
	}
	
//==========================================================	
	public virtual void OnGUI(){
		//Setting up GUI Scaling to work the same no matter the display resolution
		GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, new Vector3(Screen.width / nativeHorizontalResolution, 
																				Screen.height / nativeVerticalResolution, 1));
		
		// The scale factors are the screen size divided by the design size: an 800×600 screen
		// gives 0.5 on both axes, so every rect below is written in design units.
		GUI.skin = hudSkin;
		//The progress bar background (Size = 1600 x 1200)
		GUI.DrawTexture(new Rect(0, 0, nativeHorizontalResolution, nativeVerticalResolution), bgImage, ScaleMode.StretchToFill);
		// The label style is looked up by name in hudSkin.
		GUI.Label(new Rect(800, 1000, 50,30), progress_str, "fntValuesWhite");
		
		GUI.DrawTexture(new Rect (pos.x, pos.y, size.x, size.y), progressBarEmpty);
		///@progressMeter:(100),  k:(6.34)
		GUI.DrawTexture(new Rect (pos.x+4, pos.y, progressMeter*6.34f, size.y), progressBarFull);
	}

//=============================================
	public virtual void Main () {
	}
}
