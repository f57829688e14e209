/*
 * Runs a rescue mission. When the component is enabled it places survivors and a sinking boat at
 * free spots ahead of the camera. The player then aims from a rescue camera and throws life rings,
 * whose power comes from a cycling gauge. OnEnable resets state and starts SpawnSurvivors, which
 * sets rescueMode only after spawning, a popup, a camera preview and smoke. Update then checks
 * fail conditions each frame and handles aiming and throwing, ThrowLifeRing scores a hit by
 * distance after the ring lands, and Wrap_Up removes spawned objects and restores the cameras. The
 * list survivorsInstantiated is shared by spawning, scoring and cleanup, and the smoke is always
 * added to it last.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Mission2 : MonoBehaviour
{
	public GUISkin hudSkin;
	public Transform[] survivorPrefab;
	public GameObject lifering;
	public int liferingForce = 100;
	/// <summary>
	/// Set only when the left button is released, from the gauge step, and read by ThrowLifeRing
	/// when it pushes the ring.
	/// </summary>
	private int throwForce;
	public Texture2D crosshair;
	public Texture2D[] forceGuiTextures;
	public Texture2D successTex;
	public AudioClip stampSound;
	public AudioClip throwSound;
	public AudioClip splashSound;
	public AudioClip missionSuccessMusic;
	public GameObject sinkinBoat;
	public GameObject smoke;
	public int rescueDistance = 6;
	/// <summary>
	/// Radius of the downward sphere cast that tests whether a spawn spot is already taken.
	/// </summary>
	private float spawnRay = 2;
	private GameObject sailFRONT;
	private string liferingsStr;
	/// <summary>
	/// Holds every spawned survivor and, after them, the smoke; ThrowLifeRing relies on the smoke
	/// being the last entry.
	/// </summary>
	private System.Collections.Generic.List<GameObject> survivorsInstantiated;
	/// <summary>
	/// Set by each spawn attempt: true when the sphere cast hit something, so the caller retries
	/// instead of counting the spawn.
	/// </summary>
	private bool test_collided = false;
	private bool rescueMode = false;
	private bool throwing;
	/// <summary>
	/// Countdown for one gauge step; holding the left button drains it at 10 per second, so the
	/// gauge advances about every tenth of a second.
	/// </summary>
	private float timeleft = 1f;
	private Vector3 sinkinPosition;		
	private string pointsStr;
	/// <summary>
	/// Index into forceGuiTextures that is also the throw power level and the points multiplier.
	/// </summary>
	private int myTexturesCount;
	private bool forceGui = false;
	private Texture2D forceGuiTexture;
	private bool success;
	/// <summary>
	/// Opacity of the success panel, driven by FadeOnGUIAlpha.
	/// </summary>
	private float alpha = 0.0f;
	private int tex_x;
	private int tex_y;
	private int cross_x;
 	private int cross_y;
	/// <summary>
	/// Upward scroll offset, in GUI pixels, of the points text during the fade.
	/// </summary>
	private int scrolly;
	/// <summary>
	/// Design resolution; OnGUI scales every fixed Rect from this size to the real screen.
	/// </summary>
	private float nativeHorizontalResolution=1024;
	private float nativeVerticalResolution=768;
	
	void OnEnable()
	{	
		// Without a mission instance nothing is set up, rescueMode stays false, and Update returns
		// at once.
		if (Simulation._mission2 == null)
		{
			return;
		}
		else
		{

			if (Simulation._boat_type == 1) //catamaran
			{
				// Only the catamaran has this sail; it is hidden while aiming and shown again in
				// disableStuff.
				sailFRONT = Simulation._boat.transform.Find("FrontSail").gameObject;
			}
			
			rescueMode = false;			
			Simulation._mode_rescue = false;
			throwing = false;
			throwForce = 0;
			success = false;			
			liferingsStr = Simulation._liferings.ToString();
			scrolly = 0;			
			pointsStr = string.Empty;
			myTexturesCount = 0; //total textures (for forceGuiTextures)
			// Needs forceGuiTextures to hold at least one element.
			forceGuiTexture = forceGuiTextures[myTexturesCount];
			survivorsInstantiated = new System.Collections.Generic.List<GameObject>();
			StartCoroutine(SpawnSurvivors());
		}
	}
	
	void OnGUI () 
	{

		// Example: on a 2048x1536 screen the scale is 2 on both axes, so the gauge Rect at 650,728
		// draws at 1300,1456.
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width * 1.0f/nativeHorizontalResolution, Screen.height * 1.0f/nativeVerticalResolution, 1.0f));		
		GUI.skin = hudSkin;

		if (forceGui)
		{
			// The ring count, power gauge and crosshair appear only in aim mode.
			GUI.Label(new Rect(675  + 0 ,733 + 0 ,50 ,30 ),liferingsStr,"fntDigitCenter20");		
			GUI.DrawTexture(new Rect(650, 728, 200, 30),forceGuiTexture);	
			GUI.DrawTexture(new Rect(488, 360, 48, 47), crosshair);
		}
		
		if (success)
		{
			// Only alpha changes during the fade, while the points text is moved up by scrolly.
			GUI.color = new Color(1,1,1,alpha);
			GUI.DrawTexture(new Rect(320, 284, 388, 198), successTex);	
			
			GUI.Label(new Rect(330, 284 - scrolly, 360,200 ),pointsStr,"fnt_whoa");				
		}		
	}
	
	/// <summary>
	/// Works in two phases, with 0.2 seconds between attempts: survivors until
	/// Simulation._missionItems are placed, then the sinking boat until one free spot is found.
	/// Docking stops either phase.
	/// </summary>
	IEnumerator SpawnSurvivors()
	{
		int spawnedItems=0;
		while (spawnedItems<Simulation._missionItems)
		{
			if (Simulation._mode_docking)
				break;
			
			CreateSurvivor();
			yield return new WaitForSeconds (0.2f);
			
			// An attempt that hit something is not counted, so the loop runs until the required
			// number have been placed.
			if (!test_collided)
				spawnedItems++;		
		}
		
		if (Simulation._mode_docking)
		{	
			Wrap_Up();	
			yield break;
		}
		
		// Forces at least one sinking-boat attempt; CreateSinkinBoat clears the flag once it
		// succeeds.
		test_collided=true;
		
		while (test_collided)
		{			
			if (Simulation._mode_docking)
				break;
				
			CreateSinkinBoat();
			yield return new WaitForSeconds (0.2f);
		}
		
		string txt = string.Format(StartGame.str_MissionObjective2, Simulation._missionItems);
		
		if(Simulation._liferings == 0 )
			txt += "\n" + StartGame.str_needLiferings;
			
		Simulation.PopUp_inst.StartCoroutine(Simulation.PopUp_inst.Show_Immediate(txt));
		
		StartCoroutine(showCameraPreview());
		
		CreateSmoke();
		Simulation._b_radar = 1;
		Simulation._ding_snd.GetComponent<AudioSource>().Play();
		// Only from here on does Update read input and check fail conditions.
		rescueMode = true;	
		
		yield return new WaitForSeconds(7);
		
		Simulation.Functions_inst.Message_Help_Always(StartGame.str_tutorial_AlwaysB);	
	}	
	
	public void CreateSurvivor()
	{
		test_collided = false;
		
		int survivorIndex = Random.Range(0,survivorPrefab.Length);
		
		int xAxis = Random.Range(-180,180);
		
		Transform newSurvivor;
		
		// The spot is 120 to 199 units ahead of the camera and shifted by -180 to 179 on world x;
		// integer Random.Range excludes its maximum.
		Vector3 survivorPosition = Simulation._camera.transform.TransformPoint(Vector3.forward * Random.Range(120,200));
		survivorPosition.x += xAxis;
		
		// Casting from height 200 for 204 units reaches 4 below the water line at y 0, so anything
		// found there marks the spot as taken.
		survivorPosition.y = 200;		
		RaycastHit hit;		
		
		Physics.SphereCast(survivorPosition, spawnRay,-Vector3.up,out hit, 204);	
		 
		
		if(hit.transform != null)
		{	
			test_collided = true;			
		}
		else
		{
			survivorPosition.y = 0;
			newSurvivor = Instantiate(survivorPrefab[survivorIndex],survivorPosition,Quaternion.identity) as Transform;
			newSurvivor.gameObject.tag = "MissionItem";
			survivorsInstantiated.Add(newSurvivor.gameObject);
		}
	}	
	
	public void CreateSinkinBoat()
	{				
		GameObject sinkinBoatGO = null;
		
		int xAxis = Random.Range(-200,200);
		
		// Further out than the survivors: 200 to 249 units ahead, with an x offset of -200 to 199.
		sinkinPosition = Simulation._camera.transform.TransformPoint(Vector3.forward * Random.Range(200,250));
		sinkinPosition.x += xAxis;
		
		sinkinPosition.y = 200;
		RaycastHit hit;		
		Physics.SphereCast(sinkinPosition, spawnRay,-Vector3.up,out hit, 204);	

		if(hit.transform != null)
		{
			test_collided = true;			
		}
		else
		{			
			test_collided = false;
			sinkinPosition.y = 0;
			
			// Placed slightly below the surface, then tilted 45 degrees on z further down.
			sinkinBoatGO =  Instantiate(sinkinBoat,new Vector3(sinkinPosition.x, -2.0f, sinkinPosition.z),Quaternion.identity) as GameObject;
			sinkinBoatGO.GetComponent<AudioSource>().Stop();//stop rowing sounds
			sinkinBoatGO.GetComponentInChildren<ParticleEmitter>().emit = false; //stop bubbles
			
			Transform[] boatTransforms = sinkinBoatGO.transform.GetComponentsInChildren<Transform>();
			for (int b = 0; b < boatTransforms.Length;b++)
			{			
				boatTransforms[b].gameObject.layer = LayerMask.NameToLayer("Default");
			}
			
			sinkinBoatGO.GetComponent<BobbingBoat>().enabled = false;
			// With the rigidbody removed and BobbingBoat disabled, the wreck keeps the pose set
			// below.
			Destroy(sinkinBoatGO.rigidbody);			
			
			Vector3 boatAngles = sinkinBoatGO.transform.localEulerAngles;
			boatAngles.z = -45;
			sinkinBoatGO.transform.localEulerAngles = boatAngles;
		}				
	}
	
	public void CreateSmoke()
	{
		// Uses sinkinPosition from the last successful CreateSinkinBoat, so it must run after that
		// loop.
		GameObject smokePrefab = Instantiate(smoke,sinkinPosition,Quaternion.identity) as GameObject;
		survivorsInstantiated.Add(smokePrefab); //destroy later
	}
	
	void Update () 
	{
		// Compared with HUD_indicators.button_pressed so that a left release over a HUD button
		// does not throw.
		bool b_press = true;
		
		if(!rescueMode)
			return;
		
		// Fail checks run in order: out of time, docking, then damage. Each calls missionFailed
		// and then Wrap_Up.
		if(Simulation._player_time_remaining < 1)
		{			
			missionFailed(0);	
			Wrap_Up();			
		}
		else if (Simulation._mode_docking)
		{			
			missionFailed(3);
			Wrap_Up();
		}	
		else if (Simulation._player_damage >= 0)
		{			
			missionFailed(0);	
			Wrap_Up();
		}
		else
		{			
			// Right-click toggles aiming: the first click switches to camera 6 and shows the
			// gauge, and the next click leaves through disableStuff.
			if (Input.GetMouseButtonUp(1))
			{					
				if(!Simulation._mode_rescue)
				{	
					Simulation._mode_rescue = true;
					
					if(Simulation._mode_menu)
						Simulation.KeyPress_inst.hideMenu();
						
					forceGui = true;
					
					Simulation._camera_inner.depth = 0;
					Simulation._camera.collider.isTrigger = true;
	
					if (Simulation._boat_type == 1) //catamaran
					{
						sailFRONT.active = false; //set camera inside sail
					}
						
					Cameras.SelectCamera(6);
				}			
				else
					disableStuff();			
			}			
		
			if (Simulation._mode_rescue && !throwing)
			{	
				// Reset on every frame while no ring is in flight; the real force is computed only
				// on release.
				throwForce = 0;
					
				if (Input.GetMouseButton(0))				
				{
					// Pressing the button with no rings left fails the mission with type 2.
					if(Simulation._liferings == 0)
					{
						liferingsStr = Simulation._liferings.ToString();
						missionFailed(2);					
						Wrap_Up();	
						return;
					}
					else
					{
						timeleft -= 10 * Time.deltaTime;
						
						if (timeleft <= 0)
						{
							// The gauge wraps after the last texture. Example: with 5 textures,
							// holding for 0.5 seconds moves 0 to 4, and the next step returns to
							// 0.
							if (myTexturesCount < forceGuiTextures.Length - 1)
								myTexturesCount++;
							else
							{
								myTexturesCount = 0;
								throwForce= 0;
							}
								
							forceGuiTexture = forceGuiTextures[myTexturesCount];
							timeleft = 1.0f;
						}
					}
				}
			
				//throw
				if (Input.GetMouseButtonUp(0)) 
				{					
					if (HUD_indicators.button_pressed == b_press)
						return;
					
					if (!throwing)
					{	
						throwing = true;						
						// Example: liferingForce 100 and gauge index 3 give 200 + 300 = 500.
						throwForce = 200 + (myTexturesCount * liferingForce);					
						StartCoroutine(ThrowLifeRing());					
						Simulation._liferings--;
						liferingsStr = Simulation._liferings.ToString();
					}
					else
					{
						forceGuiTexture = forceGuiTextures[myTexturesCount];
						myTexturesCount = 0;
						throwForce= 0;
					}
				}
			}	
		}	
	}	
	
	IEnumerator ThrowLifeRing()
	{		
		// Making the boat a trigger while the ring is in flight lets the ring pass through it.
		Simulation._boat.collider.isTrigger = true; //in case it goes under boat		
		GameObject liferingPrefab = Instantiate(lifering,Camera.main.transform.position,Camera.main.transform.rotation) as GameObject;
		liferingPrefab.rigidbody.isKinematic = false;
		liferingPrefab.rigidbody.useGravity = true;		
		liferingPrefab.GetComponent<Boyancy>().enabled = false;
		liferingPrefab.rigidbody.AddForce(Camera.main.transform.forward * throwForce);
		
		AudioSource.PlayClipAtPoint(throwSound, Simulation._camera.transform.position);
		
		// Waits frame by frame until the ring drops to the water line at y 0.
		while (liferingPrefab.transform.position.y > 0)
			yield return null;		
		
		Simulation._boat.collider.isTrigger = false;
		liferingPrefab.rigidbody.useGravity = false;			
		liferingPrefab.GetComponent<Boyancy>().enabled = true;
		AudioSource.PlayClipAtPoint(splashSound, liferingPrefab.transform.position);		
		
		// Points use the gauge index before it is reset; index 3 gives 60. Update does not change
		// the index while throwing is true.
		int pointsAwarded = myTexturesCount * 20;
		myTexturesCount = 0;
		forceGuiTexture = forceGuiTextures[myTexturesCount];		
		
		throwing = false;		
		
		// Lets the floating ring settle before distances are checked.
		yield return new WaitForSeconds(3);
				
		// Leaves out the smoke, which is the last entry.
		int survivorsRemaining= survivorsInstantiated.Count - 1; //remove smoke
		
		for (int s = 0; s < survivorsRemaining; s++)
		{		
			if (survivorsInstantiated[s] == null)
					continue;
			
			// The first survivor within rescueDistance is rescued; the break limits each throw to
			// one rescue.
			if (Vector3.Distance(survivorsInstantiated[s].transform.position, liferingPrefab.transform.position) < rescueDistance)
			{
				success = true;				
				AudioSource.PlayClipAtPoint(stampSound, Simulation._camera.transform.position);								
				pointsStr = pointsAwarded.ToString() + StartGame.moneySymbol;				
				// _player_money is parsed as an integer string before the points are added.
				Simulation.Functions_inst.StartCoroutine(Simulation.Functions_inst.setMoney(int.Parse(Simulation._player_money) + pointsAwarded));
				Destroy(survivorsInstantiated[s]);				
				// The loop breaks right after RemoveAt, so the shifted indices are never visited.
				survivorsInstantiated.RemoveAt(s);
				Destroy(liferingPrefab.gameObject);
				Simulation._missionItems--;
				survivorsRemaining--;					
				// Waits for the 3-second fade before the remaining-survivors message.
				yield return StartCoroutine(FadeOnGUIAlpha(3,Fade.Out));
				
				if (survivorsRemaining != 0)
				{
					if (survivorsRemaining == 1)
						Simulation.Messages_inst.AddMessage(StartGame.str_remainingOneSurvivor);
					else
						Simulation.Messages_inst.AddMessage(string.Format(StartGame.str_remainingSurvivors, survivorsRemaining));
				}
				
				break;
			}
		}
		
		// On a hit the ring was already destroyed during the fade, so in practice this removes a
		// ring that missed.
		if (liferingPrefab != null)
			Destroy(liferingPrefab.gameObject);	
			
		
		//All Survivors rescued
		if (survivorsRemaining == 0)
		{
			Simulation.Functions_inst.PlayAudioClip(missionSuccessMusic, Vector3.zero, 0.3f);
			Simulation.Functions_inst.updateCompletedMissions(true);	
			
			// Reputation gain of 8 to 14.
			int rep = Random.Range(8,15);
			
			Simulation.Functions_inst.StartCoroutine(Simulation.Functions_inst.playerReputation(rep));
			Simulation.Messages_inst.AddMessage(StartGame.str_allSurvivors);
			Wrap_Up();
		}		
	}
	
	IEnumerator showCameraPreview()
	{
		// The x and y of a random unit vector, times 15, become the x and z offsets of the camera
		// from the wreck, 5 units up.
		Vector2 xz = Random.onUnitSphere * 15; 		
		Vector3 cameraAt = new Vector3(xz.x,5,xz.y) + sinkinPosition;
		
		Simulation._mode_preview = true;		
		Simulation._camera_inner.depth = 0;
		
		int camIndex = Simulation._cameraIndex;	
		
		Cameras.SelectCamera(8);		
		Simulation._camera.GetComponent<CameraPreview>().StartCoroutine(Simulation._camera.GetComponent<CameraPreview>().showSinkinBoat(cameraAt, sinkinPosition));
		
		yield return new WaitForSeconds(2f);
		// After 2 seconds, restores the camera index saved before switching to camera 8.
		Simulation._cameraIndex = camIndex;		
	}
	
	/// <summary>
	/// Types 0 and 3 only record a failed mission; type 2 also lowers reputation and shows a popup;
	/// any other value only shows the help message.
	/// </summary>
	public void missionFailed(int type)
	{	
		Simulation.Functions_inst.Message_Help("f",StartGame.str_tutorial_F);
				
		if( type == 0 )
		{
			Simulation.Functions_inst.updateCompletedMissions(false);	
		}			
		else if( type == 2 )
		{	
			Simulation.Functions_inst.updateCompletedMissions(false);			
			
			// Reputation loss of 13 to 20.
			int rep = Random.Range(-20,-12);			
			Simulation.Functions_inst.StartCoroutine(Simulation.Functions_inst.playerReputation(rep));	
			
			Simulation.PopUp_inst.StartCoroutine(Simulation.PopUp_inst.Show_Immediate(StartGame.str_nomoreLiferings));
		}
		else if( type == 3 )
		{		
			Simulation.Functions_inst.updateCompletedMissions(false);
		}		
	}
	
	public void Wrap_Up()
	{
		// Covers the survivors and the smoke; entries that are already destroyed are skipped.
		int survivorsRemaining= survivorsInstantiated.Count;
		
		for (int s = 0; s < survivorsRemaining; s++)
		{
			if (survivorsInstantiated[s] == null)
					continue;
					
			Destroy(survivorsInstantiated[s]);
		}
		
		// Finds rings by tag, so a ring still in flight is removed as well.
		GameObject[] gObjects = GameObject.FindGameObjectsWithTag("Lifering");			
		foreach (GameObject gO in gObjects)
		{
			Destroy(gO);
		}
		
		Simulation._b_radar = 0;
		Simulation._radar.active =false;
		disableStuff();
		
		Simulation._camera_inner.depth = -1;
		Simulation._camera.collider.isTrigger = false;
				
		Simulation.Functions_inst.disableMissionObject();		
	}
	
	public void disableStuff()
	{		
		Simulation._mode_rescue = false;
		Simulation._mode_preview = false;
		
		forceGui = false;
		Cameras.SelectCamera(3);
		
		if (Simulation._boat_type == 1) //catamaran
		{
			sailFRONT.active = true;
		}
	
		Simulation._camera_inner.depth = -1;
		Simulation._camera.collider.isTrigger = false;
	}
	
	IEnumerator FadeOnGUIAlpha(float timer, Fade fadeType)
	{
        // Example: Fade.Out with timer 3 moves i up by a third per second, so alpha falls from 0.5
        // to 0 over about 3 seconds.
        float start = fadeType == Fade.In ? 0.0f : 1.0f;
        float end = fadeType == Fade.In ? 1.0f : 0.0f;
        float i = 0.0f;
        float step = 1.0f / timer;
		
		while (i < 1.0f)
		{
			i += step * Time.deltaTime;
			alpha = Mathf.Lerp(start, end, i) * 0.5f;
		
			//text scroll	
			scrolly = (int) (scrolly + 130 * Time.deltaTime);
			yield return null;
		}
		
		// Hides the panel and clears the text for the next rescue.
		success = false;
		scrolly = 0;
		pointsStr = string.Empty;
	}	
}
