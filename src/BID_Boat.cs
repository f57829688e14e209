/*
 * Runs a Unity IMGUI screen for browsing and buying boats, drawn on a fixed 1600x1200 layout that
 * is scaled to the real screen. The browse methods move the shared Simulation._boat_idx, skip the
 * boat held in Simulation._currentBoatBundle, and keep the index between 1 and Count-1. They then
 * dispose the old preview and start LoadBoat, which downloads a bundle, spawns a display-only copy
 * and fills in grades, ownership and price. buy_Boat checks the money and plays a stamp fade. It
 * then records the purchase, hands the preview over as the player's boat, and closes the screen.
 */
using UnityEngine;
using System.Collections;

public class BID_Boat : MonoBehaviour{
	
	public Transform spawnPoint;
	/// <summary>
	/// Indexed by a boat value minus one, so boat values run from 1 to grades.Length.
	/// </summary>
	public Texture2D[] grades;
	public AudioClip click;
	
	private GameObject nextboat;
	private BoatValues bv;
	private string boatNameStr;
	private string boatTypeStr;
	private string boatDescrStr;
	private int Boat_Speed;
	private int Boat_Control;
	private int Boat_Luxury;
	private int Boat_Cost;
	private float price;
	private string priceStr;
	private bool bought = false;
	private bool notEnough = false;
	private bool owned = false;
	private float alpha = 0;
	private Vector3 boat_position;
	private Quaternion boat_rotation;
	private bool m_IsLoading = false;
	private AssetBundle currentBundle = null;
	private WWW download;
    private Rect m_bidWindowRect;
	public Texture2D bgTexture;
	public RenderTexture renderTexture;
	public Texture2D arrowLeft;
	public Texture2D arrowRight;
	public Texture2D boughtTex;
	public AudioClip stampSound;
	public GUISkin hudSkin;
	
	/// <summary>
	/// Set in Start and used by OnGUI's matrix; an 800x600 screen gives 0.5 and 0.5.
	/// </summary>
	float ratio_x;
	float ratio_y;
	float nativeHorizontalResolution = 1600.0f;
	float nativeVerticalResolution = 1200.0f;
	
	/// <summary>
	/// Runs once, so every later OnGUI call scales by the screen size as it was at start.
	/// </summary>
	IEnumerator Start (){
		ratio_x = Screen.width/nativeHorizontalResolution;
		ratio_y = Screen.height/nativeVerticalResolution;
		yield break;
	}
	
	/// <summary>
	/// Resets the per-visit flags each time the screen is shown and turns on buy mode; closeHUD
	/// turns it off again.
	/// </summary>
	public void OnEnable (){
		alpha = 0;
		bought = false;
		notEnough = false;
		m_IsLoading = false;
		owned = false;
		Simulation._mode_buyBoat = true;
	}

	public void OnGUI (){
		// This scaling lets every Rect below be written in 1600x1200 coordinates.
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(ratio_x, ratio_y, 1));
		GUI.skin = hudSkin;
		GUI.depth = -1;
		
		GUI.DrawTexture (new Rect(0, 0, 1600, 1200), bgTexture);
		GUI.DrawTexture (new Rect(340, 82, 920, 920), renderTexture);
		
		//boat type
		GUI.Label (new Rect(600,130, 400, 35), boatTypeStr, "fntWhiteCenter");
		//boat name
		GUI.Label (new Rect(600,240, 400, 30), boatDescrStr, "fntWhiteCenter");
		//price
		GUI.Label (new Rect(590,270, 200, 25), StartGame.str_Boat_Price, "fntValuesWhite");
		// For an owned boat priceStr holds the owned text, and it is drawn in red.
		if (owned){
			GUI.Label (new Rect(810,270, 100, 25), priceStr, "fntRedLeft");
		}
		else {
			GUI.Label (new Rect(810,270, 100, 25), priceStr, "fntWhite");
		}
		//avail money
		GUI.Label (new Rect(590,300, 200, 25), StartGame.str_availMoney, "fntValuesWhite");
		GUI.Label (new Rect(810,300, 100, 25), Simulation._player_money + StartGame.moneySymbol, "fntWhite");
		//values
		GUI.Label (new Rect(590,810, 200, 25), StartGame.str_Boat_Speed, "fntValuesWhite");
		GUI.Label (new Rect(590,840, 200, 25), StartGame.str_Boat_Control, "fntValuesWhite");
		GUI.Label (new Rect(590,870, 200, 25), StartGame.str_Boat_Luxury, "fntValuesWhite");
		GUI.Label (new Rect(590,900, 200, 25), StartGame.str_Boat_Cost, "fntValuesWhite");
		// The grade fields are 0 until a boat has loaded, so grades[0] shows first.
		GUI.DrawTexture (new Rect(810,815, 102, 18), grades[Boat_Speed]);
		GUI.DrawTexture (new Rect(810,845, 102, 18), grades[Boat_Control]);
		GUI.DrawTexture (new Rect(810,875, 102, 18), grades[Boat_Luxury]);
		GUI.DrawTexture (new Rect(810,905, 102, 18), grades[Boat_Cost]);
		
