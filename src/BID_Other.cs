/*
 * Draws one of seven HUD windows with Unity's immediate-mode GUI: map, forecast, ranking, selling,
 * treasure, expenses and skipper statistics. It also carries out the sales, purchases and map
 * camera moves started from those windows. Each show method or coroutine fills that window's
 * cached strings and arrays, centers its rectangle, marks its own HUDTop_inst tab as 2 and the
 * others as 1, and sets currentTab last; OnGUI then draws only the window matching currentTab.
 * Sales and expense purchases change Simulation state, play a stamp, fade a stamp image through
 * the alpha field, then call their show method again to rebuild the cached data. closeHUD undoes
 * the map, stats and marker setup and sets the tab to None.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityScript.Lang;

using RuntimeServices = Boo.Lang.Runtime.RuntimeServices;

/// <summary>
/// Serializable MonoBehaviour whose public textures, sounds and render textures come from the
/// inspector; everything else is rebuilt by the show methods before the matching window is drawn.
/// </summary>
[System.Serializable]
public class BID_Other : MonoBehaviour {


	/// <summary>
	/// Picks the single window OnGUI draws; None draws nothing.
	/// </summary>
	public Tab3 currentTab;

	public AudioClip bongoTreasure_snd;

//selling
	//Rank display	
	private string destination_name;
	private float average_speed = 0.0f;
	private string average_speed_str;
	private string dayNum;
	private string suggestion;
	private string formattedTime="";

	/// <summary>
	/// Window rectangles start empty and are sized and centered by the matching show method; for a
	/// 653-wide window, x = Screen.width/2 - 326.5 puts the middle on screen center.
	/// </summary>
	Rect m_RankingWindowRect = new Rect();
	Rect m_ForecastWindowRect = new Rect();
	Rect m_MapWindowRect  =new Rect();
	Rect m_SellWindowRect  =new Rect();
	Rect m_TreasWindowRect = new Rect();
	Rect m_ExpenseWindowRect = new Rect();
	Rect m_StatsWindowRect = new Rect();



	public GUISkin hudSkin;

	/// <summary>
	/// Portraits indexed by ranking position, not by skipper; sortRanking reloads entries 0 to 9 in
	/// sorted order.
	/// </summary>
	public Texture2D[] skippers;

	
	/// <summary>
	/// Six rank badges, indexed 0 to 5 by the reputation bands in sortRanking.
	/// </summary>
	public Texture2D[] rankTitles;
	
	/// <summary>
	/// Parallel lists filled by sortRanking and kept aligned by its swaps: entry r of each belongs
	/// to the skipper at ranking position r.
	/// </summary>
	List<string> rankNamesArray;
	List<int> rankRepArray;
	List<string> rankTitleArray;
	List<Texture2D> rankTitleImgArray;
	/// <summary>
	/// Skipper ids as strings in ranking order; "9" or "10" marks the player and selects the
	/// portrait file loaded from skippers/.
	/// </summary>
	string[] rankCountArray;
	
	/// <summary>
	/// Per ranking position: 0 unchanged, 1 lower and 2 higher reputation than in
	/// Simulation._old_captains.
	/// </summary>
	Array rankChange;
	public Texture2D b_up;
	public Texture2D b_down;
	public Texture2D b_same;

	/// <summary>
	/// Flat string tables of four blocks each, filled by getPropertiesAndBoatsOwned; with n rows,
	/// entry i of block k sits at index i + k*n.
	/// </summary>
	string[] props;
	string[] boats;
	Texture2D[] texProperties;
	Texture2D[] boatTextures;

	/// <summary>
	/// Number of rows in the selling list; 0 switches Tab_Selling to its two messages.
	/// </summary>
	int sellableCount=0;
	int properties_length=0;
	int boats_length=0;
	int scrollAreaY=0;
	Vector2 scrollPosition=Vector2.zero;
	/// <summary>
	/// Set while a sale's stamp fades out; Tab_Selling then shows only the stamp instead of the
	/// list.
	/// </summary>
	bool sold;
	/// <summary>
	/// Opacity for the sold, bought and fixed stamps, driven from 1 to 0 by FadeOnGUIAlpha.
	/// </summary>
	private float alpha=0.0f;
	/// <summary>
	/// Shared scratch for the last computed sale price; getPropertiesAndBoatsOwned and the sell
	/// coroutines overwrite it.
	/// </summary>
	private int salePrice=0;
	public AudioClip stampSound;
	public Texture2D sellBanner;
	public Texture2D soldTex;


	public Texture2D cameraFilm ;
	public Texture2D liferings;
	public Texture2D boatDamage;
	public Texture2D diving;
	public Texture2D boughtTex;
	public Texture2D fixedTex;
	public Texture2D expBanner;
	
	/// <summary>
	/// Label strings for the expenses rows, rebuilt by getExpenses from the current supplies and
	/// money.
	/// </summary>
	private string divingGearStr;
	private string divingGearMoneyStr;
	private string divingGearMoneyRepairStr;
	
	/// <summary>
	/// Units a partial purchase adds when the money does not cover a full refill; only meaningful
	/// after getExpenses.
	/// </summary>
	private int divingGearFixed=0;
	private int divingGearMoney=0;
	
	private string liferingsStr;
	private string liferingsMoneyStr;
	private string liferingsMoneyRepairStr;
	
	private int liferingsFixed=0;
	private int liferingsMoney=0;
	
	private string filmStr;
	private string filmMoneyStr;
	private string filmMoneyRepairStr;
	
	private int filmFixed=0;
	private int filmMoney=0;
	
	private string damage_percent_str;
	private string damage_cost_str;
	private string damage_repair_str;
	
	private int damageFixed=0;
	private int damage_cost=0;
	

	/// <summary>
	/// Stamp flags for the expenses window; getExpenses clears both, and a purchase sets one just
	/// before its fade.
	/// </summary>
	private bool bought=false;
	private bool @fixed=false;
	
	


//map	
	static public bool mapFocus=false;
	/// <summary>
	/// Image of the map camera, drawn as the map window's background.
	/// </summary>
	public RenderTexture renderTexture;
	public Texture2D mapOverlay;

	private Vector3 currentHeading;
	private Vector3 targetHeading;

	/// <summary>
	/// Boat marker found by tag in showMap; ZoomFocus pans back to it.
	/// </summary>
	Transform boatIconPosition;
	
	public Texture2D cursorImageDrag;
	public Texture2D cursorImagePoint;

	/// <summary>
	/// Target field of view in degrees, kept between 40 and 100; the map camera eases toward it in
	/// Tab_Map.
	/// </summary>
	public float FOV=50.0f;
	public float zoomSpeed=25.0f;


	
	
//stats
	public RenderTexture statsRenderTexture;
	public Texture2D skippersWindows;
	
	public Transform[] portsPos;
	public GameObject propPrefab;
	
	/// <summary>
	/// Markers placed by showPropertiesForSkipper; replaced on each new selection and destroyed by
	/// closeHUD.
	/// </summary>
	List<GameObject> propsInstantiated;
	
	/// <summary>
	/// Share of all properties owned, in whole percent, per ranking position.
	/// </summary>
	public int[] percentOwned;
	
	float randomTopX=0.0f;
	float randomTopY=0.0f;
	
	float scaleX=0.0f;
	float scaleZ=0.0f;







//display

//treasure
	string suggest;
	/// <summary>
	/// Treasure window texts and picture, prepared by showTreasure and getSuggestions.
	/// </summary>
	string moneyStr;
	string treasure_txt;
	Texture2D treasure_pic;
	string tr_divingGearStr;
	string tr_divingGearMoneyStr;


	//Weather
	public Texture2D WindAngle;
	public Texture2D WindAngleRotated;
	public Texture2D weatherSunny;
	public Texture2D weatherCloudy;
	public Texture2D weatherRainy;
	
	
	/// <summary>
	/// Scratch value reused for hour numbers in showForecast and for wind speeds and angles in
	/// Tab_Forecast.
	/// </summary>
	int ind=0;
	string weather_str;
	string next_1hour;
	string next_2hour;
	string next_3hour;

	/// <summary>
	/// Hours of day 0 to 23 used to index the forecast tables: hrs[0] is the current hour.
	/// </summary>
	int [] hrs;	//current and 3 next hours











	public virtual void Start () {
		// The first window selected is the map, although its rectangle stays empty until showMap
		// runs.
		currentTab = Tab3.Map;
	}

	//GUI
	public virtual void OnGUI () {
		// The skin is set before the pause check, so a paused game draws no HUD window at all.
		GUI.skin = hudSkin;
		if (Pause._IsGamePaused) return;
		switch (currentTab) {

		case Tab3.None:
			break;

		case Tab3.Map:
			// Each window has its own id from 0 to 6; the lambda discards the id and calls the
			// tab's draw method inside the window.
			GUI.Window(0, m_MapWindowRect, id => Tab_Map(), string.Empty,"bgMap");
			break;
		case Tab3.Forecast:
			GUI.Window(1, m_ForecastWindowRect, id => Tab_Forecast() ,string.Empty,"bgForecast");
			break;
		case Tab3.Ranking:
			GUI.Window(2, m_RankingWindowRect, id => Tab_Ranking(), string.Empty,"bgSelling");
			break;
		case Tab3.Selling:
			GUI.Window(3, m_SellWindowRect, id => Tab_Selling(), string.Empty,"bgSelling");
			break;
		case Tab3.Treasure:
			GUI.Window(4, m_TreasWindowRect, id => Tab_Treasure(), string.Empty,"bgTreasure");
			break;
		case Tab3.Expenses:
			GUI.Window(5, m_ExpenseWindowRect, id => Tab_Expenses(), string.Empty,"bgSelling");
			break;

		case Tab3.SkippersStats:
			GUI.Window(6, m_StatsWindowRect, id => Tab_SkippersStats(), string.Empty,"bgStats");
			break;

		

		}
	}


	/********************** Show Rankings Window ****************/	
	public virtual void Tab_Ranking() {

				//headers
				GUI.Label(new Rect(220, 62, 200, 25), StartGame.str_skipperRep,"fntWhiteCenter");
				// Columns are drawn above the scroll view so they stay fixed while rows scroll.
				GUI.Label(new Rect(330, 62, 200, 25), StartGame.str_skipperRank,"fntWhiteCenter");
				GUI.Label(new Rect(440, 62, 200, 25), StartGame.str_skipperProgress,"fntWhiteCenter");
						
				//start scrollview
				scrollPosition = GUI.BeginScrollView(new Rect(25, 92, 607, 400), scrollPosition, new Rect(0, 0, 580, 10 * 110));  
				
				// The content height is fixed at ten rows of 110 pixels (1100), matching the ten
				// entries sortRanking builds: captains plus the player.
				for (int r=0; r<rankNamesArray.Count; r++) {
					
					int scrollNextAreaY = r * 110;
					
					GUI.DrawTexture(new Rect(0, scrollNextAreaY, 584, 104), sellBanner);
					GUI.DrawTexture(new Rect(6, scrollNextAreaY ,  105, 105), skippers[r]);
					

					// The player's entry, under either player name, is drawn in red.
					if (rankNamesArray[r]==StartGame.str_Skipper9 || rankNamesArray[r]==StartGame.str_Skipper10) {

						GUI.Label(new Rect(90, scrollNextAreaY + 62, 300, 25), rankNamesArray[r], "fntRedLeft");
										
					} else {
						
						GUI.Label(new Rect(90, scrollNextAreaY + 62, 300, 25), rankNamesArray[r], "fntWhite");
						
					}
					
					GUI.Label(new Rect(195, scrollNextAreaY + 62, 200, 25), rankRepArray[r].ToString(), "fntWhiteCenter");
					
					GUI.DrawTexture(new Rect(345, scrollNextAreaY + 59, 120, 28), rankTitleImgArray[r]);
					GUI.Label(new Rect(348, scrollNextAreaY + 42, 120, 25), rankTitleArray[r], "fntLightBlue");
					
					// Entries are boxed, so the Boo runtime comparison is used instead of ==; any
					// value other than 0, 1 or 2 draws no arrow.
					if (RuntimeServices.EqualityOperator(rankChange[r], 0)) {
						GUI.DrawTexture(new Rect(490, scrollNextAreaY + 22, 45, 45), b_same);
					} else if (RuntimeServices.EqualityOperator(rankChange[r], 1)) {
						GUI.DrawTexture(new Rect(490, scrollNextAreaY + 22, 45, 45), b_down);
					} else if (RuntimeServices.EqualityOperator(rankChange[r], 2)) {
						GUI.DrawTexture(new Rect(490, scrollNextAreaY + 22, 45, 45), b_up);
					}

					
				}
				
		//end scrollview					
				GUI.EndScrollView();
				
	}

	/// <summary>
	/// Rebuilds the ranking from Simulation data, sorts it by reputation and derives portraits and
	/// rank titles, keeping all parallel lists aligned. It must run before Tab_Ranking,
	/// Tab_SkippersStats or getPercent read them.
	/// </summary>
	public virtual void sortRanking() {
		
		string tempS = null;
		int tempChange;

		//rank skippers
		rankNamesArray = new List<string>();
		// Captain names go first and the player is appended last, so the player sits at index 10
		// minus one before sorting when there are nine captains.
		for (int i = 0; i < Simulation._captains.length; i++) {
			rankNamesArray.Add(Simulation._captains[i].ToString());
		}
		
		//set the player skipper name
		if (RuntimeServices.EqualityOperator(StartGame._player_hero, 1)) {
			rankNamesArray.Add (StartGame.str_Skipper9);
		} else {
			rankNamesArray.Add (StartGame.str_Skipper10);
		}
		
		rankRepArray = new List<int>();
		for (int i2 = 0; i2 < Simulation._captainsRep.Length; i2++) {
			rankRepArray.Add (Simulation._captainsRep[i2]);
		}
		
		// The player's reputation is appended last so its index matches the player's name entry.
		rankRepArray.Add(Simulation._player_reputation);
		rankChange = new Array();
		rankChange.length = 10;
		
		// Each current reputation is compared with the stored one at the same unsorted index,
		// before sorting moves entries.
		for (int i3 = 0; i3 < rankRepArray.Count; ++i3) {
			if (Simulation._old_captains[i3] < rankRepArray[i3]) {
				rankChange[i3] = 2;
			} else if (Simulation._old_captains[i3] > rankRepArray[i3]) {
				rankChange[i3] = 1;
			} else if (Simulation._old_captains[i3] == rankRepArray[i3]) {
				rankChange[i3] = 0;
			}
		}



		// Ids start as 0 to 8 for captains plus the player's own id; the player's two possible ids
		// pick different portrait files.
		if (RuntimeServices.EqualityOperator(StartGame._player_hero, 1)) {
			rankCountArray = (string[])new Array(new object[] {"0", "1", "2", "3", "4", "5", "6", "7", "8", "9"}).ToBuiltin(typeof(string));
		} else {
			rankCountArray = (string[])new Array(new object[] {"0", "1", "2", "3", "4", "5", "6", "7", "8", "10"}).ToBuiltin(typeof(string));
		}
		// Bubble sort, highest reputation first, swapping names, reputations, ids and change codes
		// together. It uses strict less-than, so ties keep their order and a tie with the player
		// leaves captains ahead.
		for (int ri1 = 0; ri1 < rankRepArray.Count; ++ri1) {
			for (int rj1 = 0; rj1 < rankRepArray.Count - 1; ++rj1) {
				if (rankRepArray[rj1] < rankRepArray[rj1+1]) {
					tempS = rankNamesArray[rj1+1];
					rankNamesArray[rj1+1] =  rankNamesArray[rj1];
					rankNamesArray[rj1]=tempS;
					
					int tempRep = rankRepArray[rj1+1];
					rankRepArray[rj1+1] = rankRepArray[rj1];
					rankRepArray[rj1] = tempRep;

					tempS = rankCountArray[rj1+1];
					rankCountArray[rj1+1] = rankCountArray[rj1];
					rankCountArray[rj1] = tempS;

					// The change code is unboxed for the swap because rankChange holds objects.
					tempChange = RuntimeServices.UnboxInt32(rankChange[rj1+1]);
					rankChange[rj1+1] = rankChange[rj1];
					rankChange[rj1] = tempChange;
				}
			}
		}
		
		// Portraits are loaded per position after sorting, for example id "3" at position 0 loads
		// skippers/3 into skippers[0].
		for (int ri2 = 0; ri2 < rankNamesArray.Count; ++ri2) {
			string itemID = RuntimeServices.op_Addition("skippers/",rankCountArray[ri2]);
			skippers[ri2]=Resources.Load(itemID) as Texture2D;
		}
		
		
		//rank names
		rankTitleArray = new List<string>();
		rankTitleImgArray = new List<Texture2D>();
		for (int i6 = 0; i6 < rankRepArray.Count; ++i6) {
			// Reputation bands: up to 100 gives title 1, 101 to 180 gives 2, 181 to 260 gives 3,
			// 261 to 370 gives 4, 371 to 490 gives 5, above that 6. For example, 200 falls in the
			// third band and uses rankTitles[2].
			if (rankRepArray[i6] < 101) {
				rankTitleArray.Add(StartGame.str_rank1);
				rankTitleImgArray.Add(rankTitles[0]);
			} else if (rankRepArray[i6] < 181) {
				rankTitleArray.Add(StartGame.str_rank2);
				rankTitleImgArray.Add(rankTitles[1]);
			} else if (rankRepArray[i6] < 261) {
				rankTitleArray.Add(StartGame.str_rank3);
				rankTitleImgArray.Add(rankTitles[2]);
			} else if (rankRepArray[i6] < 371) {
				rankTitleArray.Add(StartGame.str_rank4);
				rankTitleImgArray.Add(rankTitles[3]);
			} else if (rankRepArray[i6] < 491) {
				rankTitleArray.Add(StartGame.str_rank5);
				rankTitleImgArray.Add(rankTitles[4]);
			} else {
				rankTitleArray.Add(StartGame.str_rank6);
				rankTitleImgArray.Add(rankTitles[5]);
			}

		}
		
	}
	
	/// <summary>
	/// Opens the ranking window: sizes it, rebuilds the ranking, highlights the rank tab and
	/// selects it.
	/// </summary>
	public virtual void showRanking() {

		// 653 by 527 centered: 326.5 and 263.5 are half of each size.
		m_RankingWindowRect = new Rect(Screen.width * 0.5f - 326.5f, Screen.height * 0.5f - 263.5f, 653, 527);

		sortRanking();

		Simulation.HUDTop_inst.map=1;
		Simulation.HUDTop_inst.forecast=1;
		Simulation.HUDTop_inst.rank=2;
		Simulation.HUDTop_inst.sell=1;
		Simulation.HUDTop_inst.skipper_stat=1;
		Simulation.HUDTop_inst.property=1;
		Simulation.HUDTop_inst.boat=1;
		Simulation.HUDTop_inst.treasure=1;
		Simulation.HUDTop_inst.expenses=1;
		currentTab = Tab3.Ranking;
		
	}


	/********************** Show Selling Window ****************/	

	public virtual void Tab_Selling() {

			//headers
			GUI.Label(new Rect(137, 62, 200, 25), StartGame.str_priceBought,"fntYellowCenter");
			// Column headers read bought, rent and sell; the row labels below are placed in the
			// same order.
			GUI.Label(new Rect(247, 62, 200, 25), StartGame.str_priceRent,"fntYellowCenter");
			GUI.Label(new Rect(357, 62, 200, 25), StartGame.str_priceSell,"fntYellowCenter");
		
			// sellableCount is 0 when nothing can be sold, and then only the two messages are shown.
			if (sellableCount == 0) {
	
				GUI.Label(new Rect(200, 110, 200, 25), StartGame.str_noProperties,"fntWhite");
				GUI.Label(new Rect(200, 135, 200, 25), StartGame.str_noBoats,"fntWhite"); 
			
			} else {
				// While sold is set, only the fading stamp is drawn and no sell buttons exist, so
				// a second sale cannot start until showSelling clears the flag.
				if (sold) {
					GUI.color = new Color (1, 1, 1, alpha);
					GUI.DrawTexture(new Rect(100, 122, 388, 276), soldTex);
					
				} else {
					int scrollNextAreaY = 0;

		//property list
					//start scrollview
					scrollPosition = GUI.BeginScrollView(new Rect(25, 92, 607, 400), scrollPosition, new Rect(0, 0, 580, scrollAreaY));
					//scrollposition - A Vector2 that will represent the position of the scrollbar. 
					//This is the scrollview content size - the total size of the content inside the scroll area

					for (int i1 = 0; i1 < properties_length; i1++) {


						GUI.DrawTexture(new Rect(0, scrollNextAreaY, 584, 104), sellBanner);
						GUI.DrawTexture(new Rect(10, scrollNextAreaY + 2, 160, 98), texProperties[i1]);
						
						
						// Row text: block 2 is the name with its port, block 0 the buy price,
						// block 3 the rent, block 1 the sale price.
						GUI.Label(new Rect(180, scrollNextAreaY + 7, 300, 25), props[i1 + properties_length + properties_length], "fntWhiteLeft");
						GUI.Label(new Rect(185, scrollNextAreaY + 60, 200, 25), props[i1], "fntWhite");
						GUI.Label(new Rect(300, scrollNextAreaY + 60, 200, 25), props[i1 + properties_length + properties_length + properties_length], "fntWhite");
						GUI.Label(new Rect(397, scrollNextAreaY + 60, 200, 25), props[i1 + properties_length], "fntWhite");
						
						//sell button
						if (GUI.Button(new Rect(490, scrollNextAreaY + 20, 63, 63), StartGame.str_sellNow, "sellButton")) {
							Simulation._click_snd.GetComponent<AudioSource>().Play();
							// The sale runs as a coroutine because it waits for the stamp fade
							// before rebuilding the list.
							StartCoroutine(sellProperty(i1));
						} 
						
						// Rows are 110 pixels apart with 104-pixel banners. Boats continue below
						// the last property row, which matches scrollAreaY = sellableCount * 110.
						scrollNextAreaY = scrollNextAreaY + 110;
					}


		//boat list
					for (int i=0; i<boats_length; i++) {
						
						
						GUI.DrawTexture(new Rect(0, scrollNextAreaY, 584, 104), sellBanner);
						GUI.DrawTexture(new Rect(10, scrollNextAreaY + 2, 160, 98), boatTextures[i]);
						
						
						// Boat blocks differ from property blocks: 0 is the name, 1 the buy price,
						// 2 the sale price, 3 the rent.
						GUI.Label(new Rect(180, scrollNextAreaY + 7, 300, 25), boats[i], "fntWhiteLeft");
						GUI.Label(new Rect(185, scrollNextAreaY + 60, 200, 25), boats[i + boats_length], "fntWhite");
						GUI.Label(new Rect(300, scrollNextAreaY + 60, 200, 25), boats[i + boats_length + boats_length + boats_length], "fntWhite");
						GUI.Label(new Rect(397, scrollNextAreaY + 60, 200, 25), boats[i + boats_length + boats_length], "fntWhite");
						
						//sell button
						if (GUI.Button(new Rect(490, scrollNextAreaY + 20, 63, 63), StartGame.str_sellNow, "sellButton")) {
							Simulation._click_snd.GetComponent<AudioSource>().Play();
							StartCoroutine(sellBoat(i));
						} 
						
						scrollNextAreaY = scrollNextAreaY + 110;
					}
					
					GUI.EndScrollView();
				}
			}
		
	
	}

	/// <summary>
	/// Opens the selling window with freshly built tables and clears sold, which also ends the
	/// stamp shown after a sale.
	/// </summary>
	public virtual void showSelling() {

		m_SellWindowRect = new Rect(Screen.width * 0.5f - 326.5f, Screen.height * 0.5f - 264.5f, 653, 529);
	

		getPropertiesAndBoatsOwned();
		sold = false;
		
		Simulation.HUDTop_inst.map=1;
		Simulation.HUDTop_inst.forecast=1;
		Simulation.HUDTop_inst.rank=1;
		Simulation.HUDTop_inst.sell=2;
		Simulation.HUDTop_inst.skipper_stat=1;
		Simulation.HUDTop_inst.property=1;
		Simulation.HUDTop_inst.boat=1;
		Simulation.HUDTop_inst.treasure=1;
		Simulation.HUDTop_inst.expenses=1;
		currentTab = Tab3.Selling;
		
	}

	/// <summary>
	/// Builds the selling tables from Simulation's owned-property and owned-boat lists. Property
	/// rows come first, then boat rows, each 110 pixels tall.
	/// </summary>
	public virtual void getPropertiesAndBoatsOwned() {

		
		//boat list
		properties_length = Simulation._ownedPropertyIds.Count;
		// One less than the number of boat names is listed, so indices run to Count-2 and the last
		// entry is never offered for sale; with one or no entries, no boats are listed.
		boats_length = Simulation._boatOwnedNames.Count-1;
		if (boats_length<0) {
			boats_length=0;
		} 
		sellableCount= properties_length+boats_length;

		// With nothing to sell the old tables are left as they are; Tab_Selling does not read them
		// in that case.
		if (sellableCount==0) return;
		
		scrollAreaY = sellableCount * 110;
		scrollPosition = Vector2.zero;

		if (properties_length!=0) {
					props = new string[properties_length * 4];
					texProperties=new Texture2D[properties_length];
			for (int i=0; i<properties_length; i++) {

				// Pictures load by file id from the properties folder; a missing file leaves the
				// entry null.
				texProperties[i] = Resources.Load(RuntimeServices.op_Addition("properties/",Simulation._ownedFileIds[i])) as Texture2D;
						//props1
						props[i] = RuntimeServices.op_Addition(Simulation._ownedBuyPrices[i].ToString(), StartGame.moneySymbol);
						// A stored sale price of 0 means none was set yet: 60% of the buy price,
						// truncated, is computed and saved so later visits show the same price.
						// For example, a buy price of 999 gives 599.
						if (RuntimeServices.EqualityOperator(Simulation._ownedSalePrices[i], 0)) {
							
							salePrice = (int) ((Simulation._ownedBuyPrices[i]*0.6f));
							
							Simulation._ownedSalePrices[i] = salePrice;
							
							props[i + properties_length] = RuntimeServices.op_Addition(salePrice.ToString(), StartGame.moneySymbol);
							
						} else {
							
							props[i + properties_length] = RuntimeServices.op_Addition(Simulation._ownedSalePrices[i].ToString(), StartGame.moneySymbol);
							
						}
						//props2

				int portId=Simulation._ownedPortIds[i];
						// Name text is "property (port)", looked up by property id and by port id.
						props[i + properties_length + properties_length] = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Simulation._properties[Simulation._ownedPropertyIds[i]], " ("), Simulation._ports[portId]), ")");


						
						//props3
						int rent=Simulation.Functions_inst.calculatePriceForRent(Simulation._ownedPropertyIds[i], Simulation._portsReputation[portId]);
						props[i + properties_length + properties_length + properties_length] = RuntimeServices.op_Addition(rent.ToString(), StartGame.moneySymbol);
			}
		}

		if (boats_length!=0) {
			boats = new string[boats_length * 4];
			boatTextures=new Texture2D[boats_length];
			for (int i=0; i<boats_length; i++) {
						
				// Boat pictures share the properties folder, keyed by boat type.
				boatTextures[i]= Resources.Load(RuntimeServices.op_Addition("properties/",Simulation._boatOwnedTypes[i])) as Texture2D;
						
						//strings
				boats[i] = Simulation._boatOwnedNames[i].ToString();
				
				boats[i + boats_length] = RuntimeServices.op_Addition(Simulation._boatOwnedBuyPrices[i].ToString(), StartGame.moneySymbol);
				
				// Boat sale prices are not cached: they are recomputed from cost and buy price
				// each time, and sellBoat repeats the same calculation.
				salePrice = Simulation.Functions_inst.calculateBoatPriceForSale(Simulation._boatOwnedCosts[i], Simulation._boatOwnedBuyPrices[i]);
				
				
				boats[i + boats_length + boats_length] = RuntimeServices.op_Addition(salePrice.ToString(), StartGame.moneySymbol);
				
				boats[i + boats_length + boats_length + boats_length] = RuntimeServices.op_Addition(Simulation.Functions_inst.calculateBoatPriceForRent(Simulation._boatOwnedCosts[i]).ToString(), StartGame.moneySymbol);
				
			}
			
		}
		
	}

	/// <summary>
	/// Sells the property in the given row. It pays the cached price, lowers the owned count and
	/// reputation, fades the stamp, then rebuilds the window.
	/// </summary>
	public virtual IEnumerator sellProperty(int propNo) {
		 
		// Setting sold first hides the list, so its buttons cannot start another sale during the
		// fade.
		sold = true;
		// Pays the price cached in _ownedSalePrices, read before removeFromProperties drops the entry.
		salePrice = Simulation._ownedSalePrices[propNo];
		Simulation.Functions_inst.removeFromProperties(propNo);
		
		AudioSource.PlayClipAtPoint(stampSound, transform.position);
		
		// Money is kept as a string in Simulation, so it is parsed, increased and handed to
		// setMoney.
		Simulation.Functions_inst.StartCoroutine(Simulation.Functions_inst.setMoney(int.Parse(Simulation._player_money)+salePrice));

		// _ownedProperties is a count stored as text; the sale lowers it by one.
		int owned=int.Parse(Simulation._ownedProperties)-1;
		Simulation._ownedProperties=owned.ToString();
		
		
		// Integer Random.Range excludes the maximum, so reputation drops by 5 to 12.
		Simulation.Functions_inst.StartCoroutine(Simulation.Functions_inst.playerReputation(UnityEngine.Random.Range(-12, -4)));
		
		
		yield return StartCoroutine(FadeOnGUIAlpha(2.0f, Fade.Out));
		
		// Rebuilding through showSelling refreshes the tables after the sale and clears sold.
		showSelling();
	}

	/// <summary>
	/// Sells the boat in the given row, with no reputation change.
	/// </summary>
	public virtual IEnumerator sellBoat(int boatNo) {
		sold = true;

		// The price is taken before the entries are removed, since it reads them by index.
		salePrice = Simulation.Functions_inst.calculateBoatPriceForSale(Simulation._boatOwnedCosts[boatNo], Simulation._boatOwnedBuyPrices[boatNo]);

		// The four boat lists are parallel, so the same index is removed from each to keep them
		// aligned.
		Simulation._boatOwnedNames.RemoveAt(boatNo);
		Simulation._boatOwnedBuyPrices.RemoveAt(boatNo);
		Simulation._boatOwnedCosts.RemoveAt(boatNo);
		Simulation._boatOwnedTypes.RemoveAt(boatNo);
		

		AudioSource.PlayClipAtPoint(stampSound, transform.position);
		
		Simulation.Functions_inst.StartCoroutine(Simulation.Functions_inst.setMoney( int.Parse(Simulation._player_money)+salePrice));

		yield return StartCoroutine(FadeOnGUIAlpha(2.0f, Fade.Out));
		showSelling();
	}


	/// <summary>
	/// Animates alpha from 1 to 0 for Fade.Out, or 0 to 1 for Fade.In, over timer seconds, one step
	/// per frame.
	/// </summary>
	public virtual IEnumerator FadeOnGUIAlpha(float timer, Fade fadeType) { 
		
		float start= (fadeType==Fade.In) ? 0 : 1.0f;
		float end= (fadeType==Fade.In) ? 1.0f : 0;
		
		float i= 0.0f;
		// i reaches 1 after about timer seconds: with timer 2 the step is 0.5 per second, about
		// 0.008 per frame at 60 frames per second. A timer of 0 makes the step infinite, so the
		// first frame jumps to the end value, since Lerp clamps.
		float step= (1.0f) /(timer);
		
		while (i<1.0f) {
			i = i + Time.deltaTime * step;
			
			alpha=Mathf.Lerp(start, end, i);
			
			yield return null;
		} 
		
	}



	/********************** Show Expenses Window ****************/	
	public virtual void Tab_Expenses() {



			//headers
			GUI.Label(new Rect(130, 62, 200, 25), StartGame.str_ExpenseQuantity,"fntYellowCenter");
			// Headers read quantity, cost and repaired, matching the three value labels in each
			// row.
			GUI.Label(new Rect(240, 62, 200, 25), StartGame.str_ExpenseCost,"fntYellowCenter");
			GUI.Label(new Rect(350, 62, 200, 25), StartGame.str_Repaired,"fntYellowCenter");

			// Both stamps fade through the same alpha; only one flag is set by a purchase, because
			// getExpenses clears both first.
			if (bought) {
				GUI.color = new Color (1, 1, 1, alpha);
				GUI.DrawTexture(new Rect(100, 122, 388, 276), boughtTex);
				
			}
			
			if (@fixed) {
				GUI.color = new Color (1, 1, 1, alpha);
				GUI.DrawTexture(new Rect(100, 122, 388, 276), fixedTex);
				
			} 

			//startscrollview
			scrollPosition = GUI.BeginScrollView(new Rect(25, 92, 607, 400), scrollPosition, new Rect(0, 0, 580, scrollAreaY));
			//scrollposition - A Vector2 that will represent the position of the scrollbar. 
			//This is the scrollview content size - the total size of the content inside the scroll area
			

			GUI.DrawTexture(new Rect(0, 0, 584, 104), expBanner);
			// Four fixed rows at y 0, 110, 220 and 330 make up the 440-pixel content set by
			// getExpenses.
			GUI.DrawTexture(new Rect(10, 0, 119, 96), boatDamage, ScaleMode.ScaleToFit);
			GUI.Label(new Rect(115, 7, 300, 25), StartGame.str_damage,"fntLightBlueLeft");
			
			// A row at its full value shows only OK and no button.
			if (Simulation._player_damage==Functions.WholeBoat) {
				GUI.Label(new Rect(280, 7, 200, 25), StartGame.str_OK, "fntWhite");
			} else {
				GUI.Label(new Rect(185, 60, 200, 25), damage_percent_str,"fntWhite");
				GUI.Label(new Rect(290, 60, 200, 25), damage_cost_str,"fntWhite");
				GUI.Label(new Rect(395, 60, 200, 25), damage_repair_str,"fntWhite");
				if (GUI.Button(new Rect(490, 20, 63, 63), StartGame.str_fixNow,"sellButton")) {
					
					Simulation._click_snd.GetComponent<AudioSource>().Play();
					StartCoroutine(fixDamage());
					
				}
			}

						
			GUI.DrawTexture(new Rect(0, 110, 584, 104), expBanner);
			GUI.DrawTexture(new Rect(10, 110, 119, 96), diving, ScaleMode.ScaleToFit);
			GUI.Label(new Rect(115, 117, 300, 25), StartGame.str_divingGear,"fntLightBlueLeft");
			// Diving gear is full at 600, liferings at 15 and camera film at 18, the same limits
			// getExpenses counts from.
			if (Simulation._divingGear==600) {
				GUI.Label(new Rect(280, 117, 200, 25), StartGame.str_OK, "fntWhite");
			} else {
				GUI.Label(new Rect(185, 170, 200, 25), divingGearStr,"fntWhite");
				GUI.Label(new Rect(290, 170, 200, 25), divingGearMoneyStr,"fntWhite");
				GUI.Label(new Rect(395, 170, 200, 25), divingGearMoneyRepairStr,"fntWhite");
				if (GUI.Button(new Rect(490, 130, 63, 63), StartGame.str_buyNow,"sellButton")) {
					
					Simulation._click_snd.GetComponent<AudioSource>().Play();
					StartCoroutine(buyGear());
					
				}
			}
					

		
			
			GUI.DrawTexture(new Rect(0, 220, 584, 104), expBanner);
			GUI.DrawTexture(new Rect(10, 220, 119, 96), liferings, ScaleMode.ScaleToFit);
			GUI.Label(new Rect(115, 227, 300, 25), StartGame.str_liferings,"fntLightBlueLeft");
			if (Simulation._liferings==15) {
				GUI.Label(new Rect(280, 227, 200, 25), StartGame.str_OK, "fntWhite");
			} else {
				GUI.Label(new Rect(185, 280, 200, 25), liferingsStr,"fntWhite");
				GUI.Label(new Rect(290, 280, 200, 25), liferingsMoneyStr,"fntWhite");
				GUI.Label(new Rect(395, 280, 200, 25), liferingsMoneyRepairStr,"fntWhite");
				if (GUI.Button(new Rect(490, 240, 63, 63), StartGame.str_buyNow,"sellButton")) {
					
					Simulation._click_snd.GetComponent<AudioSource>().Play();
					
					StartCoroutine(buyLiferings());
					
				}
			}
				
		
			
			GUI.DrawTexture(new Rect(0, 330, 584, 104), expBanner);
			GUI.DrawTexture(new Rect(10, 330, 119, 96), cameraFilm, ScaleMode.ScaleToFit);
			GUI.Label(new Rect(115, 337, 300, 25), StartGame.str_camera,"fntLightBlueLeft");
			if (Simulation._cameraFilm==18) {
				GUI.Label(new Rect(280, 337, 200, 25), StartGame.str_OK, "fntWhite");
			} else {
				GUI.Label(new Rect(185, 390, 200, 25), filmStr,"fntWhite");
				GUI.Label(new Rect(290, 390, 200, 25), filmMoneyStr,"fntWhite");
				GUI.Label(new Rect(395, 390, 200, 25), filmMoneyRepairStr,"fntWhite");
				if (GUI.Button(new Rect(490, 350, 63, 63), StartGame.str_buyNow,"sellButton")) {
					
					Simulation._click_snd.GetComponent<AudioSource>().Play();
					
					StartCoroutine(buyCamera());
					
				}
			}

			
		
			//end scrollview
			GUI.EndScrollView();

		
	}
	/// <summary>
	/// Opens the expenses window with costs computed for the current money and supplies, and clears
	/// any stamp.
	/// </summary>
	public virtual void showExpenses() {

		m_ExpenseWindowRect = new Rect(Screen.width * 0.5f - 326.5f, Screen.height * 0.5f - 264.5f, 653, 529);
		
		getExpenses();
		
		Simulation.HUDTop_inst.map=1;
		Simulation.HUDTop_inst.forecast=1;
		Simulation.HUDTop_inst.rank=1;
		Simulation.HUDTop_inst.sell=1;
		Simulation.HUDTop_inst.skipper_stat=1;
		Simulation.HUDTop_inst.property=1;
		Simulation.HUDTop_inst.boat=1;
		Simulation.HUDTop_inst.treasure=1;
		Simulation.HUDTop_inst.expenses=2;
		currentTab = Tab3.Expenses;
		
	}

	/// <summary>
	/// Computes the missing amount, the full cost and a partial amount for each of the four expense
	/// rows. When the full cost exceeds the money, the cost label shows all the money and the
	/// repaired label shows the partial amount.
	/// </summary>
	public virtual void getExpenses() {
		
		scrollAreaY = 4 * 110;
		scrollPosition = Vector2.zero;


		// Parsed once; every row compares its full cost with this value.
		int player_money=int.Parse(Simulation._player_money);
		
		//Damage
		int damage = 547+Simulation._player_damage;
		// Example: a _player_damage of -47 gives 500, 500*0.18 = 90 percent, and a cost of 90*18 =
		// 1620.
		int fullPercentDamage = Mathf.CeilToInt(damage*0.18f);
		damage_percent_str=RuntimeServices.op_Addition(fullPercentDamage.ToString(),"%");
		damage_cost=fullPercentDamage*18;
		
		if (damage_cost>player_money) {
			// player_money/10 is integer division before CeilToInt, so 95 gives 9 points; the
			// label then shows points, not a percentage.
			damageFixed=Mathf.CeilToInt(player_money/10);
			damage_cost_str=RuntimeServices.op_Addition(Simulation._player_money.ToString(),StartGame.moneySymbol);
			damage_repair_str=damageFixed.ToString();
		} else {
			damage_cost_str=RuntimeServices.op_Addition(damage_cost.ToString(),StartGame.moneySymbol);
			damage_repair_str="100%";
		}

		int gear = 600 - Simulation._divingGear;
		// Example: 300 gear gives 300 missing, 300*0.166 = 49.8, shown as 50%, and a cost of 300*2
		// = 600.
		int fullGear = Mathf.CeilToInt(gear*0.166f);
		divingGearStr=RuntimeServices.op_Addition(fullGear.ToString(),"%");
		
		divingGearMoney=gear*2;
		if (divingGearMoney>player_money) {
			// The multiplication is done in floats, so the ceiling applies: 75 money gives 38
			// units.
			divingGearFixed=Mathf.CeilToInt(player_money*0.5f);
			divingGearMoneyStr=RuntimeServices.op_Addition(Simulation._player_money.ToString(),StartGame.moneySymbol);
			divingGearMoneyRepairStr=
					 divingGearFixed.ToString();
		} else {
			divingGearMoneyStr=RuntimeServices.op_Addition(divingGearMoney.ToString(),StartGame.moneySymbol);
			divingGearMoneyRepairStr="100%";
		}
		
		// Liferings cost 40 each; with too little money the integer division rounds down, for
		// example 130 gives 3.
		int liferingsMissing = 15 - Simulation._liferings;
		liferingsStr=liferingsMissing.ToString();
		
		liferingsMoney=liferingsMissing*40;
		if (liferingsMoney>player_money) {
			liferingsFixed=Mathf.CeilToInt(player_money/40);
			liferingsMoneyStr=RuntimeServices.op_Addition(Simulation._player_money.ToString(),StartGame.moneySymbol);
			liferingsMoneyRepairStr=liferingsFixed.ToString();
		} else {
			liferingsMoneyStr=RuntimeServices.op_Addition(liferingsMoney.ToString(),StartGame.moneySymbol);
			liferingsMoneyRepairStr="100%";
		}
		
		
		// Film costs 30 each; 100 money gives 3 when the full refill is not affordable.
		int filmMissing = 18 - Simulation._cameraFilm;
		filmStr=filmMissing.ToString();
		
		filmMoney=filmMissing*30;
		if (filmMoney>player_money) {
			filmFixed=Mathf.CeilToInt(player_money/30);
			filmMoneyStr=RuntimeServices.op_Addition(Simulation._player_money.ToString(),StartGame.moneySymbol);
			filmMoneyRepairStr=filmFixed.ToString();
		} else {
			filmMoneyStr=RuntimeServices.op_Addition(filmMoney.ToString(),StartGame.moneySymbol);
			filmMoneyRepairStr="100%";
		}

		// Clearing the flags here ends any stamp when showExpenses rebuilds the window.
		bought=false;
		@fixed=false;
		

}

	/// <summary>
	/// Repairs boat damage, fully if the money covers damage_cost and otherwise by damageFixed
	/// points for all the money, then fades the fixed stamp and rebuilds the window.
	/// </summary>
	public virtual IEnumerator fixDamage() {
		

		int money=int.Parse(Simulation._player_money);
		// With too little money for one point (10) the purchase exits before stamping or changing anything.
		if (money<10) yield break;
		// The costs are read again for the money as it is now: a purchase still fading may have spent some.
		getExpenses();
		
		// @fixed is set after getExpenses, which clears it.
		@fixed=true;
		
		AudioSource.PlayClipAtPoint(stampSound, transform.position);
		
		// Both branches compare against costs just recomputed for this same money.
		if (damage_cost>money) {
			Simulation._player_damage=Simulation._player_damage-damageFixed;
			Simulation.Functions_inst.StartCoroutine(Simulation.Functions_inst.setMoney(0));
		} else {
			Simulation._player_damage=Functions.WholeBoat;
			Simulation.Functions_inst.StartCoroutine(Simulation.Functions_inst.setMoney(int.Parse(Simulation._player_money)-damage_cost));
		}
		
		yield return StartCoroutine(FadeOnGUIAlpha(2.0f, Fade.Out));
		
		showExpenses();
		
	}


	/// <summary>
	/// Refills diving gear to 600 or adds the partial amount; only zero money stops it, and 1 money
	/// still buys ceil(0.5) = 1 unit.
	/// </summary>
	public virtual IEnumerator buyGear() {
		
		int money=int.Parse(Simulation._player_money);
		// The expense costs are computed again for the current money before buying.
		if (money==0) yield break;
		getExpenses();
		
		bought=true;
		
		AudioSource.PlayClipAtPoint(stampSound, transform.position);
		
		if (divingGearMoney>money) {
			Simulation._divingGear=Simulation._divingGear+divingGearFixed;
			Simulation.Functions_inst.StartCoroutine(Simulation.Functions_inst.setMoney(0));
		} else {
			Simulation._divingGear=600;
			Simulation.Functions_inst.StartCoroutine(Simulation.Functions_inst.setMoney(int.Parse(Simulation._player_money)-divingGearMoney));
		}
		
		yield return StartCoroutine(FadeOnGUIAlpha(2.0f, Fade.Out));
		
		showExpenses();
		
	}
	
	/// <summary>
	/// Buys liferings: a full refill to 15, or liferingsFixed more; the 40 minimum makes a partial
	/// purchase add at least one.
	/// </summary>
	public virtual IEnumerator buyLiferings() {

		int money=int.Parse(Simulation._player_money);
		if (money<40) yield break;
		getExpenses();
		
		bought=true;
		
		AudioSource.PlayClipAtPoint(stampSound, transform.position);
		
		if (liferingsMoney>money) {
			Simulation._liferings=Simulation._liferings+liferingsFixed;
			Simulation.Functions_inst.StartCoroutine(Simulation.Functions_inst.setMoney(0));
		} else {
			Simulation._liferings=15;
			Simulation.Functions_inst.StartCoroutine(Simulation.Functions_inst.setMoney(int.Parse(Simulation._player_money)-liferingsMoney));
		}
		
		yield return StartCoroutine(FadeOnGUIAlpha(2.0f, Fade.Out));
		
		showExpenses();
		
	}
	
	/// <summary>
	/// Buys camera film: a full refill to 18, or filmFixed more; the 30 minimum makes a partial
	/// purchase add at least one.
	/// </summary>
	public virtual IEnumerator buyCamera() {
		
		int money=int.Parse(Simulation._player_money);
		if (money<30) yield break;
		getExpenses();
		
		bought=true;
		
		AudioSource.PlayClipAtPoint(stampSound, transform.position);
		
		if (filmMoney>money) {
			Simulation._cameraFilm=Simulation._cameraFilm+filmFixed;
			Simulation.Functions_inst.StartCoroutine(Simulation.Functions_inst.setMoney(0));
		} else {
			Simulation._cameraFilm=18;
			Simulation.Functions_inst.StartCoroutine(Simulation.Functions_inst.setMoney(int.Parse(Simulation._player_money)-filmMoney));
		}

		yield return StartCoroutine(FadeOnGUIAlpha(2.0f, Fade.Out));
		
		showExpenses();
		
	}



