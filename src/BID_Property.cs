/// <summary>
/// Runs a property auction screen with Unity's immediate-mode GUI. showInfo prepares one auction:
/// it records the property, owner and port ids, then in order works out the asking price
/// (getBidProperty), draws rival bidders and their bids (getBidderInfo), computes the bid the
/// player needs (calculateMyBid) and builds advice text (getSuggestions). Each step reads fields
/// the earlier one filled, so the order matters. OnGUI switches on currentTab: Buying draws the
/// offer with its accept and skip buttons, and PropertyResult draws the outcome window. The WIN and
/// FAIL result methods update the shared static Simulation state (owners, reputations, money,
/// property records) and then switch the tab. closeHUD ends the screen.
/// </summary>
[System.Serializable]
public class BID_Property : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Picks what OnGUI draws. showInfo sets it to Buying, the result methods set it to
    /// PropertyResult, and closeHUD sets it to None.
    /// </summary>
    public Tab2 currentTab;
    private string dayNum;
    private string formattedTime;
    private int propertyId;
    private int captainId;
    private int portId;
    private UnityEngine.Texture2D propertyPic;
    private int propertyFile;
    private string bidPropertyStr;
    private string propertiesOwnedStr;
    private string estimatedRentStr;
    private string ownerStr;
    private int townrep;
    private string townName;
    private string suggestion;
    /// <summary>
    /// Count of rival bidders, set by showInfo to 1..4 because the int overload of Random.Range
    /// excludes its upper bound. Only values 1, 2 and 3-or-more change what is shown and scored.
    /// </summary>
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
    private int bidder_repBar1;
    private int bidder_repBar2;
    private int bidder_repBar3;
    /// <summary>
    /// The bids are stored as text and parsed back with int.Parse when scores are computed, so they
    /// must always come from an int's ToString.
    /// </summary>
    private string bidder_bid1;
    private string bidder_bid2;
    private string bidder_bid3;
    private float my_bidder_repBar;
    /// <summary>
    /// Holds either the bid amount plus the money symbol or exactly StartGame.str_NotEnoughMoney.
    /// Tab_Buying compares against that sentinel to decide what to show and where the buttons lead.
    /// </summary>
    private string myBidstr;
    /// <summary>
    /// Unrounded bid the player would need. getSuggestions and showBidResults_WIN read it, even
    /// when the player cannot afford it.
    /// </summary>
    private float myBid;
    /// <summary>
    /// Asking price: base property cost plus the town bonus added in getBidProperty.
    /// </summary>
    private int actualBid;
    private string winnerBidder;
    private int bestBid;
    private int bestBidPercent;
    private int propertiesOwned;
    private int estimatedRent;
    private UnityEngine.Rect m_bidResultWindowRect;
    private string resultStr;
    private string actualBidStr;
    private string bestBidStr;
    private string deviationStr;
    private string str_rep;
    public UnityEngine.AudioClip click;
    public UnityEngine.Texture2D[] rankTitles;
    public UnityEngine.Texture2D backdrop;
    public UnityEngine.Texture2D bidder_ribbon;
    private UnityEngine.Texture2D rankTitleImg;
    private UnityEngine.Texture2D winnerBidderImg;
    private UnityEngine.Texture2D bidder1;
    private UnityEngine.Texture2D bidder2;
    private UnityEngine.Texture2D bidder3;
    public UnityEngine.Texture2D bidder_bar;
    public UnityEngine.Texture2D my_bidder_bar;
    public UnityEngine.GUISkin hudSkin;
    /// <summary>
    /// Scale factors from the 1600x1200 layout space to the real screen. Start sets them once.
    /// </summary>
    public float ratio_x;
    public float ratio_y;
    private float nativeHorizontalResolution;
    private float nativeVerticalResolution;
    /// <summary>
    /// Sets the native layout size. These private fields are not serialized, so the values set here
    /// are the ones used.
    /// </summary>
    public BID_Property()
    {
        myBidstr = string.Empty;
        nativeHorizontalResolution = 1600f;
        nativeVerticalResolution = 1200f;
    }
    /// <summary>
    /// Computes the GUI scale once at startup. Later changes to the screen size are not picked up,
    /// because the ratios are never recomputed. The empty enumerator makes this a coroutine that
    /// finishes at once.
    /// </summary>
    public virtual System.Collections.IEnumerator Start()
    {
        ratio_x = UnityEngine.Screen.width / nativeHorizontalResolution;
        ratio_y = UnityEngine.Screen.height / nativeVerticalResolution;
        return UnityScript.Lang.UnityRuntimeServices.EmptyEnumerator;
    }
    public virtual void OnGUI()
    {
        // Every rect below is written in 1600x1200 coordinates, and this matrix stretches them to
        // the screen. For example, on a 800x600 screen both ratios are 0.5. The matrix and skin
        // are set before the pause check.
        UnityEngine.GUI.matrix = UnityEngine.Matrix4x4.TRS(UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity, new UnityEngine.Vector3(ratio_x, ratio_y, 1f));
        UnityEngine.GUI.skin = hudSkin;
        // While the game is paused, nothing from this screen is drawn and its buttons cannot be
        // clicked.
        if (Pause._IsGamePaused)
        {
            return;
        }
        Tab2 tab = currentTab;
        if (tab == Tab2.Buying)
        {
            this.Tab_Buying();
        }
        else
        {
            if (tab == Tab2.PropertyResult)
            {
                // The result panel is drawn as window id 0, so the rects inside Tab_Selection are
                // relative to m_bidResultWindowRect.
                UnityEngine.GUI.Window(0, m_bidResultWindowRect, new UnityEngine.GUI.WindowFunction(windowId => this.Tab_Selection()), string.Empty, "bgBookResult");
            }
        }
    }
    /// <summary>
    /// Entry point for a new auction. A captain id of -1 means the property has no owner. The
    /// helpers must run in this order, because getBidderInfo needs actualBid and captainId,
    /// calculateMyBid needs the rival bids, and getSuggestions needs myBid. The HUDTop flags are
    /// set before the screen switches to Buying.
    /// </summary>
    public virtual void showInfo(int newPropertyId, UnityEngine.Texture2D newPropertyPic, int newPropertyFile, int newCaptainId, int newPortId)
    {
        propertyId = newPropertyId;
        propertyPic = newPropertyPic;
        propertyFile = newPropertyFile;
        captainId = newCaptainId;
        portId = newPortId;
        dayNum = StartGame.str_Day + Simulation._dayNum;
        // Gives 1 to 4 bidders.
        totalBidders = UnityEngine.Random.Range(1, 5);
        this.getBidProperty();
        this.getBidderInfo();
        this.calculateMyBid();
        suggestion = this.getSuggestions();
        Simulation.HUDTop_inst.map = 1;
        Simulation.HUDTop_inst.forecast = 1;
        Simulation.HUDTop_inst.rank = 1;
        Simulation.HUDTop_inst.sell = 1;
        Simulation.HUDTop_inst.skipper_stat = 0;
        Simulation.HUDTop_inst.property = 2;
        Simulation.HUDTop_inst.boat = 1;
        Simulation.HUDTop_inst.treasure = 1;
        Simulation.HUDTop_inst.expenses = 1;
        currentTab = Tab2.Buying;
    }
    public virtual void Tab_Buying()
    {
        UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0f, 0f, 1600, 1200), backdrop);
        UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(974, 300, 560, 350), propertyPic, UnityEngine.ScaleMode.StretchToFill);
        UnityEngine.GUI.Label(new UnityEngine.Rect(980, 138, 250, 30), bidPropertyStr + StartGame.str_ForSale, "fntWhite");
        UnityEngine.GUI.Label(new UnityEngine.Rect(73, 155, 250, 30), dayNum, "fntYellowCenter");
        UnityEngine.GUI.Label(new UnityEngine.Rect(73, 207, 250, 30), bidPropertyStr, "fntWhiteBoldCenter");
        UnityEngine.GUI.Label(new UnityEngine.Rect(73, 255, 250, 30), townName, "fntYellowCenter");
        UnityEngine.GUI.Label(new UnityEngine.Rect(60, 287, 200, 30), StartGame.str_owner, "fntLightBlue");
        UnityEngine.GUI.Label(new UnityEngine.Rect(60, 325, 200, 30), StartGame.str_SimilarProperties, "fntLightBlue");
        UnityEngine.GUI.Label(new UnityEngine.Rect(60, 363, 200, 30), StartGame.str_EstimatedRent, "fntLightBlue");
        UnityEngine.GUI.Label(new UnityEngine.Rect(60, 400, 200, 30), StartGame.str_TownRep, "fntLightBlue");
        UnityEngine.GUI.Label(new UnityEngine.Rect(100, 295, 240, 30), ownerStr, "fntValuesWhite");
        UnityEngine.GUI.Label(new UnityEngine.Rect(100, 333, 240, 30), propertiesOwnedStr, "fntValuesWhite");
        UnityEngine.GUI.Label(new UnityEngine.Rect(100, 370, 240, 30), estimatedRentStr, "fntValuesWhite");
        UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(228, 403, 115, 25), rankTitleImg);
        UnityEngine.GUI.Label(new UnityEngine.Rect(62, 460, 200, 30), StartGame.str_Bids, "fntWhite");
        UnityEngine.GUI.Label(new UnityEngine.Rect(60, 820, 200, 30), StartGame.str_MyReputation, "fntWhite");
        UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(48, 850, 303, 7), my_bidder_bar, UnityEngine.ScaleMode.StretchToFill);
        // Reputation bar: the full-width my_bidder_bar background is drawn first, then bidder_bar
        // is laid over it with a width scaled from the player's reputation.
        UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(48, 850, my_bidder_repBar, 7), bidder_bar, UnityEngine.ScaleMode.StretchToFill);
        UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(48, 500, 303, 88), bidder_ribbon);
        UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(52, 490, 86, 86), bidder1);
        UnityEngine.GUI.Label(new UnityEngine.Rect(80, 525, 258, 30), bidder_name1, "fntValuesWhite");
        UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(48, 581, bidder_repBar1, 7), bidder_bar, UnityEngine.ScaleMode.StretchToFill);
        UnityEngine.GUI.Label(new UnityEngine.Rect(198, 555, 140, 30), bidder_bid1 + StartGame.moneySymbol, "fntValuesWhite");
        // Rows two and three appear only when there are enough bidders. With 4 bidders still only
        // three rows are drawn.
        if (totalBidders > 1)
        {
            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(48, 600, 303, 88), bidder_ribbon);
            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(52, 590, 86, 86), bidder2);
            UnityEngine.GUI.Label(new UnityEngine.Rect(80, 625, 258, 30), bidder_name2, "fntValuesWhite");
            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(48, 681, bidder_repBar2, 7), bidder_bar, UnityEngine.ScaleMode.StretchToFill);
            UnityEngine.GUI.Label(new UnityEngine.Rect(198, 655, 140, 30), bidder_bid2 + StartGame.moneySymbol, "fntValuesWhite");
        }
        if (totalBidders > 2)
        {
            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(48, 700, 303, 88), bidder_ribbon);
            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(52, 690, 86, 86), bidder3);
            UnityEngine.GUI.Label(new UnityEngine.Rect(80, 725, 258, 30), bidder_name3, "fntValuesWhite");
            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(48, 781, bidder_repBar3, 7), bidder_bar, UnityEngine.ScaleMode.StretchToFill);
            UnityEngine.GUI.Label(new UnityEngine.Rect(198, 755, 140, 30), bidder_bid3 + StartGame.moneySymbol, "fntValuesWhite");
        }
        UnityEngine.GUI.Label(new UnityEngine.Rect(766, 1085, 200, 25), StartGame.str_MyBid, "fntWhiteBoldCenter");
        // The advice text is hidden when the player cannot afford the needed bid, and the red
        // notice is shown in its place.
        if (myBidstr != StartGame.str_NotEnoughMoney)
        {
            UnityEngine.GUI.Label(new UnityEngine.Rect(435, 945, 840, 120), suggestion, "fntSuggestWhite");
            UnityEngine.GUI.Label(new UnityEngine.Rect(766, 1125, 200, 25), myBidstr, "fntWhiteBoldCenter");
        }
        else
        {
            UnityEngine.GUI.Label(new UnityEngine.Rect(766, 1125, 200, 25), StartGame.str_NotEnoughMoney, "fntValuesRed");
        }
        // The skip and accept buttons are in an if/else, so at most one is handled per GUI event.
        // Skipping while able to pay counts as losing the auction to a rival. If the player cannot
        // pay, either button just closes the screen with no state change.
        if (UnityEngine.GUI.Button(new UnityEngine.Rect(958, 1080, 82, 82), string.Empty, "bidSkipButton"))
        {
            UnityEngine.AudioSource.PlayClipAtPoint(click, UnityEngine.Vector3.zero);
            if (myBidstr != StartGame.str_NotEnoughMoney)
            {
                this.showBidResults_FAIL();
            }
            else
            {
                this.closeHUD();
            }
        }
        else
        {
            if (UnityEngine.GUI.Button(new UnityEngine.Rect(676, 1080, 82, 82), string.Empty, "bidAcceptButton"))
            {
                UnityEngine.AudioSource.PlayClipAtPoint(click, UnityEngine.Vector3.zero);
                if (myBidstr != StartGame.str_NotEnoughMoney)
                {
                    this.showBidResults_WIN();
                }
                else
                {
                    this.closeHUD();
                }
            }
        }
    }
    /// <summary>
    /// Fills the display strings and the asking price from the Simulation tables, all indexed by
    /// propertyId and portId. The price rises with town reputation: cost 1000 with townrep 4 gives
    /// a bonus of ceil(1000*0.5*4/10) = 200, so actualBid is 1200. A townrep of 0 or below adds
    /// nothing.
    /// </summary>
    public virtual void getBidProperty()
    {
        if (captainId == -1)
        {
            ownerStr = StartGame.str_ownerNone;
        }
        else
        {
            // Owner line shows the captain's name followed by how many properties that captain
            // holds, in parentheses.
            ownerStr = Simulation._captains[captainId] + " (" + Simulation._captainsProps[captainId] + ")";
        }
        townName = Simulation._ports[portId] as string;
        townrep = Simulation._portsReputation[portId];
        bidPropertyStr = Simulation._properties[propertyId] as string;
        actualBid = Simulation._propertiesCost[propertyId];
        int townBonus = 0;
        if (townrep > 0)
        {
            townBonus = UnityEngine.Mathf.CeilToInt(actualBid * 0.5f * townrep / 10);
        }
        actualBid += townBonus;
        actualBidStr = actualBid.ToString() + StartGame.moneySymbol;
        propertiesOwned = Simulation._propertiesSimilarOwned[propertyId];
        propertiesOwnedStr = propertiesOwned.ToString();
        // The rent estimate is passed townrep + 1, not townrep.
        estimatedRent = Simulation.Functions_inst.calculatePriceForRent(propertyId, townrep + 1);
        estimatedRentStr = estimatedRent.ToString();
        // Maps town reputation to a rank badge in steps of two: below 2 uses index 0, 2-3 index 1,
        // 4-5 index 2, 6-7 index 3, 8-9 index 4, and 10 or more index 5. rankTitles therefore
        // needs at least six entries.
        if (townrep < 2)
        {
            rankTitleImg = rankTitles[0];
        }
        else
        {
            if (townrep < 4)
            {
                rankTitleImg = rankTitles[1];
            }
            else
            {
                if (townrep < 6)
                {
                    rankTitleImg = rankTitles[2];
                }
                else
                {
                    if (townrep < 8)
                    {
                        rankTitleImg = rankTitles[3];
                    }
                    else
                    {
                        if (townrep < 10)
                        {
                            rankTitleImg = rankTitles[4];
                        }
                        else
                        {
                            rankTitleImg = rankTitles[5];
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Replaces Simulation._bidders with freshly drawn captain ids from 0..8. The loops redraw
    /// until the id differs from the current owner and from the ids already chosen. With captainId
    /// -1, only distinctness constrains the draws. The second and third ids are guarded by
    /// totalBidders &gt; 0, which always holds, so all three ids and portraits are always loaded,
    /// even if fewer rows are shown.
    /// </summary>
    public virtual void getBidderInfo()
    {
        Simulation._bidders = new System.Collections.Generic.List<int>();
        Simulation._bidders.Add(UnityEngine.Random.Range(0, 9));
        while (Simulation._bidders[0] == captainId)
        {
            Simulation._bidders[0] = UnityEngine.Random.Range(0, 9);
        }
        bidder_id1 = Simulation._bidders[0];
        // Portraits are loaded from Resources under skippers/ followed by the captain id.
        bidder1 = UnityEngine.Resources.Load("skippers/" + Simulation._bidders[0]) as UnityEngine.Texture2D;
        if (totalBidders > 0)
        {
            Simulation._bidders.Add(UnityEngine.Random.Range(0, 9));
            while (Simulation._bidders[1] == Simulation._bidders[0] || Simulation._bidders[1] == captainId)
            {
                Simulation._bidders[1] = UnityEngine.Random.Range(0, 9);
            }
            bidder_id2 = Simulation._bidders[1];
            bidder2 = UnityEngine.Resources.Load("skippers/" + Simulation._bidders[1]) as UnityEngine.Texture2D;
        }
        if (totalBidders > 0)
        {
            Simulation._bidders.Add(UnityEngine.Random.Range(0, 9));
            while (Simulation._bidders[2] == Simulation._bidders[0] || Simulation._bidders[2] == Simulation._bidders[1] || Simulation._bidders[2] == captainId)
            {
                Simulation._bidders[2] = UnityEngine.Random.Range(0, 9);
            }
            bidder_id3 = Simulation._bidders[2];
            bidder3 = UnityEngine.Resources.Load("skippers/" + Simulation._bidders[2]) as UnityEngine.Texture2D;
        }
        // Reputation is turned into bar width in layout pixels by multiplying by 0.554. For
        // example, a reputation of 50 gives 27.7, which the int casts below truncate to 27.
        my_bidder_repBar = Simulation._player_reputation * 0.554f;
        bidder_name1 = Simulation._captains[bidder_id1] as string;
        bidder_rep1 = Simulation._captainsRep[bidder_id1];
        bidder_repBar1 = (int)(Simulation._captainsRep[bidder_id1] * 0.554f);
        // The random offset is -200..399 and is clamped to [actualBid, actualBid + 400], so every
        // negative offset becomes exactly the asking price. With actualBid 1000, an offset of -150
        // yields 1000 and an offset of 250 yields 1250.
        int bid = actualBid + UnityEngine.Random.Range(-200, 400);
        bid = UnityEngine.Mathf.Clamp(bid, actualBid, actualBid + 400);
        bidder_bid1 = bid.ToString();
        if (totalBidders > 1)
        {
            bidder_name2 = Simulation._captains[bidder_id2] as string;
            bidder_rep2 = Simulation._captainsRep[bidder_id2];
            bidder_repBar2 = (int)(Simulation._captainsRep[bidder_id2] * 0.554f);
            bid = actualBid + UnityEngine.Random.Range(-200, 400);
            bid = UnityEngine.Mathf.Clamp(bid, actualBid, actualBid + 400);
            bidder_bid2 = bid.ToString();
        }
        if (totalBidders > 2)
        {
            bidder_name3 = Simulation._captains[bidder_id3] as string;
            bidder_rep3 = Simulation._captainsRep[bidder_id3];
            bidder_repBar3 = (int)(Simulation._captainsRep[bidder_id3] * 0.554f);
            bid = actualBid + UnityEngine.Random.Range(-200, 400);
            bid = UnityEngine.Mathf.Clamp(bid, actualBid, actualBid + 400);
            bidder_bid3 = bid.ToString();
        }
    }
    /// <summary>
    /// Scores each rival as half bid plus half reputation and keeps the best score, truncated to
    /// int. It then solves for the bid that gives the player the same score: myBid = (best -
    /// rep*0.5)/0.5 = 2*best - rep. Example: bids 1200 (rep 40) and 1300 (rep 10) score 620 and
    /// 655. With player reputation 30, myBid = (655-15)/0.5 = 1280.
    /// </summary>
    public virtual void calculateMyBid()
    {
        float secondBidScore = 0f;
        float thirdBidScore = 0f;
        // _player_money is stored as text, and int.Parse throws if it is not a plain integer.
        int playerMoney = int.Parse(Simulation._player_money);
        float firstBidScore = int.Parse(bidder_bid1) * 0.5f + bidder_rep1 * 0.5f;
        if (totalBidders > 1)
        {
            secondBidScore = int.Parse(bidder_bid2) * 0.5f + bidder_rep2 * 0.5f;
        }
        if (totalBidders > 2)
        {
            thirdBidScore = int.Parse(bidder_bid3) * 0.5f + bidder_rep3 * 0.5f;
        }
        bestBidPercent = (int)firstBidScore;
        // The score > 0 tests skip rivals that do not exist, whose scores remain 0.
        if (bestBidPercent < secondBidScore && secondBidScore > 0)
        {
            bestBidPercent = (int)secondBidScore;
        }
        if (bestBidPercent < thirdBidScore && thirdBidScore > 0)
        {
            bestBidPercent = (int)thirdBidScore;
        }
        myBid = (bestBidPercent - Simulation._player_reputation * 0.5f) / 0.5f;
        // The player can bid only while the needed amount is strictly below their money. The shown
        // value is rounded up.
        if (myBid < playerMoney)
        {
            myBidstr = UnityEngine.Mathf.CeilToInt(myBid).ToString() + StartGame.moneySymbol;
        }
        else
        {
            myBidstr = StartGame.str_NotEnoughMoney;
        }
    }
    /// <summary>
    /// Builds newline-separated advice in a fixed order. First comes at most one budget or market
    /// line, then at most one line naming the first rival whose reputation is slightly above the
    /// player's, then at most one naming the first rival slightly below. A town-reputation line and
    /// a similar-properties line follow. If nothing applies, the fallback line is used.
    /// </summary>
    public virtual string getSuggestions()
    {
        string suggestions = string.Empty;
        int playerMoney = int.Parse(Simulation._player_money);
        // The budget warning wins when fewer than 1000 would be left after paying myBid. It
        // displaces the similar-properties and town-reputation advice in this first block.
        if (playerMoney - 1000 < myBid)
        {
            suggestions = StartGame.str_suggestRent4 + "\n";
        }
        else
        {
            if (propertiesOwned > 1)
            {
                suggestions = StartGame.str_suggestRent6 + "\n";
            }
            else
            {
                if (townrep > 5)
                {
                    suggestions = StartGame.str_suggestRent6 + "\n";
                }
                else
                {
                    if (townrep > 2)
                    {
                        suggestions = StartGame.str_suggestRent5 + "\n";
                    }
                }
            }
        }
        // Matches a rival whose reputation is above the player's by less than 18. With player
        // reputation 30, ratings 31 to 47 qualify. Only the first match in bidder order is named.
        if (bidder_rep1 > Simulation._player_reputation && Simulation._player_reputation + 18 > bidder_rep1)
        {
            suggestions = suggestions + string.Format(StartGame.str_suggestRent3, bidder_name1) + "\n";
        }
        else
        {
            if (totalBidders > 1 && bidder_rep2 > Simulation._player_reputation && Simulation._player_reputation + 18 > bidder_rep2)
            {
                suggestions = suggestions + string.Format(StartGame.str_suggestRent3, bidder_name2) + "\n";
            }
            else
            {
                if (totalBidders > 2 && bidder_rep3 > Simulation._player_reputation && Simulation._player_reputation + 18 > bidder_rep3)
                {
                    suggestions = suggestions + string.Format(StartGame.str_suggestRent3, bidder_name3) + "\n";
                }
            }
        }
        // Matches a rival rated below the player by less than 25. With player reputation 30,
        // ratings 6 to 29 qualify.
        if (bidder_rep1 < Simulation._player_reputation && bidder_rep1 + 25 > Simulation._player_reputation)
        {
            suggestions = suggestions + string.Format(StartGame.str_suggestRent7, bidder_name1) + "\n";
        }
        else
        {
            if (totalBidders > 1 && bidder_rep2 < Simulation._player_reputation && bidder_rep2 + 25 > Simulation._player_reputation)
            {
                suggestions = suggestions + string.Format(StartGame.str_suggestRent7, bidder_name2) + "\n";
            }
            else
            {
                if (totalBidders > 2 && bidder_rep3 < Simulation._player_reputation && bidder_rep3 + 25 > Simulation._player_reputation)
                {
                    suggestions = suggestions + string.Format(StartGame.str_suggestRent7, bidder_name3) + "\n";
                }
            }
        }
        if (townrep > 5)
        {
            suggestions = suggestions + StartGame.str_suggestRent1 + Simulation._increaseByTownStr + "\n";
        }
        else
        {
            if (townrep > 0)
            {
                suggestions = suggestions + StartGame.str_suggestRent2 + Simulation._increaseByTownStr + "\n";
            }
        }
        // This line has no trailing newline because it is the last one that can be appended.
        if (propertiesOwned > 0)
        {
            suggestions = suggestions + string.Format(StartGame.str_suggestRent8, Simulation._increaseBySimilarStr);
        }
        if (suggestions == string.Empty)
        {
            suggestions = StartGame.str_suggestRent9;
        }
        return suggestions;
    }
    /// <summary>
    /// The player passed, so a rival takes the property. The first bidder is scored half bid plus
    /// half reputation, while the second and third are scored 0.6 bid plus 0.4 reputation. Scores
    /// start at -1 so that absent bidders cannot win. The winner gains the property record and
    /// 10..25 reputation. The previous owner, if any, loses the property and 5..10 reputation. An
    /// unowned property raises the port's reputation by one, up to 10. The player loses 10..20
    /// reputation.
    /// </summary>
    public virtual void showBidResults_FAIL()
    {
        int winnerId;
        float secondBidScore = -1f;
        float thirdBidScore = -1f;
        int secondBid = -1;
        int thirdBid = -1;
        int firstBid = int.Parse(bidder_bid1);
        if (totalBidders > 1)
        {
            secondBid = int.Parse(bidder_bid2);
        }
        if (totalBidders > 2)
        {
            thirdBid = int.Parse(bidder_bid3);
        }
        float firstBidScore = firstBid * 0.5f + bidder_rep1 * 0.5f;
        if (totalBidders > 1)
        {
            secondBidScore = secondBid * 0.6f + bidder_rep2 * 0.4f;
        }
        if (totalBidders > 2)
        {
            thirdBidScore = thirdBid * 0.6f + bidder_rep3 * 0.4f;
        }
        bestBidPercent = (int)firstBidScore;
        // Later bidders replace the first only with a strictly higher score, so a tie keeps the
        // earlier bidder.
        bestBid = firstBid;
        winnerBidder = bidder_name1;
        winnerBidderImg = bidder1;
        winnerId = bidder_id1;
        if (bestBidPercent < secondBidScore && secondBidScore > 0)
        {
            bestBidPercent = (int)secondBidScore;
            bestBid = secondBid;
            winnerBidder = bidder_name2;
            winnerBidderImg = bidder2;
            winnerId = bidder_id2;
        }
        if (bestBidPercent < thirdBidScore && thirdBidScore > 0)
        {
            bestBidPercent = (int)thirdBidScore;
            bestBid = thirdBid;
            winnerBidder = bidder_name3;
            winnerBidderImg = bidder3;
            winnerId = bidder_id3;
        }
        bestBidStr = bestBid.ToString() + StartGame.moneySymbol;
        Simulation._captainsProps[winnerId] = Simulation._captainsProps[winnerId] + 1;
        // Ownership records are Vector3 triples of (port, captain, property) held as floats. The
        // removal loops below match against all three components.
        Simulation._portsCaptainsProperties.Add(new UnityEngine.Vector3(portId, winnerId, propertyId));
        Simulation._captainsRep[winnerId] = Simulation.Functions_inst.skipperReputation(winnerId, Simulation._captainsRep[winnerId], UnityEngine.Random.Range(10, 26));
        UnityEngine.Debug.Log("@@ ADDED. Skipper:" + winnerBidder + " properties:" + Simulation._captainsProps[winnerId] + " port:" + portId);
        if (captainId == -1)
        {
            if (Simulation._portsReputation[portId] < 10)
            {
                Simulation._portsReputation[portId] = Simulation._portsReputation[portId] + 1;
            }
        }
        else
        {
            Simulation._captainsProps[captainId] = Simulation._captainsProps[captainId] - 1;
            Simulation._captainsRep[captainId] = Simulation.Functions_inst.skipperReputation(captainId, Simulation._captainsRep[captainId], UnityEngine.Random.Range(-10, -4));
            // Only the first matching record is removed, then the loop stops.
            for (int i = 0; i < Simulation._portsCaptainsProperties.Count; i++)
            {
                if (Simulation._portsCaptainsProperties[i].x == portId && Simulation._portsCaptainsProperties[i].y == captainId && Simulation._portsCaptainsProperties[i].z == propertyId)
                {
                    Simulation._portsCaptainsProperties.RemoveAt(i);
                    UnityEngine.Debug.Log("@@ REMOVED. Skipper:" + captainId + " properties:" + Simulation._captainsProps[captainId] + " port:" + portId);
                    break;
                }
            }
        }
        UnityEngine.MonoBehaviour.print("TOTAL props=" + Simulation._portsCaptainsProperties.Count + "  port reputation=" + Simulation._portsReputation[portId]);
        // Random.Range(-20, -9) gives -20..-10. deviationStr expresses the loss as a percent of
        // the current reputation before the change coroutine runs. For example, a loss of 15 at
        // reputation 60 shows "25%".
        int reputationChange = UnityEngine.Random.Range(-20, -9);
        int deviationPercent = UnityEngine.Mathf.CeilToInt((-reputationChange) * 100 / Simulation._player_reputation);
        deviationStr = deviationPercent.ToString() + "%";
        str_rep = StartGame.str_rep_decrease;
        Simulation.Functions_inst.StartCoroutine_Auto(Simulation.Functions_inst.playerReputation(reputationChange));
        resultStr = StartGame.str_propFail;
        // The result window is placed at the same fixed layout rect as in the WIN path, before the
        // tab switch makes OnGUI draw it.
        m_bidResultWindowRect = new UnityEngine.Rect(477, 300, 647, 610);
        currentTab = Tab2.PropertyResult;
    }
    /// <summary>
    /// The player wins at the needed bid, which is cast to int here, while the buying screen showed
    /// it rounded up. The player gains 10..20 reputation and the property is registered through
    /// addToProperties with its price, port, rent estimate and file. The previous owner is handled
    /// as in the FAIL path. Money is reduced by bestBid, and the owned-properties counter, kept as
    /// text, is incremented.
    /// </summary>
    public virtual void showBidResults_WIN()
    {
        bestBid = (int)myBid;
        bestBidStr = bestBid.ToString() + StartGame.moneySymbol;
        bestBidPercent = (int)((myBid * 0.5f + Simulation._player_reputation * 0.5f) / 100);
        winnerBidder = StartGame._playerName;
        if (StartGame._player_hero == 1)
        {
            // The player's portrait is chosen by hero: hero 1 uses skippers/9, and any other hero
            // uses skippers/10.
            winnerBidderImg = UnityEngine.Resources.Load("skippers/9") as UnityEngine.Texture2D;
        }
        else
        {
            winnerBidderImg = UnityEngine.Resources.Load("skippers/10") as UnityEngine.Texture2D;
        }
        int reputationChange = UnityEngine.Random.Range(10, 21);
        int deviationPercent = UnityEngine.Mathf.CeilToInt(reputationChange * 100 / Simulation._player_reputation);
        deviationStr = deviationPercent.ToString() + "%";
        str_rep = StartGame.str_rep_increase;
        Simulation.Functions_inst.StartCoroutine_Auto(Simulation.Functions_inst.playerReputation(reputationChange));
        Simulation.Functions_inst.addToProperties(propertyId, bestBid, portId, estimatedRent, propertyFile);
        UnityEngine.Debug.Log("@@ ADDED. Skipper:ME, port:" + portId);
        int i;
        if (captainId == -1)
        {
            if (Simulation._portsReputation[portId] < 10)
            {
                Simulation._portsReputation[portId] = Simulation._portsReputation[portId] + 1;
            }
        }
        else
        {
            Simulation._captainsProps[captainId] = Simulation._captainsProps[captainId] - 1;
            Simulation._captainsRep[captainId] = Simulation.Functions_inst.skipperReputation(captainId, Simulation._captainsRep[captainId], UnityEngine.Random.Range(-10, -4));
            i = 0;
            for (; i < Simulation._portsCaptainsProperties.Count; i++)
            {
                if (Simulation._portsCaptainsProperties[i].x == portId && Simulation._portsCaptainsProperties[i].y == captainId && Simulation._portsCaptainsProperties[i].z == propertyId)
                {
                    Simulation._portsCaptainsProperties.RemoveAt(i);
                    UnityEngine.Debug.Log("@@ REMOVED. Skipper:" + captainId + " properties:" + Simulation._captainsProps[captainId] + " port:" + portId);
                    break;
                }
            }
        }
        // After the purchase, the first record anywhere that belongs to bidder_id1 is removed, not
        // necessarily one in this port. That record's port loses one reputation, with no lower
        // limit. Bidder_id1 loses a property and gets a reputation change of -6..0.
        i = 0;
        for (; i < Simulation._portsCaptainsProperties.Count; i++)
        {
            if (Simulation._portsCaptainsProperties[i].y == bidder_id1)
            {
                UnityEngine.Vector3 removedProperty = Simulation._portsCaptainsProperties[i];
                Simulation._portsReputation[(int)Simulation._portsCaptainsProperties[i].x] = Simulation._portsReputation[(int)Simulation._portsCaptainsProperties[i].x] - 1;
                Simulation._captainsProps[bidder_id1] = Simulation._captainsProps[bidder_id1] - 1;
                Simulation._portsCaptainsProperties.RemoveAt(i);
                Simulation._captainsRep[bidder_id1] = Simulation.Functions_inst.skipperReputation(bidder_id1, Simulation._captainsRep[bidder_id1], UnityEngine.Random.Range(-6, 1));
                UnityEngine.Debug.Log("@@ XTRA-REMOVE. Skipper:" + bidder_id1 + " properties:" + Simulation._captainsProps[bidder_id1] + " port:" + removedProperty.x + "  (" + Simulation._portsReputation[(int)removedProperty.x] + ")");
                break;
            }
        }
        UnityEngine.MonoBehaviour.print("TOTAL props=" + Simulation._portsCaptainsProperties.Count + "  port reputation=" + Simulation._portsReputation[portId]);
        // Money is set through a coroutine to the parsed current amount minus the price paid.
        Simulation.Functions_inst.StartCoroutine_Auto(Simulation.Functions_inst.setMoney(int.Parse(Simulation._player_money) - bestBid));
        int ownedCount = int.Parse(Simulation._ownedProperties)+1;
        Simulation._ownedProperties = ownedCount.ToString();
        // The name shown in the result window is this hero label, replacing the player name set
        // above.
        if (StartGame._player_hero == 1)
        {
            winnerBidder = StartGame.str_Skipper9;
        }
        else
        {
            winnerBidder = StartGame.str_Skipper10;
        }
        resultStr = StartGame.str_propSuccess;
        m_bidResultWindowRect = new UnityEngine.Rect(477, 300, 647, 610);
        currentTab = Tab2.PropertyResult;
    }
    /// <summary>
    /// Draws the result window's contents in window-local coordinates, using the fields the WIN or
    /// FAIL method filled. Pressing OK closes the screen. On every other GUI event, window 0 is
    /// refocused so it stays in front.
    /// </summary>
    public virtual void Tab_Selection()
    {
        UnityEngine.GUI.Label(new UnityEngine.Rect(166, 176, 300, 20), resultStr, "fntWhite");
        UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(414, 148, 90, 90), winnerBidderImg);
        UnityEngine.GUI.Label(new UnityEngine.Rect(163, 242, 150, 20), StartGame.str_BidderName, "fntLightBlue");
        UnityEngine.GUI.Label(new UnityEngine.Rect(163, 285, 150, 20), StartGame.str_buyingPrice, "fntLightBlue");
        UnityEngine.GUI.Label(new UnityEngine.Rect(163, 330, 150, 20), StartGame.str_ActualPrice, "fntLightBlue");
        UnityEngine.GUI.Label(new UnityEngine.Rect(163, 377, 150, 20), str_rep, "fntLightBlue");
        UnityEngine.GUI.Label(new UnityEngine.Rect(277, 255, 200, 20), winnerBidder, "fntValuesWhite");
        UnityEngine.GUI.Label(new UnityEngine.Rect(277, 300, 200, 20), bestBidStr, "fntValuesWhite");
        UnityEngine.GUI.Label(new UnityEngine.Rect(277, 343, 200, 20), actualBidStr, "fntValuesWhite");
        UnityEngine.GUI.Label(new UnityEngine.Rect(277, 390, 200, 20), deviationStr, "fntValuesWhite");
        if (UnityEngine.GUI.Button(new UnityEngine.Rect(270, 452, 103, 103), string.Empty, "bidOK"))
        {
            UnityEngine.AudioSource.PlayClipAtPoint(click, UnityEngine.Vector3.zero);
            this.closeHUD();
        }
        else
        {
            UnityEngine.GUI.FocusWindow(0);
        }
    }
    /// <summary>
    /// Ends the auction screen: currentTab is cleared and the object is deactivated, so Unity stops
    /// calling OnGUI for it until it is active again.
    /// </summary>
    public virtual void closeHUD()
    {
        currentTab = Tab2.None;
        gameObject.active = false;
    }
    public virtual void Main()
    {
    }
}
