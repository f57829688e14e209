/*
 * Runs the passenger-booking screen shown at a dock, from the bid list through the result window
 * to boarding the tourist or leaving. An external caller passes an item list to showInfo, which
 * fills the trip, fee and rival-bidder fields and works out the player's matching bid. OnGUI then
 * draws whichever stage currentTab selects, but only while Simulation._selectedPassenger is set.
 * Accepting goes through bid_WIN into the result window, and its OK button boards the tourist and
 * leaves the dock. Skipping, undocking and the camera button each clear the selection through
 * closeHUD or abortBackToBoat. Most state is shared through Simulation's static fields.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class BID_Passenger : MonoBehaviour
{
	/// <summary>
	/// Picks what OnGUI draws: nothing, the bid list, or the result window; it returns to None when
	/// the HUD is closed or the dock is aborted.
	/// </summary>
	public Tab1 currentTab;
	private string port_name;
	private string destination_name;
	private int destination_distance;
	/// <summary>
	/// Trip time in seconds (scaled travel time plus the overhead from showInfo); it is handed to
	/// the countdown when the player leaves with the tourist.
	/// </summary>
	private int player_time_remaining;
	private float average_speed;
	private string dayNum;
	private string suggestion;
	private string formattedTime;
	private GameObject touristCamera;
	private int totalBidders;
	private int bidder_id1;
	private int bidder_id2;
	private int bidder_id3;
	private string bidder_name1;
	private string bidder_name2;
	private string bidder_name3;
	private int bidder_rep1;
	private int bidder_rep2;
	private int bidder_rep3;
	private float my_bidder_repBar;
	private float bidder_repBar1;
	private float bidder_repBar2;
	private float bidder_repBar3;
	private string bidder_bid1;
	private string bidder_bid2;
	private string bidder_bid3;
	private string myBidstr = string.Empty;
	private int luxuryFee;
	private string luxuryStr;
	private string distanceFeeStr;
	/// <summary>
	/// Bid at which the player's weighted score equals the lowest rival score; it is set in
	/// calculateMyBid and paid out in bid_WIN.
	/// </summary>
	private float myBid;
	/// <summary>
	/// Base fare from the speed tier plus the luxury and distance fees; each rival's shown bid is
	/// this plus its own offset.
	/// </summary>
	private int actualBid;
	private string winnerBidder;
	private string bestBidStr;
	private string actualBidStr;
	/// <summary>
	/// Holds two different things in turn: the lowest rival score in calculateMyBid, then the
	/// percent gap between myBid and actualBid in bid_WIN.
	/// </summary>
	private int bestBidPercent;
	private string bestBidPercentStr;
	private string deviationStr;
	public AudioClip click;
	private Rect m_bidResultWindowRect;
	public Texture2D bgTexture;
	public Texture2D bidder_ribbon;
	public Texture2D portButtonsTexture;
	private Texture2D winnerBidderImg;
	private Texture2D bidder1;
	private Texture2D bidder2;
	private Texture2D bidder3;
	public Texture2D bidder_bar;
	public Texture2D my_bidder_bar;
	public GUISkin hudSkin;
	public float ratio_x;
	public float ratio_y;
	/// <summary>
	/// Layout is written for a 1600x1200 virtual screen, and the GUI matrix scales it to the real
	/// one.
	/// </summary>
	private float nativeHorizontalResolution = 1600f;
	private float nativeVerticalResolution = 1200f;

	public virtual IEnumerator Start()
	{
		// For example, a 1920x1080 screen gives ratio_x 1.2 and ratio_y 0.9. These ratios are read
		// only here, so a resize after Start is not picked up.
		ratio_x = Screen.width / nativeHorizontalResolution;
		ratio_y = Screen.height / nativeVerticalResolution;
		return UnityRuntimeServices.EmptyEnumerator;
	}

	public virtual void OnGUI()
	{
		// The scale is set before the pause check, so nothing is drawn while paused, but the
		// matrix is still in place for later GUI code in the frame.
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(ratio_x, ratio_y, 1f));
		GUI.skin = hudSkin;
		if (Pause._IsGamePaused)
		{
			return;
		}
		GUI.DrawTexture(new Rect(0f, 927f, 242f, 128f), portButtonsTexture);
		if (GUI.Button(new Rect(135f, 948f, 82f, 82f), new GUIContent(string.Empty, StartGame._tooltip15_text), "b_Undock"))
		{
			AudioSource.PlayClipAtPoint(click, Vector3.zero);
			Simulation.Functions_inst.StartCoroutine_Auto(Simulation.Functions_inst.Message_Tutorial(StartGame.str_tutorial_tut13, 2f));
			if (Simulation._tutorial_mode)
			{
				Simulation._tutorial_mode = false;
			}
			abortBackToBoat();
		}
		if (GUI.Button(new Rect(40f, 948f, 82f, 82f), new GUIContent(string.Empty, StartGame._tooltip14_text), "b_Cam"))
		{
			AudioSource.PlayClipAtPoint(click, Vector3.zero);
			goCameraDock();
		}
		// Shows the tooltip of whichever of the two buttons above is hovered.
		GUI.Label(new Rect(20f, 1050f, 350f, 35f), GUI.tooltip, "fntWhiteLeft");
		// After boarding or closing, the passenger is null, so no tab is drawn even when
		// currentTab still holds a stage.
		if (!(Simulation._selectedPassenger == null))
		{
			switch (currentTab)
			{
				case Tab1.None:
					break;
				case Tab1.Booking:
					Tab_Booking();
					break;
				case Tab1.BookingSelect:
					// The result is drawn as window 0 and keeps focus through Tab_Selection's
					// FocusWindow(0).
					GUI.Window(0, m_bidResultWindowRect, delegate(int windowId) { Tab_Selection(); }, string.Empty, "bgBookResult");
					break;
			}
		}
	}

	/// <summary>
	/// Expects at least six items: bidder count, destination port id, overhead arrival time, then
	/// one bid offset per rival. The call order matters: getBidderInfo adds offsets to the
	/// actualBid made by getPassengerInfo, and calculateMyBid parses the bid strings that
	/// getBidderInfo writes.
	/// </summary>
	public virtual void showInfo(List<int> items)
	{
		totalBidders = items[0];
		getPassengerInfo(items[1], items[2]);
		getBidderInfo(items[3], items[4], items[5]);
		calculateMyBid();
		suggestion = getSuggestions(items[2]);
		currentTab = Tab1.Booking;
	}

	/// <summary>
	/// Sets the trip, time and fee fields and sets Simulation._destination_port to the chosen port.
	/// </summary>
	public virtual void getPassengerInfo(int portId, int overheadArrivalTime)
	{
		dayNum = System.Convert.ToString(StartGame.str_Day + Simulation._dayNum);
		port_name = Simulation._ports[Simulation._current_port];
		Simulation._destination_port = portId;
		destination_name = Simulation._ports[Simulation._destination_port];
		Vector2 destinationPosition = Simulation._portsPosition[Simulation._destination_port];
		Transform boatTransform = Simulation._boat.transform;
		// Distance is measured on the horizontal plane: the boat's x and z against the port's 2D
		// position, rounded up.
		destination_distance = Mathf.CeilToInt(Vector2.Distance(destinationPosition, new Vector2(boatTransform.position.x, boatTransform.position.z)));
		BoatValues boatValues = Simulation._boat.GetComponent<BoatValues>();
		float boat_velocity = boatValues.boat_velocity;
		// For example, distance 600 at boat_velocity 20 gives (400 + 600) / 20 = 50 seconds; with
		// overhead 100 that is 150, shown as "02:30".
		float tripTime = (400 + destination_distance) / boat_velocity;
		player_time_remaining = (int)(tripTime + overheadArrivalTime);
		// player_time_remaining is already a whole number, because the cast on the line above
		// truncates, so the ceiling changes nothing here.
		int time = Mathf.CeilToInt(player_time_remaining);
		int seconds = time % 60;
		int minutes = time / 60;
		formattedTime = string.Format("{0:00}:{1:00}", minutes, seconds);
		my_bidder_repBar = Simulation._player_reputation * 0.554f;
		luxuryFee = 0;
		luxuryStr = "0";
		if (boatValues.boatValues[2] > 1)
		{
			// Unity's integer Random.Range leaves out its upper bound, so each luxury level adds
			// 80 to 149. A level of 3 gives 240 to 447, drawn again on every call.
			luxuryFee = boatValues.boatValues[2] * Random.Range(80, 150);
			luxuryStr = luxuryFee + StartGame.moneySymbol;
		}
		distanceFeeStr = "0";
		int distanceFee = 0;
		// The fee starts above 500 only; 600 gives ceil(30) = 30, and exactly 500 gives none.
		if (destination_distance > 500)
		{
			distanceFee = Mathf.CeilToInt(destination_distance * 0.05f);
			distanceFeeStr = distanceFee + StartGame.moneySymbol;
		}
		if (average_speed <= 5f)
		{
			actualBid = 1200;
		}
		else if (average_speed <= 9f)
		{
			actualBid = 1750;
		}
		else if (average_speed <= 13f)
		{
			actualBid = 2200;
		}
		else
		{
			actualBid = 3300;
		}
		// The base tier is chosen first and both fees are added after it, so rival bids shown
		// later include the fees.
		actualBid += luxuryFee;
		actualBid += distanceFee;
	}

	/// <summary>
	/// Always reads the first three Simulation._bidders entries, but fills slots two and three only
	/// when totalBidders is high enough. Unused slots keep values from an earlier call, and
	/// Tab_Booking hides them under the same checks.
	/// </summary>
	public virtual void getBidderInfo(int bidValue1, int bidValue2, int bidValue3)
	{
		bidder_id1 = Simulation._bidders[0];
		bidder_id2 = Simulation._bidders[1];
		bidder_id3 = Simulation._bidders[2];
		bidder_name1 = Simulation._captains[bidder_id1] as string;
		bidder_rep1 = Simulation._captainsRep[bidder_id1];
		bidder_repBar1 = Simulation._captainsRep[bidder_id1] * 0.554f;
		int bid = actualBid + bidValue1;
		bidder_bid1 = bid.ToString();
		// Portraits are loaded from Resources by captain id under "skippers/".
		bidder1 = Resources.Load("skippers/" + bidder_id1) as Texture2D;
		if (totalBidders > 1)
		{
			bidder_name2 = Simulation._captains[bidder_id2] as string;
			bidder_rep2 = Simulation._captainsRep[bidder_id2];
			bidder_repBar2 = Simulation._captainsRep[bidder_id2] * 0.554f;
			bid = actualBid + bidValue2;
			bidder_bid2 = bid.ToString();
			bidder2 = Resources.Load("skippers/" + bidder_id2) as Texture2D;
		}
		if (totalBidders > 2)
		{
			bidder_name3 = Simulation._captains[bidder_id3] as string;
			bidder_rep3 = Simulation._captainsRep[bidder_id3];
			bidder_repBar3 = Simulation._captainsRep[bidder_id3] * 0.554f;
			bid = actualBid + bidValue3;
			bidder_bid3 = bid.ToString();
			bidder3 = Resources.Load("skippers/" + bidder_id3) as Texture2D;
		}
	}

	/// <summary>
	/// Each rival scores bid * 0.6 + (MaxReputation - rep) * 0.4, so a lower bid and higher
	/// reputation both lower the score. Absent rivals stay at 0 and the "&gt; 0" checks leave them
	/// out of the minimum.
	/// </summary>
	public virtual void calculateMyBid()
	{
		float secondBidScore = 0f;
		float thirdBidScore = 0f;
		float firstBidScore = int.Parse(bidder_bid1) * 0.6f + (Functions.MaxReputation - bidder_rep1) * 0.4f;
		if (totalBidders > 1)
		{
			secondBidScore = int.Parse(bidder_bid2) * 0.6f + (Functions.MaxReputation - bidder_rep2) * 0.4f;
		}
		if (totalBidders > 2)
		{
			thirdBidScore = int.Parse(bidder_bid3) * 0.6f + (Functions.MaxReputation - bidder_rep3) * 0.4f;
		}
		bestBidPercent = (int)firstBidScore;
		if (bestBidPercent > secondBidScore && secondBidScore > 0f)
		{
			bestBidPercent = (int)secondBidScore;
		}
		if (bestBidPercent > thirdBidScore && thirdBidScore > 0f)
		{
			bestBidPercent = (int)thirdBidScore;
		}
		// Inverts the same formula with the player's reputation, giving the bid that ties the best
		// rival. For example, a best score of 1500 with a reputation 40 below MaxReputation gives
		// (1500 - 16) / 0.6 = 2473.3, shown as "2474".
		myBid = (bestBidPercent - (Functions.MaxReputation - Simulation._player_reputation) * 0.4f) / 0.6f;
		myBidstr = Mathf.CeilToInt(myBid) + StartGame.moneySymbol;
	}

	public virtual void Tab_Booking()
	{
		GUI.DrawTexture(new Rect(0f, 0f, 1600f, 1200f), bgTexture);
		GUI.Label(new Rect(73f, 155f, 250f, 25f), dayNum, "fntYellowCenter");
		GUI.Label(new Rect(73f, 207f, 250f, 30f), Simulation._selectedPassenger.name, "fntWhiteBoldCenter");
		GUI.Label(new Rect(73f, 255f, 250f, 25f), port_name, "fntYellowCenter");
		GUI.Label(new Rect(60f, 287f, 200f, 20f), StartGame.str_Destination_port, "fntLightBlue");
		GUI.Label(new Rect(60f, 325f, 200f, 20f), StartGame.str_TimeToDestination, "fntLightBlue");
		GUI.Label(new Rect(60f, 363f, 200f, 20f), StartGame.str_DistanceFee, "fntLightBlue");
		GUI.Label(new Rect(60f, 400f, 200f, 20f), StartGame.str_LuxuryFee, "fntLightBlue");
		GUI.Label(new Rect(100f, 295f, 240f, 25f), destination_name, "fntValuesWhite");
		GUI.Label(new Rect(100f, 333f, 240f, 25f), formattedTime + StartGame.str_fromNow, "fntValuesWhite");
		GUI.Label(new Rect(100f, 370f, 240f, 25f), distanceFeeStr, "fntValuesWhite");
		GUI.Label(new Rect(100f, 406f, 240f, 25f), luxuryStr, "fntValuesWhite");
		GUI.Label(new Rect(62f, 460f, 200f, 25f), StartGame.str_Bids, "fntWhite");
		GUI.Label(new Rect(60f, 820f, 200f, 25f), StartGame.str_MyReputation, "fntWhite");
		GUI.DrawTexture(new Rect(48f, 850f, 303f, 7f), my_bidder_bar, ScaleMode.StretchToFill);
		// The grey full-width bar is drawn first, and the reputation bar, whose width is
		// reputation * 0.554, is drawn over it.
		GUI.DrawTexture(new Rect(48f, 850f, my_bidder_repBar, 7f), bidder_bar, ScaleMode.StretchToFill);
		GUI.DrawTexture(new Rect(48f, 500f, 303f, 88f), bidder_ribbon);
		GUI.DrawTexture(new Rect(52f, 490f, 86f, 86f), bidder1);
		GUI.Label(new Rect(80f, 525f, 258f, 25f), bidder_name1, "fntValuesWhite");
		GUI.DrawTexture(new Rect(48f, 581f, bidder_repBar1, 7f), bidder_bar, ScaleMode.StretchToFill);
		GUI.Label(new Rect(198f, 555f, 140f, 25f), bidder_bid1 + StartGame.moneySymbol, "fntValuesWhite");
		if (totalBidders > 1)
		{
			GUI.DrawTexture(new Rect(48f, 600f, 303f, 88f), bidder_ribbon);
			GUI.DrawTexture(new Rect(52f, 590f, 86f, 86f), bidder2);
			GUI.Label(new Rect(80f, 625f, 258f, 25f), bidder_name2, "fntValuesWhite");
			GUI.DrawTexture(new Rect(48f, 681f, bidder_repBar2, 7f), bidder_bar, ScaleMode.StretchToFill);
			GUI.Label(new Rect(198f, 655f, 140f, 25f), bidder_bid2 + StartGame.moneySymbol, "fntValuesWhite");
		}
		if (totalBidders > 2)
		{
			GUI.DrawTexture(new Rect(48f, 700f, 303f, 88f), bidder_ribbon);
			GUI.DrawTexture(new Rect(52f, 690f, 86f, 86f), bidder3);
			GUI.Label(new Rect(80f, 725f, 258f, 25f), bidder_name3, "fntValuesWhite");
			GUI.DrawTexture(new Rect(48f, 781f, bidder_repBar3, 7f), bidder_bar, ScaleMode.StretchToFill);
			GUI.Label(new Rect(198f, 755f, 140f, 25f), bidder_bid3 + StartGame.moneySymbol, "fntValuesWhite");
		}
		GUI.Label(new Rect(435f, 970f, 840f, 120f), suggestion, "fntSuggestWhite");
		GUI.Label(new Rect(766f, 1085f, 200f, 25f), StartGame.str_MyBid, "fntWhiteBoldCenter");
		GUI.Label(new Rect(766f, 1125f, 200f, 25f), myBidstr, "fntWhiteBoldCenter");
		// Both buttons return right after acting, so the rest of this frame's drawing is skipped
		// once the tab has changed.
		if (GUI.Button(new Rect(958f, 1080f, 82f, 82f), string.Empty, "bidSkipButton"))
		{
			AudioSource.PlayClipAtPoint(click, Vector3.zero);
			closeHUD();
			return;
		}
		if (GUI.Button(new Rect(676f, 1080f, 82f, 82f), string.Empty, "bidAcceptButton"))
		{
			AudioSource.PlayClipAtPoint(click, Vector3.zero);
			bid_WIN();
			return;
		}
		GUI.FocusWindow(1);
	}

	/// <summary>
	/// Builds the hint text from destination_distance, so getPassengerInfo must run before it.
	/// </summary>
	public virtual string getSuggestions(int overhead)
	{
		string text = string.Empty;
		// The distance is shown divided by 100 with one decimal; 600 becomes "6.0".
		float distanceShown = destination_distance * 0.01f;
		string arg = distanceShown.ToString("f1");
		text += string.Format(StartGame.str_suggest1, arg);
		text += "\n";
		text += StartGame.str_suggest15;
		// The overhead picks one of three hints: below 200, from 200 to 299, or 300 and above.
		if (overhead < 200)
		{
			text += StartGame.str_suggest9;
		}
		else if (overhead < 300)
		{
			text += StartGame.str_suggest4;
		}
		else
		{
			text += StartGame.str_suggest3;
		}
		text += "\n";
		float b_MaxSpeed = Simulation._boat.GetComponent<MoveBoat>().b_MaxSpeed;
		if (Simulation._boat_type == 1 && Weather._weather_boost > 0f)
		{
			// The boost is shown as a share of the boosted top speed; a boost of 2 on b_MaxSpeed
			// 18 gives 200 / 20 = 10.00%.
			float boostPercent = Weather._weather_boost * 100f / (b_MaxSpeed + Weather._weather_boost);
			string boostStr = boostPercent.ToString("f2") + "%";
			text += StartGame.str_suggest5 + boostStr;
			text += "\n";
		}
		if (Simulation._player_damage > Functions.WholeBoat)
		{
			// For example, damage 53 gives (547 + 53) * 0.007 = 4.2, which is 30.0% of a
			// b_MaxSpeed of 14; above 49% an extra warning line is added.
			float speedLoss = (547 + Simulation._player_damage) * 0.007f;
			float speedLossPercent = speedLoss * 100f / b_MaxSpeed;
			text += StartGame.str_suggest6 + string.Format("{0:#,0.0}", speedLossPercent) + "%. ";
			if (speedLossPercent > 49f)
			{
				text += StartGame.str_suggest7;
			}
		}
		return text;
	}

	public virtual void bid_WIN()
	{
		// The payout is myBid plus one, truncated; a myBid of 2473.3 pays 2474.
		Simulation._bid_earnings = (int)(myBid + 1f);
		if (myBid <= actualBid)
		{
			// Both branches give the absolute gap as a percent of myBid. With myBid 2000 and
			// actualBid 2500, the result is 500 * 100 / 2000 = 25.
			bestBidPercent = Mathf.CeilToInt((0f - (myBid - actualBid)) * 100f / myBid);
		}
		else
		{
			bestBidPercent = Mathf.CeilToInt((myBid - actualBid) * 100f / myBid);
		}
		int reputationGain = totalBidders * 3;
		// Reputation gain is 3 per rival. The percent uses integer division before the ceiling: 9
		// gain at reputation 45 gives 20, shown as "20%".
		int gainPercent = Mathf.CeilToInt(reputationGain * 100 / Simulation._player_reputation);
		deviationStr = gainPercent + "%";
		Simulation.Functions_inst.StartCoroutine_Auto(Simulation.Functions_inst.playerReputation(reputationGain));
		if (StartGame._player_hero == 1)
		{
			// The winner portrait depends on the player's hero choice: hero 1 loads skippers/9,
			// and any other value loads skippers/10.
			winnerBidderImg = Resources.Load("skippers/9") as Texture2D;
		}
		else
		{
			winnerBidderImg = Resources.Load("skippers/10") as Texture2D;
		}
		bestBidStr = Simulation._bid_earnings + StartGame.moneySymbol;
		actualBidStr = actualBid + StartGame.moneySymbol;
		bestBidPercentStr = bestBidPercent + "%";
		string text = string.Format(StartGame.str_tutorial_tut11, bestBidStr);
		Simulation.Functions_inst.StartCoroutine_Auto(Simulation.Functions_inst.Message_Tutorial(text, 0.5f));
		// The window rect is set here, before the tab switches, so the first OnGUI pass in
		// BookingSelect draws it at the right place.
		m_bidResultWindowRect = new Rect(477f, 300f, 647f, 610f);
		currentTab = Tab1.BookingSelect;
	}

	public virtual void Tab_Selection()
	{
		GUI.Label(new Rect(166f, 176f, 300f, 20f), StartGame.str_BidSuccess, "fntWhite");
		GUI.DrawTexture(new Rect(414f, 148f, 90f, 90f), winnerBidderImg);
		GUI.Label(new Rect(163f, 242f, 150f, 20f), StartGame.str_bookingPrice, "fntLightBlue");
		GUI.Label(new Rect(163f, 285f, 150f, 20f), StartGame.str_ActualPrice, "fntLightBlue");
		GUI.Label(new Rect(163f, 330f, 150f, 20f), StartGame.str_BidSuccessRatio, "fntLightBlue");
		GUI.Label(new Rect(163f, 377f, 150f, 20f), StartGame.str_rep_increase, "fntLightBlue");
		GUI.Label(new Rect(277f, 255f, 200f, 20f), bestBidStr, "fntValuesWhite");
		GUI.Label(new Rect(277f, 300f, 200f, 20f), actualBidStr, "fntValuesWhite");
		GUI.Label(new Rect(277f, 343f, 200f, 20f), bestBidPercentStr, "fntValuesWhite");
		GUI.Label(new Rect(277f, 390f, 200f, 20f), deviationStr, "fntValuesWhite");
		if (GUI.Button(new Rect(270f, 452f, 103f, 103f), string.Empty, "bidOK"))
		{
			AudioSource.PlayClipAtPoint(click, Vector3.zero);
			// Must run before backToBoat, which destroys the passenger's parent object that the
			// tourist is copied from.
			getTouristOnBoard();
			backToBoat();
		}
		GUI.FocusWindow(0);
	}

	public virtual void getTouristOnBoard()
	{
		// The boarded tourist is a copy of the "Tourist" sibling under the passenger's parent, not
		// the passenger itself.
		Transform tourist = Simulation._selectedPassenger.transform.parent.Find("Tourist");
		Simulation._touristPrefab = Simulation._selectedPassenger.transform.parent.gameObject.name;
		// Keeps the prefab name without Unity's "(Clone)" suffix and trailing spaces, so it can be
		// matched against the prefab later.
		Simulation._touristPrefab = Simulation._touristPrefab.Replace("(Clone)", string.Empty);
		Simulation._touristPrefab = Simulation._touristPrefab.TrimEnd();
		// The integer Random.Range excludes Count, so the index always falls inside the spawn
		// list.
		Simulation._touristSpawnId = Random.Range(0, Simulation._touristSpawns.Count);
		string animId = Simulation._touristSpawns[Simulation._touristSpawnId].GetComponent<TouristAnimation>().animId;
		Simulation._tourist = Object.Instantiate(tourist.gameObject, Simulation._touristSpawns[Simulation._touristSpawnId].position, Simulation._touristSpawns[Simulation._touristSpawnId].rotation) as GameObject;
		Simulation._tourist.transform.parent = Simulation._boat.transform;
		Simulation.Functions_inst.SetLayerRecursively(Simulation._tourist, LayerMask.NameToLayer("MyBoat"));
		// The tourist is switched off and on once it is parented and put on the MyBoat layer,
		// before the spawn point's animation is played on it.
		Simulation._tourist.active = false;
		Simulation._tourist.active = true;
		Simulation._tourist.GetComponentInChildren<Animation>().Play(animId, PlayMode.StopAll);
	}

	/// <summary>
	/// Leaves the dock without a passenger: the passenger object stays, the dock's children are
	/// reset, and the destination is cleared to -1.
	/// </summary>
	public virtual void abortBackToBoat()
	{
		Simulation.DockingMode_inst.buttonAnchorOff();
		Simulation._selectedDock.layer = LayerMask.NameToLayer("Kavos");
		Transform[] children = Simulation._selectedDock.transform.GetComponentsInChildren<Transform>();
		int i = 0;
		int length = children.Length;
		while (i < length)
		{
			// Each child is reset with broadcasts that need no receiver, put back on the Kavos
			// layer, and loses any LineRenderer. The same steps appear in backToBoat.
			children[i].gameObject.BroadcastMessage("resetLabel", 1f, SendMessageOptions.DontRequireReceiver);
			children[i].gameObject.BroadcastMessage("removeAnchor", 1f, SendMessageOptions.DontRequireReceiver);
			children[i].gameObject.layer = LayerMask.NameToLayer("Kavos");
			Object.Destroy(children[i].gameObject.GetComponent<LineRenderer>());
			children[i].gameObject.BroadcastMessage("removeKavos", 1f, SendMessageOptions.DontRequireReceiver);
			i++;
		}
		Simulation._selectedPassenger = null;
		Simulation._destination_port = -1;
		currentTab = Tab1.None;
	}

	/// <summary>
	/// Leaves with the tourist on board. It keeps Simulation._destination_port for the trip and
	/// leaves currentTab as it is, since the null passenger already stops OnGUI from drawing the
	/// tabs.
	/// </summary>
	public virtual void backToBoat()
	{
		// Destroys the whole passenger group, so getTouristOnBoard must already have copied the
		// tourist out of it.
		Object.Destroy(Simulation._selectedPassenger.transform.parent.gameObject);
		Simulation._selectedPassenger = null;
		GameObject treasureSpot = GameObject.FindWithTag("TreasureSpot");
		if (treasureSpot != null)
		{
			treasureSpot.GetComponent<TreasureZone>().cancelTreasure();
		}
		string text = StartGame.str_headingTo + destination_name + ".\n";
		text = text + StartGame.str_timeTo + formattedTime + StartGame.str_fromNow;
		Simulation.PopUp_inst.StartCoroutine_Auto(Simulation.PopUp_inst.Show_Immediate(text));
		Simulation._port_music.GetComponent<AudioSource>().Stop();
		Simulation._selectedDock.layer = LayerMask.NameToLayer("Kavos");
		Transform[] children = Simulation._selectedDock.transform.GetComponentsInChildren<Transform>();
		string tutorialText;
		int i = 0;
		int length = children.Length;
		while (i < length)
		{
			children[i].gameObject.BroadcastMessage("resetLabel", 1f, SendMessageOptions.DontRequireReceiver);
			children[i].gameObject.BroadcastMessage("removeAnchor", 1f, SendMessageOptions.DontRequireReceiver);
			children[i].gameObject.layer = LayerMask.NameToLayer("Kavos");
			Object.Destroy(children[i].gameObject.GetComponent<LineRenderer>());
			children[i].gameObject.BroadcastMessage("removeKavos", 1f, SendMessageOptions.DontRequireReceiver);
			i++;
		}
		// The timer is stopped before the new trip time is written and started after it, so the
		// countdown runs on this booking's time.
		Simulation.Countdown_inst.stopTimer();
		Simulation._player_time_remaining = player_time_remaining;
		Simulation.Countdown_inst.startTimer();
		Simulation.DockingMode_inst.buttonAnchorOff();
		Simulation._parkingZone.active = true;
		Simulation._parkingZone.renderer.enabled = true;
		// The parking zone is turned on and shown tinted grey.
		Simulation._parkingZone.renderer.material.color = new Color(0.5f, 0.5f, 0.5f, 1f);
		Simulation.Functions_inst.Message_Help("D", StartGame.str_tutorial_D);
		tutorialText = string.Format(StartGame.str_tutorial_tut12, destination_name, formattedTime);
		Simulation.Functions_inst.StartCoroutine_Auto(Simulation.Functions_inst.Message_Tutorial(tutorialText, 1f));
		if (Simulation._tutorial_mode)
		{
			Simulation._tutorial_mode = false;
		}
	}

	/// <summary>
	/// Clears the selection and the destination, and turns the renderers of every object tagged
	/// "character" back on.
	/// </summary>
	public virtual void closeHUD()
	{
		Simulation._selectedPassenger = null;
		Simulation._destination_port = -1;
		GameObject[] characters = GameObject.FindGameObjectsWithTag("character");
		int i = 0;
		int length = characters.Length;
		while (i < length)
		{
			characters[i].renderer.enabled = true;
			i++;
		}
		currentTab = Tab1.None;
	}

	public virtual void goCameraDock()
	{
		// Closes the HUD first, so no booking stays selected while the dock camera is in use.
		closeHUD();
		// A kinematic rigidbody is not moved by physics, so the camera stays where it is placed
		// and pointed at the boat.
		Simulation._camera.rigidbody.isKinematic = true;
		Simulation._camera.transform.position = Simulation._selectedCameraPos.transform.position;
		Simulation._camera.transform.LookAt(Simulation._boat.transform.position);
		Simulation._camera_inner.fieldOfView = 90f;
		Cameras.SelectCamera(4);
	}

	public virtual void Main()
	{
	}
}