/********************** Show Map Window ****************/	
	
	public virtual void Tab_Map() {

		//map
		GUI.DrawTexture(new Rect(56, 90, 755, 438), renderTexture);
		
		// The overlay is drawn after the render texture so its frame covers the map's edges.
		GUI.DrawTexture(new Rect(0, 0, 869, 586),mapOverlay);  
		
		GUI.Label(new Rect(178, 57, 150, 30), StartGame.str_Map,"fntWhiteLeft");

		// RepeatButton is true on every GUI event while held, so a new one-step zoom coroutine
		// starts each time and the zoom continues as long as the button is down.
		if (GUI.RepeatButton(new Rect(645, 480,44,45), string.Empty, "btnZoomIn")) {
			StartCoroutine(ZoomIn());
		}
		if (GUI.RepeatButton(new Rect(700, 480,44,45), string.Empty, "btnZoomOut")) {
			StartCoroutine(ZoomOut());
		}
		// Focus is offered only when a destination port is set, since ZoomFocus indexes the port
		// signs with it.
		if (Simulation._destination_port>-1) {
			if (GUI.Button(new Rect(755, 480, 44, 45), string.Empty,"btnFocus")) {
				StartCoroutine(ZoomFocus());
			}
		}
		
		
		
		// Wheel input changes the target by zoomSpeed per unit of scroll; the clamp keeps it
		// within 40 to 100 degrees.
		FOV -= Input.GetAxis("Mouse ScrollWheel") * zoomSpeed;
		FOV = Mathf.Clamp(FOV, 40, 100);



		// The camera eases toward the target, moving a fraction of the remaining gap each call,
		// where the fraction is the frame time.
		Simulation._cameraMap.camera.fieldOfView = Mathf.Lerp(Simulation._cameraMap.camera.fieldOfView, FOV, Time.deltaTime);

	}

	/// <summary>
	/// Activates the map scene objects and boat marker, centers the map camera on the boat icon,
	/// then selects the map window.
	/// </summary>
	public virtual IEnumerator showMap() {
		//camera view
		Simulation._mapObjects.SetActiveRecursively(true);  //for treasure and stats
		Simulation._mapMoverObjects.SetActiveRecursively(true); //for boatIconMode
		//boats marker
		Simulation._boat.GetComponent<Map>().enabled=true;
		// The flashing port signs are refreshed each time the map opens.
		Simulation.MapSignControl_inst.SetFlashingObjects();
		
		// The boat icon is looked up one frame later; FindWithTag returns only active objects, so
		// it must run after _mapMoverObjects is activated.
		yield return null;
		boatIconPosition = GameObject.FindWithTag("Mover").transform;
		
		// Only x and z follow the icon; the camera keeps its own height.
		float posX=boatIconPosition.position.x;
		Simulation._cameraMap.transform.position = new Vector3 (posX, Simulation._cameraMap.transform.position.y, Simulation._cameraMap.transform.position.z);
		float posZ=boatIconPosition.position.z;
		Simulation._cameraMap.transform.position = new Vector3 (Simulation._cameraMap.transform.position.x, Simulation._cameraMap.transform.position.y, posZ);
		
		// Clearing mapFocus stops any camera pan still running from ZoomFocus.
		mapFocus=false;
		Cursor.cursorImage=cursorImageDrag;

		Simulation.HUDTop_inst.map=2;
		Simulation.HUDTop_inst.forecast=1;
		Simulation.HUDTop_inst.rank=1;
		Simulation.HUDTop_inst.sell=1;
		Simulation.HUDTop_inst.skipper_stat=1;
		Simulation.HUDTop_inst.property=1;
		Simulation.HUDTop_inst.boat=1;
		Simulation.HUDTop_inst.treasure=1;
		Simulation.HUDTop_inst.expenses=1;
		m_MapWindowRect = new Rect(Screen.width * 0.5f - 435, Screen.height * 0.5f - 293, 869, 586);
		currentTab = Tab3.Map;

	}
	

	/// <summary>
	/// Lowers the target field of view by one frame's share of 35 degrees per second. The check
	/// uses the camera's current value, not FOV, and the clamp keeps FOV at 40 or more.
	/// </summary>
	public virtual IEnumerator ZoomIn() {

		if (Simulation._cameraMap.camera.fieldOfView>40) {
			
			FOV-=35*Time.deltaTime;
			FOV = Mathf.Clamp(FOV, 40, 100);
			
			yield return null;
			
		}
		
		
	}
	
	/// <summary>
	/// Mirror of ZoomIn: raises the target by one frame's share of 35 degrees per second, up to
	/// 100.
	/// </summary>
	public virtual IEnumerator ZoomOut() {
		
		if (Simulation._cameraMap.camera.fieldOfView<100) {

			FOV+=35*Time.deltaTime;
			FOV = Mathf.Clamp(FOV, 40, 100);
			
			yield return null;
			
		}
		
		
	}

	/// <summary>
	/// Pans the map camera to the destination port over 1.5 seconds, holds for 2.5 seconds, then
	/// returns to the boat icon over 0.5 seconds. Clearing mapFocus ends any pan still in progress.
	/// </summary>
	public virtual IEnumerator ZoomFocus() {
		
		mapFocus=true;
		
		Vector3 currentPos = Simulation._cameraMap.transform.position; 
		Vector3 targetPos = Simulation.MapSignControl_inst.portSigns[Simulation._destination_port].transform.position;
		
		// The target keeps the camera's height so the pan stays in the horizontal plane.
		targetPos.y=Simulation._cameraMap.transform.position.y;
		
		
				
		yield return StartCoroutine(MoveObject(Simulation._cameraMap.transform, currentPos, targetPos, 1.5f));
		
		yield return new WaitForSeconds(2.5f);
		
		// The return starts from the port position and ends at the boat icon's current position,
		// which may have moved during the wait.
		currentPos = boatIconPosition.position;
		currentPos.y=Simulation._cameraMap.transform.position.y;
		
		yield return StartCoroutine(MoveObject(Simulation._cameraMap.transform, targetPos, currentPos, 0.5f));

		mapFocus=false;
		
	}

	/// <summary>
	/// Moves the transform from startPos to endPos over time seconds. It stops early, leaving the
	/// transform where it is, as soon as mapFocus is false.
	/// </summary>
	public virtual IEnumerator MoveObject(Transform thisTransform, Vector3 startPos, Vector3 endPos, float time) {
				
		float i = 0.0f;
		float rate = 1.0f / time;
		
		while (i < 1.0f) {
			if (mapFocus) {
				i += Time.deltaTime * rate;
				// On the last step i can pass 1; Lerp clamps, so the transform ends exactly at
				// endPos.
				thisTransform.position = Vector3.Lerp(startPos, endPos, i);
				yield return null;
			} else {
				break;
			}
		}

	}




	/********************** Show Stats Window ****************/	

	public virtual void Tab_SkippersStats() {

				// Ten fixed slots in two rows of five, filled by ranking position 0 to 9, which
				// sortRanking must have built.
				GUI.DrawTexture(new Rect(31, 61, 807, 452), statsRenderTexture);
				
				GUI.Label(new Rect(314, 27, 200, 30), StartGame.str_TabSkippers,"fntWhiteCenter");
				
				GUI.DrawTexture(new Rect(50, 80, 775, 138), skippersWindows);
				
				//skippers pictures
				GUI.DrawTexture(new Rect(51, 88, 45, 45), skippers[0]);
				GUI.DrawTexture(new Rect(210, 88, 45, 45), skippers[1]);
				GUI.DrawTexture(new Rect(367, 88, 45, 45), skippers[2]);
				GUI.DrawTexture(new Rect(523, 88, 45, 45), skippers[3]);
				GUI.DrawTexture(new Rect(680, 88, 45, 45), skippers[4]);
				GUI.DrawTexture(new Rect(51, 171, 45, 45), skippers[5]);
				GUI.DrawTexture(new Rect(210, 171, 45, 45), skippers[6]);
				GUI.DrawTexture(new Rect(367, 171, 45, 45), skippers[7]);
				GUI.DrawTexture(new Rect(523, 171, 45, 45), skippers[8]);
				GUI.DrawTexture(new Rect(680, 171, 45, 45), skippers[9]);

				//skipper names
				GUI.Label(new Rect(50, 60, 136, 25), rankNamesArray[0], "fntSuggestWhite");
				GUI.Label(new Rect(210, 60, 136, 25), rankNamesArray[1], "fntSuggestWhite");
				GUI.Label(new Rect(367, 60, 136, 25), rankNamesArray[2], "fntSuggestWhite");
				GUI.Label(new Rect(523, 60, 136, 25), rankNamesArray[3], "fntSuggestWhite");
				GUI.Label(new Rect(680, 60, 136, 25), rankNamesArray[4], "fntSuggestWhite");
				GUI.Label(new Rect(50, 140, 136, 25), rankNamesArray[5], "fntSuggestWhite");
				GUI.Label(new Rect(210, 140, 136, 25), rankNamesArray[6], "fntSuggestWhite");
				GUI.Label(new Rect(367, 140, 136, 25), rankNamesArray[7], "fntSuggestWhite");
				GUI.Label(new Rect(523, 140, 136, 25), rankNamesArray[8], "fntSuggestWhite");
				GUI.Label(new Rect(680, 140, 136, 25), rankNamesArray[9], "fntSuggestWhite");

				//ownedpercentage heading
				GUI.Label(new Rect(106, 90, 76, 25), StartGame.str_OwnedPercent, "fntLightBlue");
				GUI.Label(new Rect(260, 90, 76, 25), StartGame.str_OwnedPercent, "fntLightBlue");
				GUI.Label(new Rect(420, 90, 76, 25), StartGame.str_OwnedPercent, "fntLightBlue");
				GUI.Label(new Rect(574, 90, 76, 25), StartGame.str_OwnedPercent, "fntLightBlue");
				GUI.Label(new Rect(732, 90, 76, 25), StartGame.str_OwnedPercent, "fntLightBlue");
				GUI.Label(new Rect(106, 173, 76, 25), StartGame.str_OwnedPercent, "fntLightBlue");
				GUI.Label(new Rect(260, 173, 76, 25), StartGame.str_OwnedPercent, "fntLightBlue");
				GUI.Label(new Rect(420, 173, 76, 25), StartGame.str_OwnedPercent, "fntLightBlue");
				GUI.Label(new Rect(574, 173, 76, 25), StartGame.str_OwnedPercent, "fntLightBlue");
				GUI.Label(new Rect(732, 173, 76, 25), StartGame.str_OwnedPercent, "fntLightBlue");

				//ownedpercentage
				GUI.Label(new Rect(135, 105, 50, 32), RuntimeServices.op_Addition(percentOwned[0].ToString(), "%"), "fntValuesWhite");
				GUI.Label(new Rect(297, 105, 50, 32), RuntimeServices.op_Addition(percentOwned[1].ToString(), "%"), "fntValuesWhite");
				GUI.Label(new Rect(450, 105, 50, 32), RuntimeServices.op_Addition(percentOwned[2].ToString(), "%"), "fntValuesWhite");
				GUI.Label(new Rect(603, 105, 50, 32), RuntimeServices.op_Addition(percentOwned[3].ToString(), "%"), "fntValuesWhite");
				GUI.Label(new Rect(770, 105, 50, 32), RuntimeServices.op_Addition(percentOwned[4].ToString(), "%"), "fntValuesWhite");
				GUI.Label(new Rect(135, 186, 50, 32), RuntimeServices.op_Addition(percentOwned[5].ToString(), "%"), "fntValuesWhite");
				GUI.Label(new Rect(297, 186, 50, 32), RuntimeServices.op_Addition(percentOwned[6].ToString(), "%"), "fntValuesWhite");
				GUI.Label(new Rect(450, 186, 50, 32), RuntimeServices.op_Addition(percentOwned[7].ToString(), "%"), "fntValuesWhite");
				GUI.Label(new Rect(603, 186, 50, 32), RuntimeServices.op_Addition(percentOwned[8].ToString(), "%"), "fntValuesWhite");
				GUI.Label(new Rect(770, 186, 50, 32), RuntimeServices.op_Addition(percentOwned[9].ToString(), "%"), "fntValuesWhite");
				
				//buttons
				if (GUI.Button(new Rect(50, 80, 146, 58), string.Empty, "SkipperWindowSelect")) {
					showPropertiesForSkipper(rankCountArray[0],Color.cyan);
				}
				if (GUI.Button(new Rect(207, 80, 146, 58), string.Empty, "SkipperWindowSelect")) {
					showPropertiesForSkipper(rankCountArray[1],Color.green);
				}
				if (GUI.Button(new Rect(364, 80, 146, 58), string.Empty, "SkipperWindowSelect")) {
					showPropertiesForSkipper(rankCountArray[2],Color.magenta);
				}
				if (GUI.Button(new Rect(520, 80, 146, 58), string.Empty, "SkipperWindowSelect")) {
					showPropertiesForSkipper(rankCountArray[3],Color.blue);
				}
				if (GUI.Button(new Rect(678, 80, 146, 58), string.Empty, "SkipperWindowSelect")) {
					showPropertiesForSkipper(rankCountArray[4],Color.white);
				}
				if (GUI.Button(new Rect(50, 160, 146, 58), string.Empty, "SkipperWindowSelect")) {
					showPropertiesForSkipper(rankCountArray[5],Color.yellow);
				}
				if (GUI.Button(new Rect(207, 160, 146, 58), string.Empty, "SkipperWindowSelect")) {
					showPropertiesForSkipper(rankCountArray[6],Color.gray);
				}
				if (GUI.Button(new Rect(364, 160, 146, 58), string.Empty, "SkipperWindowSelect")) {
					showPropertiesForSkipper(rankCountArray[7], new Color(0.3f,0.2f,1));
				}
				if (GUI.Button(new Rect(520, 160, 146, 58), string.Empty, "SkipperWindowSelect")) {
					showPropertiesForSkipper(rankCountArray[8],new Color(1,0.5f,0.2f));
				}
				if (GUI.Button(new Rect(678, 160, 146, 58), string.Empty, "SkipperWindowSelect")) {
					showPropertiesForSkipper(rankCountArray[9],Color.red);
				}
				

	}
	
	/// <summary>
	/// Opens the statistics window: rebuilds the ranking and ownership shares, activates the map
	/// objects, and after one frame turns on the stats camera and selects the tab.
	/// </summary>
	public virtual IEnumerator showSkippersStats() {
		
		m_StatsWindowRect = new Rect(Screen.width * 0.5f - 434, Screen.height * 0.5f - 272, 868, 544);
		
		sortRanking();
		calculatePercentOwned();	//need to know ranking before this
		
		//camera view
		Simulation._mapObjects.SetActiveRecursively(true);  //for treasure and stats
		//boats marker
		Simulation.MapSignControl_inst.SetFlashingObjects();
		
		yield return null;

		Simulation._cameraStats.active=true;

		Simulation.HUDTop_inst.map=1;
		Simulation.HUDTop_inst.forecast=1;
		Simulation.HUDTop_inst.rank=1;
		Simulation.HUDTop_inst.sell=1;
		Simulation.HUDTop_inst.skipper_stat=2;
		Simulation.HUDTop_inst.property=1;
		Simulation.HUDTop_inst.boat=1;
		Simulation.HUDTop_inst.treasure=1;
		Simulation.HUDTop_inst.expenses=1;
		currentTab = Tab3.SkippersStats;
		
	}

	/// <summary>
	/// Fills percentOwned for the ten ranking positions from property counts. It depends on
	/// rankCountArray, so sortRanking must run first.
	/// </summary>
	public virtual void calculatePercentOwned() {
		
		percentOwned=new int[10];
		
		// The total counts the captains' property entries plus the player's owned count, at least 1:
		// while nobody owns any, every share is 0.
		int total = Mathf.Max(1, Simulation._portsCaptainsProperties.Count+int.Parse(Simulation._ownedProperties));
		
		percentOwned[0] = getPercent(0, total);
		percentOwned[1] = getPercent(1, total);
		percentOwned[2] = getPercent(2, total);
		percentOwned[3] = getPercent(3, total);
		percentOwned[4] = getPercent(4, total);
		percentOwned[5] = getPercent(5, total);
		percentOwned[6] = getPercent(6, total);
		percentOwned[7] = getPercent(7, total);
		percentOwned[8] = getPercent(8, total);
		percentOwned[9] = getPercent(9, total);
		
	}
	
	/// <summary>
	/// Returns the ownership share for ranking position id. An id above 8 in rankCountArray means
	/// the player and uses the player's owned count; otherwise the captain's entry in
	/// _captainsProps is used.
	/// </summary>
	public virtual int getPercent(int id, int total) {
		
		
		int skipId =int.Parse(rankCountArray[id]);
		
		int percent;
		
		if (skipId>8) {
			// Integer division truncates before CeilToInt sees the value, so 3 properties out of 7
			// gives 300/7 = 42, not 43.
			percent = Mathf.CeilToInt(int.Parse(Simulation._ownedProperties)*100/total);
		} else {
			// The same integer truncation applies here: 3 of 7 gives 42.
			percent = Mathf.CeilToInt(Simulation._captainsProps[skipId]*100/total);
		}
		
		return percent;
	}
	
	/// <summary>
	/// Places one colored marker on the map per property owned by the given skipper, after removing
	/// the previous markers. Ids above 8 are the player.
	/// </summary>
	public virtual void showPropertiesForSkipper(string skipperId, Color col) {
				
		int skipId =int.Parse(skipperId);
		List<Vector3> prop_pos=new List<Vector3>();
		
		Simulation._click_snd.GetComponent<AudioSource>().Play();
		
		//clean up existing props
		if (!RuntimeServices.EqualityOperator(propsInstantiated, null)) {
			for ( int i= 0; i<propsInstantiated.Count; i++) {
				// Markers already destroyed, for example by closeHUD, compare equal to null in
				// Unity and are skipped.
				if (propsInstantiated[i]==null) continue;
				Destroy(propsInstantiated[i]);
			}
		}
		
		
		propsInstantiated=new List<GameObject>();
		
		
		if (skipId>8) { //then its the player property
			
			for ( int i= 0; i<Simulation._ownedPortIds.Count; i++) {
				
				// Markers go at the port sign's position, at a fixed height of -405 and turned -90
				// degrees about x.
				Vector3 newPos=Simulation.MapSignControl_inst.portSigns[Simulation._ownedPortIds[i]].transform.position;
				newPos.y=-405;
				GameObject prop=Instantiate(propPrefab, newPos, Quaternion.Euler(-90,0,0)) as GameObject;
				prop.renderer.material.color = col;
				
				propsInstantiated.Add(prop);
				prop_pos.Add(newPos);
			}
		} else {
			
			for ( int i= 0; i<Simulation._portsCaptainsProperties.Count; i++) { //_portsCaptainsProperties: x=port, y=id
				// Only entries whose y matches the skipper id are placed, at the port given by x.
				if (Simulation._portsCaptainsProperties[i].y==skipId) {
					
					Vector3 newPos=Simulation.MapSignControl_inst.portSigns[(int)Simulation._portsCaptainsProperties[i].x].transform.position;
					newPos.y=-405;
					GameObject prop=Instantiate(propPrefab, newPos, Quaternion.Euler(-90,0,0)) as GameObject;
					prop.renderer.material.color = col;
					
					propsInstantiated.Add(prop);
					prop_pos.Add(newPos);
					
				}
			}
		}

	}






	/********************** Show World View/Treasure Window ****************/	
	
	
	public virtual void Tab_Treasure() {

		// Texts and picture are prepared by showTreasure before the tab is selected.
		GUI.Label(new Rect(165, 64, 200, 25), StartGame.str_TreasureQuest,"fntWhiteCenter");
		
		GUI.Label(new Rect(55, 433, 530, 62), suggest,"fntSuggestWhite");
		
		GUI.Label(new Rect(47, 135, 390, 225), treasure_txt,"fntSuggestWhite");
		
		GUI.Label(new Rect(47, 375, 450, 30), moneyStr,"fntSuggestWhite");
		
		GUI.DrawTexture(new Rect(57, 125, 520, 258), treasure_pic, ScaleMode.ScaleToFit);
		
		// During an active treasure hunt the window shows information only, without accept or skip
		// buttons.
		if (Simulation._mode_treasure) return;
		
		
		if (GUI.Button(new Rect(180, 490, 82, 82), string.Empty, "bidAcceptButton")) {
			
			Simulation._click_snd.GetComponent<AudioSource>().Play();
			
			// Accepting starts the random treasure placement, closes the HUD, then starts the
			// hunt.
			Simulation.Treasure_inst.StartCoroutine(Simulation.Treasure_inst.setRandomTreasurePosition());
			
			closeHUD();
			
			Simulation.Treasure_inst.goForTreasure();
			
		} else if (GUI.Button(new Rect(380, 490, 82, 82), string.Empty,"bidSkipButton")) {
			
			Simulation._click_snd.GetComponent<AudioSource>().Play();
			closeHUD();
			
		}

	}

	/// <summary>
	/// Prepares the treasure window. Outside a treasure hunt it advances to the next story, plays a
	/// sound and rolls a new reward; during a hunt it shows the current story and reward again.
	/// </summary>
	public virtual IEnumerator showTreasure() {

			//display supplies
			tr_divingGearStr=Simulation._divingGear.ToString();
			// Gear cost is 2 per missing unit, as in getExpenses; the strings are needed by
			// getSuggestions below.
			int moreGear = 600 - Simulation._divingGear;
			int divingGearMoney=moreGear*2;
			tr_divingGearMoneyStr = RuntimeServices.op_Addition(divingGearMoney.ToString(), StartGame.moneySymbol);

		//display treasure given rep
		if (!Simulation._mode_treasure) {

			// The story index cycles: -1 starts at 0, otherwise it moves forward and wraps; with 4
			// pictures, 3 goes to 0.
			if (Simulation._treasureStoriesIndex==-1) {
				Simulation._treasureStoriesIndex=0;
			} else {
				Simulation._treasureStoriesIndex++;
				if (Simulation._treasureStoriesIndex==Simulation.Treasure_inst.treasurePics.Length) {
					Simulation._treasureStoriesIndex=0;
				}
			}
			
			AudioSource.PlayClipAtPoint(bongoTreasure_snd, Vector3.zero);
			


			// Integer Random.Range excludes the maximum, so the reward is 1200 to 2999.
			Simulation._treasureMoney=UnityEngine.Random.Range(1200,3000); 
		}
		
		moneyStr = string.Format(StartGame.str_treasureGain, RuntimeServices.op_Addition(Simulation._treasureMoney.ToString(), StartGame.moneySymbol));

		treasure_txt = Simulation.Treasure_inst.pickTreasureText(); 
		treasure_pic = Simulation.Treasure_inst.pickTreasurePic();

		getSuggestions();

		m_TreasWindowRect = new Rect(Screen.width * 0.5f - 326.5f, Screen.height * 0.5f - 264.5f, 653, 570);

		
		Simulation.HUDTop_inst.map=1;
		Simulation.HUDTop_inst.forecast=1;
		Simulation.HUDTop_inst.rank=1;
		Simulation.HUDTop_inst.sell=1;
		Simulation.HUDTop_inst.skipper_stat=1;
		Simulation.HUDTop_inst.property=1;
		Simulation.HUDTop_inst.boat=1;
		Simulation.HUDTop_inst.treasure=2;
		Simulation.HUDTop_inst.expenses=1;

		// The tab is switched one frame after the texts are ready.
		yield return null;

		currentTab = Tab3.Treasure;
	}


	/// <summary>
	/// Builds the gear advice: no gear, not enough plus the refill cost, or full at 600. The radar
	/// hint is always appended.
	/// </summary>
	public virtual void getSuggestions() {
		
		suggest = string.Empty;
		if (Simulation._divingGear==0) {
			
			suggest = RuntimeServices.op_Addition(suggest, StartGame.str_nohaveGear);
			
			
		} else if (Simulation._divingGear<600) {
			
			suggest = RuntimeServices.op_Addition(suggest, string.Format(StartGame.str_notenoughGear, tr_divingGearStr));
			suggest = RuntimeServices.op_Addition(suggest, string.Format(StartGame.str_fillGear, tr_divingGearMoneyStr));
			
			
		} else {
			
			suggest = RuntimeServices.op_Addition(suggest, string.Format(StartGame.str_haveGear, 600));
			
		}
		
		suggest = RuntimeServices.op_Addition(suggest, StartGame.str_treasureFollowRadar);
		
	}




	/********************** Show Forecast Window ****************/	

	public virtual void Tab_Forecast() {


			//heading
			weather_str=RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(StartGame.str_Day, Simulation._dayNum),"  "), TimeOfDay._TimeOfDay_text);
			// The heading is rebuilt on every GUI event, so it follows the day and time as they
			// change.
			GUI.Label(new Rect(270, 61, 150, 25), weather_str, "fntWhite");
			
			//titles
			GUI.Label(new Rect(90, 95, 150, 25), StartGame.str_HourCurrent,"fntWhite");
			GUI.Label(new Rect(226, 95, 150, 25), next_1hour,"fntWhite");
			GUI.Label(new Rect(380, 95, 150, 25), next_2hour,"fntWhite");
			GUI.Label(new Rect(523, 95, 150, 25), next_3hour,"fntWhite");
			
			//weather
			//current hour wind speed
			if (Simulation._mode_storm) {
				ind=40;
			} else {
				ind = TimeOfDay._weatherForecastSpeed[hrs[0]];
			}

			// Speeds under 23 knots show sunny, 23 to 32 cloudy, and 33 or more rainy.
			if (ind<23) {
				GUI.DrawTexture(new Rect(75, 135, 94, 84), weatherSunny);
			} else if (ind<33) {
				GUI.DrawTexture(new Rect(75, 135, 94, 84), weatherCloudy);
			} else {
				GUI.DrawTexture(new Rect(75, 135, 94, 84), weatherRainy);
			}
			GUI.Label(new Rect(80, 330, 150, 25), RuntimeServices.op_Addition(ind, StartGame.str_knots),"fntWhite");
			
			//next hour wind speed
			ind = TimeOfDay._weatherForecastSpeed[hrs[1]];
			if (ind<23) {
				GUI.DrawTexture(new Rect(205, 135, 94, 84), weatherSunny);
			} else if (ind<33) {
				GUI.DrawTexture(new Rect(205, 135, 94, 84), weatherCloudy);
			} else {
				GUI.DrawTexture(new Rect(205, 135, 94, 84), weatherRainy);
			}
			GUI.Label(new Rect(220, 330, 150, 25), RuntimeServices.op_Addition(ind , StartGame.str_knots),"fntWhite");
			
			//next-next hour+1 wind speed
			ind = TimeOfDay._weatherForecastSpeed[hrs[2]];
			if (ind<23) {
				GUI.DrawTexture(new Rect(352, 135, 94, 84), weatherSunny);
			} else if (ind<33) {
				GUI.DrawTexture(new Rect(352, 135, 94, 84), weatherCloudy);
			} else {
				GUI.DrawTexture(new Rect(352, 135, 94, 84), weatherRainy);
			}
			GUI.Label(new Rect(370, 330, 150, 25), RuntimeServices.op_Addition(ind, StartGame.str_knots),"fntWhite");
			
			//next-next-next hour+2 wind speed
			ind = TimeOfDay._weatherForecastSpeed[hrs[3]];
			if (ind<23) {
				GUI.DrawTexture(new Rect(495, 135, 94, 84), weatherSunny);
			} else if (ind<33) {
				GUI.DrawTexture(new Rect(495, 135, 94, 84), weatherCloudy);
			} else {
				GUI.DrawTexture(new Rect(495, 135, 94, 84), weatherRainy);
			}
			GUI.Label(new Rect(514, 330, 150, 25), RuntimeServices.op_Addition(ind, StartGame.str_knots),"fntWhite");
			
			
			
			
			
			//wind angles

			GUI.BeginGroup(new Rect(82, 238, 500, 85));
			
			// The matrix is saved before rotating and restored before EndGroup, so the rotation
			// affects only the arrow drawn after it.
			Matrix4x4 matrixBackup = GUI.matrix;
			//current hour wind dir
			


			ind = TimeOfDay._weatherForecastAngle[hrs[0]];

			GUI.DrawTexture(new Rect(0, 1, 80, 84), WindAngle);
			// The pivot (40, 42) is the center of the 80 by 84 arrow, so it turns in place by the
			// forecast angle in degrees.
			GUIUtility.RotateAroundPivot(ind, new Vector2(40, 42));
			GUI.DrawTexture(new Rect(0, 0, 80, 84), WindAngleRotated);
			
			GUI.matrix = matrixBackup;
			GUI.EndGroup();
			
			GUI.BeginGroup(new Rect(215, 238, 600, 85));
			matrixBackup = GUI.matrix;
			//next hour wind dir
			ind = TimeOfDay._weatherForecastAngle[hrs[1]];

			GUI.DrawTexture(new Rect(0, 1, 80, 84), WindAngle);
			GUIUtility.RotateAroundPivot(ind, new Vector2(40, 42));
			GUI.DrawTexture(new Rect(0, 0, 80, 84), WindAngleRotated);
			
			GUI.matrix = matrixBackup;
			GUI.EndGroup();
			
			GUI.BeginGroup(new Rect(361, 238, 600, 85));
			matrixBackup = GUI.matrix;
			//next-next hour wind dir
			ind = TimeOfDay._weatherForecastAngle[hrs[2]];

			GUI.DrawTexture(new Rect(0, 1, 80, 84), WindAngle);
			GUIUtility.RotateAroundPivot(ind, new Vector2(40, 42));
			GUI.DrawTexture(new Rect(0, 0, 80, 84), WindAngleRotated);
			
			GUI.matrix = matrixBackup;
			GUI.EndGroup();
			
			GUI.BeginGroup(new Rect(505, 238, 600, 85));
			matrixBackup = GUI.matrix;
			//next-next-next hour wind dir
			ind = TimeOfDay._weatherForecastAngle[hrs[3]];

			GUI.DrawTexture(new Rect(0, 1, 80, 84), WindAngle);
			GUIUtility.RotateAroundPivot(ind, new Vector2(40, 42));
			GUI.DrawTexture(new Rect(0, 0, 80, 84), WindAngleRotated);
			
			GUI.matrix = matrixBackup;
			GUI.EndGroup();
			



	}

	/// <summary>
	/// Opens the forecast window and computes the current hour and the next three, wrapping at
	/// midnight, with their labels.
	/// </summary>
	public virtual void showForecast() {

		m_ForecastWindowRect = new Rect(Screen.width * 0.5f - 326.5f, Screen.height * 0.5f - 263.5f, 653, 527);

		hrs=new int[4];  //show current hour and 3 hours after
		hrs[0]=TimeOfDay._TimeOfDay_Hour;
		// Hours wrap after 23: at hour 22 the table is 22, 23, 0, 1 and the labels read 23:00,
		// 00:00 and 01:00.
		ind=TimeOfDay._TimeOfDay_Hour+1; if (ind>23) ind=0;
		hrs[1]=ind;
		next_1hour = System.String.Format("{0:00}:{1:00}",ind,0);
		
		ind++; if (ind>23) ind=0;
		hrs[2]=ind;
		next_2hour = System.String.Format("{0:00}:{1:00}",ind,0);
		
		ind++; if (ind>23) ind=0;
		hrs[3]=ind;
		next_3hour = System.String.Format("{0:00}:{1:00}",ind,0);
		
		Simulation.HUDTop_inst.map=1;
		Simulation.HUDTop_inst.forecast=2;
		Simulation.HUDTop_inst.rank=1;
		Simulation.HUDTop_inst.sell=1;
		Simulation.HUDTop_inst.skipper_stat=1;
		Simulation.HUDTop_inst.property=1;
		Simulation.HUDTop_inst.boat=1;
		Simulation.HUDTop_inst.treasure=1;
		Simulation.HUDTop_inst.expenses=1;
		currentTab = Tab3.Forecast;
	}






	/// <summary>
	/// Hides every HUD window and undoes the scene changes made by showMap, showSkippersStats and
	/// showPropertiesForSkipper.
	/// </summary>
	public virtual void closeHUD() {
		Simulation._mapObjects.SetActiveRecursively(false);  //for treasure and stats
		Simulation._mapMoverObjects.SetActiveRecursively(false);
		
		Simulation._cameraStats.active=false;

		/*for map */
		Cursor.cursorImage=cursorImagePoint;
		// The boat can be missing here, so its Map component is disabled only when the boat
		// exists.
		if (Simulation._boat!=null) {
			Simulation._boat.GetComponent<Map>().enabled=false;
		}
		// Clearing mapFocus stops any pan still running in MoveObject.
		mapFocus=false;
		
		/*for stat */
			if (!RuntimeServices.EqualityOperator(propsInstantiated, null)) {
				// The markers are destroyed but the list keeps its entries;
				// showPropertiesForSkipper skips them when it next clears the list.
				for ( int i= 0; i<propsInstantiated.Count; i++) {
					Destroy(propsInstantiated[i]);
				}
			}

		currentTab = Tab3.None;
	}







	public virtual void Main () {
		
	}
	
	

}