		//arrows (not while a purchase runs: it reads the shown boat's fields)
		if (GUI.Button(new Rect(445, 100, 75,75), "", "arrowLeft") && !m_IsLoading && !bought){
			AudioSource.PlayClipAtPoint(click, Vector3.zero);
			previousType();
		}
		
		if (GUI.Button(new Rect(1080, 100, 75, 75), "", "arrowRight") && !m_IsLoading && !bought){
			AudioSource.PlayClipAtPoint(click, Vector3.zero);
			nextType();
		}

		if (GUI.Button(new Rect(155, 500, 104, 104), "", "arrowLeft") && !m_IsLoading && !bought){
			AudioSource.PlayClipAtPoint(click, Vector3.zero);
			previousBoat();
		}
		
		if (GUI.Button(new Rect(1320, 500, 104, 104), "", "arrowRight") && !m_IsLoading && !bought){
			AudioSource.PlayClipAtPoint(click, Vector3.zero);
			nextBoat();
		}
		
		if (bought){
			// The colour set here also applies to every control drawn after it in this call.
			GUI.color = new Color(1,1,1,alpha);
			GUI.DrawTexture (new Rect(610, 462, 388, 276), boughtTex);
		}
		
		// Accept and skip are drawn only for boats not yet owned.
		if (!owned){
			
			// Not while the shown boat loads, nor again while a purchase runs (its stamp is showing);
			// nor is the purchase skipped then.
			if (GUI.Button(new Rect(620,1040, 82, 82), "", "bidAcceptButton") && !m_IsLoading && !bought){
				AudioSource.PlayClipAtPoint(click, Vector3.zero);
				StartCoroutine(buy_Boat(boatNameStr, boatDescrStr));
			}

			// Skip is blocked only by a running purchase, not by loading. It turns off the wake
			// object, closes the screen and drops the preview.
			if (GUI.Button(new Rect(880,1040, 82, 82), "", "bidSkipButton") && !bought){
				AudioSource.PlayClipAtPoint(click, Vector3.zero);
				Simulation._wakeObject.SetActiveRecursively(false);
				closeHUD();
				disposeAsset();
			}
			
			if (notEnough){ //NOT ENOUGH MONEY!
				GUI.Label (new Rect(700, 1000, 200, 25), StartGame.str_NotEnoughMoney, "fntValuesRed");
			}
		}
	}
	
	public IEnumerator LoadBoat (string url, string boat_Descr) {
		// The arrow and buy buttons stay blocked until this flag is cleared after a successful load.
		m_IsLoading = true;
		// The bundle address is the base URL, then the boat name, then ".assetbundle".
		string fullUrl = Simulation.Functions_inst.GetBaseUrl() + url + ".assetbundle";
		WWW cachedDownload = new WWW(fullUrl);
      	yield return cachedDownload;
		if (cachedDownload.error != null) {
			Debug.LogError(cachedDownload.error);
			cachedDownload.Dispose();
			cachedDownload = null;
			yield break;
		}
		
		currentBundle = cachedDownload.assetBundle;
		
		cachedDownload.Dispose();
		cachedDownload = null;
		
		if (currentBundle == null) {
			yield break;
		}

		// If the bundle's main asset is not a GameObject, the else branch logs an error.
		GameObject go = currentBundle.mainAsset as GameObject;
		
		if (go != null) {
			// The copy is kinematic and only SelfRotate stays on, so it turns in place for display
			// instead of sailing.
			nextboat = (GameObject) Instantiate(go, spawnPoint.position, Quaternion.identity);
			nextboat.tag = "NPC";
			nextboat.rigidbody.isKinematic = true;
			nextboat.GetComponent<SelfRotate>().enabled = true;
			nextboat.GetComponent<MoveBoat>().enabled = false;
			nextboat.GetComponent<BobbingBoat>().enabled = false;
			
			bv = nextboat.GetComponent<BoatValues>();
			// Values are shifted to grade indices: a value of 3 draws grades[2].
			Boat_Speed = bv.boatValues[0] - 1;
			Boat_Control = bv.boatValues[1] - 1;
			Boat_Luxury = bv.boatValues[2] - 1;
			Boat_Cost = bv.boatValues[3] - 1;
			
			// For type 1 the two named child renderers are hidden and the Sailboat script is
			// switched off.
			if (bv.boatType == 1){
				nextboat.transform.Find("MazemenoBack").renderer.enabled = false;
				nextboat.transform.Find("MazemenoFront").renderer.enabled = false;
				nextboat.GetComponent<Sailboat>().enabled = false;
			}
			
			//already bought the boat?
			owned = false;
			// A boat counts as owned when its description is in _boatOwnedNames. Duplicate entries
			// make no difference.
			for (int i=0; i<Simulation._boatOwnedNames.Count; i++) {
				if (boat_Descr == Simulation._boatOwnedNames[i]){
					owned = true;
				}
			}
			
			//calculate price
			if (owned){
				priceStr = StartGame.str_owned;
			}
			else {
				// The price uses the raw cost value, not the shifted Boat_Cost.
				price = Simulation.Functions_inst.calculateBoatPrice(bv.boatValues[3]);
				// buy_Boat compares this string with str_owned to tell a paid purchase from a free
				// switch to an owned boat.
				priceStr = price + StartGame.moneySymbol;
			}
			
		}
		else {
			Debug.LogError("Couldnt load Boat");
		}
		m_IsLoading = false;
	}
	
	public virtual void showSelection(){
		
		// If the current index is the boat already in use, it steps forward once and wraps to 1.
		// With Count 5 and index 4 in use, 4 becomes 5 and then 1.
		if ((Simulation._currentBoatBundle != null) && Simulation._currentBoatBundle.Contains(Simulation._boatName[Simulation._boat_idx])){
			Simulation._boat_idx++;
			if (Simulation._boat_idx == Simulation._boatType.Count) Simulation._boat_idx = 1;
		}
		
		boatNameStr = Simulation._boatName[Simulation._boat_idx];
		boatTypeStr = Simulation._boatType[Simulation._boat_idx];
		boatDescrStr = Simulation._boatDescr[Simulation._boat_idx];
		
		disposeAsset();
		StartCoroutine(LoadBoat(boatNameStr, boatDescrStr));
		// Activates the selection screen object that closeHUD later deactivates.
		Simulation._selectBoat.SetActiveRecursively(true);
	}
	
	public virtual void nextBoat(){
		notEnough = false;
		// Trace with Count 5: index 4 becomes 5 and wraps to 1. If boat 1 is in use it becomes 2.
		// The second wrap check covers a skip that runs past the end.
		Simulation._boat_idx++;
		if (Simulation._boat_idx == Simulation._boatType.Count) Simulation._boat_idx = 1;
		
		if ((Simulation._currentBoatBundle != null) && Simulation._currentBoatBundle.Contains(Simulation._boatName[Simulation._boat_idx])){
			Simulation._boat_idx++;
		}
		if (Simulation._boat_idx == Simulation._boatType.Count) Simulation._boat_idx = 1;
		
		boatNameStr = Simulation._boatName[Simulation._boat_idx];
		boatTypeStr = Simulation._boatType[Simulation._boat_idx];
		boatDescrStr = Simulation._boatDescr[Simulation._boat_idx];
		
		disposeAsset();
		StartCoroutine(LoadBoat(boatNameStr, boatDescrStr));
	}
	
	public virtual void previousBoat(){
		notEnough = false;
		// Trace with Count 5: index 1 becomes 0 and wraps to 4. If boat 4 is in use it becomes 3.
		// Index 0 is never chosen.
		Simulation._boat_idx--;
		if (Simulation._boat_idx < 1) Simulation._boat_idx = Simulation._boatType.Count - 1;
		
		if ((Simulation._currentBoatBundle != null) && Simulation._currentBoatBundle.Contains(Simulation._boatName[Simulation._boat_idx])){
			Simulation._boat_idx--;
		}
		if (Simulation._boat_idx < 1) Simulation._boat_idx = Simulation._boatType.Count - 1;
		
		boatNameStr = Simulation._boatName[Simulation._boat_idx];
		boatTypeStr = Simulation._boatType[Simulation._boat_idx];
		boatDescrStr = Simulation._boatDescr[Simulation._boat_idx];
		
		disposeAsset();
		StartCoroutine(LoadBoat(boatNameStr, boatDescrStr));
	}
	
	public virtual void previousType(){
		notEnough = false;
		indexToPreviousType(boatTypeStr);
		
		boatNameStr = Simulation._boatName[Simulation._boat_idx];
		boatTypeStr = Simulation._boatType[Simulation._boat_idx];
		boatDescrStr = Simulation._boatDescr[Simulation._boat_idx];
		disposeAsset();
		StartCoroutine(LoadBoat(boatNameStr, boatDescrStr));
	}
	
	public virtual void nextType(){
		notEnough = false;
		indexToNextType(boatTypeStr);
		
		boatNameStr = Simulation._boatName[Simulation._boat_idx];
		boatTypeStr = Simulation._boatType[Simulation._boat_idx];
		boatDescrStr = Simulation._boatDescr[Simulation._boat_idx];
		disposeAsset();
		StartCoroutine(LoadBoat(boatNameStr, boatDescrStr));
	}
	
	/// <summary>
	/// Finds the given type in _boatTypes and steps back one with wraparound. With types [A,B,C], A
	/// gives a=-1, which becomes 2. If the type is not found, a stays 0.
	/// </summary>
	public virtual void indexToPreviousType(string type){
		int i;
		int a = 0;
		for (i=0; i<Simulation._boatTypes.Count; i++) {
			if (Simulation._boatTypes[i] == type){
				a = i-1;
				if (a < 0) a = Simulation._boatTypes.Count - 1;
				break;
			}
		}
		
		// _boatTypesIdx maps the chosen type position to the boat index the screen jumps to.
		Simulation._boat_idx = Simulation._boatTypesIdx[a];
		
		if ((Simulation._currentBoatBundle != null) && Simulation._currentBoatBundle.Contains(Simulation._boatName[Simulation._boat_idx])){
			Simulation._boat_idx++;
			// The skip can pass the last boat; it wraps as in nextBoat.
			if (Simulation._boat_idx == Simulation._boatType.Count) Simulation._boat_idx = 1;
		}
	}
	
	/// <summary>
	/// Same as indexToPreviousType but forward. With types [A,B,C], C gives a=3, which wraps to 0.
	/// </summary>
	public virtual void indexToNextType(string type){
		int i;
		int a = 0;
		for (i=0; i<Simulation._boatTypes.Count; i++) {
			if (Simulation._boatTypes[i] == type){
				a = i+1;
				if (a == Simulation._boatTypes.Count) a = 0;
				break;
			}
		}
		
		Simulation._boat_idx = Simulation._boatTypesIdx[a];
		
		if ((Simulation._currentBoatBundle != null) && Simulation._currentBoatBundle.Contains(Simulation._boatName[Simulation._boat_idx])){
			Simulation._boat_idx++;
			// The skip can pass the last boat; it wraps as in nextBoat.
			if (Simulation._boat_idx == Simulation._boatType.Count) Simulation._boat_idx = 1;
		}
	}
	
	/// <summary>
	/// Destroys the preview copy and unloads its bundle, along with every object loaded from it.
	/// </summary>
	public virtual void disposeAsset(){

		if (nextboat != null) Destroy(nextboat);

		if (currentBundle != null){
			currentBundle.Unload(true);
			currentBundle = null;
		}
	}
	
	public virtual IEnumerator buy_Boat(string boatName, string boat_Descr){
		if (priceStr != StartGame.str_owned){
			// The money is stored as a string; if it is not a plain integer, int.Parse throws
			// here.
			var player_money = int.Parse(Simulation._player_money);
			if (price > player_money) {
				notEnough = true;
				yield break;
			}
			notEnough = false;
			// price is reused to hold the remaining money. With 5000 held and a 3000 price it
			// becomes 2000, which setMoney receives at the end.
			price = player_money - price; //this is the rest of the money

			bought = true;
			AudioSource.PlayClipAtPoint(stampSound, Vector3.zero);
			// Ownership, like the whole hull of the new boat, is only recorded after the two-second
			// stamp fade has finished: a screen shut during it buys nothing.
			yield return StartCoroutine (FadeOnGUIAlpha(2.0f, Fade.Out) );
			// The new boat starts at the WholeBoat damage value.
			Simulation._player_damage= Functions.WholeBoat;
			Simulation._boatOwnedNames.Add(boat_Descr);
			Simulation._boatOwnedTypes.Add(boatTypeStr);
			// The price is recomputed from the cost value and stored for later selling.
			var buyprice = Simulation.Functions_inst.calculateBoatPrice(bv.boatValues[3]);
			Simulation._boatOwnedBuyPrices.Add(buyprice); //save it for the sell function
			Simulation._boatOwnedCosts.Add(bv.boatValues[3]); //check if upgrade pack is necessary
		}

		// Each object tagged ropeLink gets DestroyRope called on its Rope2 and is then destroyed,
		// before the player's boat is swapped.
		var ropes = GameObject.FindGameObjectsWithTag("ropeLink");
		foreach (GameObject rope in ropes){
			Rope2 rope_script = rope.GetComponent<Rope2>();
			rope_script.DestroyRope();
			Destroy(rope);
		}
		
		// The player's boat name is set and the boat is moved to the parking zone before the old
		// boat object is destroyed.
		Simulation._player_boat = boatName;
		Simulation._player_position = Simulation._parkingZone.transform.position;
		Simulation._player_rotation = Simulation._parkingZone.transform.localRotation;
		Destroy(Simulation._boat);
		
		// Frees the bundle of the boat being replaced, so the skip checks in the browse methods no
		// longer see it.
		if (Simulation._currentBoatBundle != null){
			Simulation._currentBoatBundle.Unload(true);
			Simulation._currentBoatBundle = null;
		}
		Simulation._boat = nextboat;
		
		// disposeAsset destroys nextboat and unloads the preview bundle right after _boat is set
		// to nextboat.
		disposeAsset();
		yield return new WaitForSeconds(0.5f);
		
		Simulation Simulation_inst = FindObjectOfType(typeof(Simulation)) as Simulation;
		// InstantiateBoatAsPlayer runs on the Simulation instance, so it keeps going after this
		// screen is closed.
		Simulation_inst.StartCoroutine(Simulation_inst.InstantiateBoatAsPlayer());
		// With the two-second fade and the half-second wait, the screen closes about four seconds
		// after accept.
		yield return new WaitForSeconds(1.5f);

		closeHUD();
		
		// Money only changes for a paid purchase; switching to an owned boat is free.
		if (priceStr != StartGame.str_owned){
			Simulation.Functions_inst.StartCoroutine(Simulation.Functions_inst.setMoney((int)price)); //update the avail money as soon as it is credited/debited
		}
		
	}
	
	/// <summary>
	/// Hides the screen and the menu and leaves buy mode. Both the skip and purchase paths end
	/// here.
	/// </summary>
	public virtual void closeHUD(){
		Simulation._selectBoat.SetActiveRecursively(false);
		Simulation.KeyPress_inst.hideMenu();
		Simulation._mode_buyBoat = false;
	}
	
	/// <summary>
	/// Fades alpha over timer seconds, and only to half strength. For Out, alpha goes from 0.5 to
	/// 0. With timer 2, step is 0.5 per second, so i reaches 1 after about two seconds. Lerp clamps
	/// any overshoot, so the last value is exactly the end value.
	/// </summary>
	public virtual IEnumerator FadeOnGUIAlpha ( float timer, Fade fadeType ){
		float start = fadeType == Fade.In?0:1;
		float end = fadeType == Fade.In?1:0;
		float i = 0.0f;
		float step = 1.0f / timer;
		
		while (i < 1.0f) {
			i += step * Time.deltaTime;
			alpha = Mathf.Lerp (start, end, i) * 0.5f;
			yield return null;
		}
	}

}
