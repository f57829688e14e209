// Issue 7's game menu (Show Menu key, HUD_top's tabs, BID_Other) and the developers' hotkeys (TestAll) through the
// player; then the rules under them: a sale lowers the owned count, no money buys nothing, the key closes any tab.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Every test plays through PlayerRun with its own prefs file, so Continue's save and the next
/// StartOldGame run share a file that no other test uses. Asserts read the output text after a
/// command or the static game state left by the last run.
/// </summary>
public class GameMenuTests
{
    readonly string prefs = Path.Combine(Path.GetTempPath(), "gmenu-" + Guid.NewGuid() + ".prefs");
    const string NewCareer = "mouse maleHero\ntype Skipper\nkey Return\nwait 5\nsend MenuGUI StartNewCareer\nwait 9\nclick bidSkipButton\nwait 1\n";
    /// <summary>
    /// Presses the Show Menu button and gives the menu 2 s to open or close.
    /// </summary>
    const string Menu = "button Show Menu\nwait 2\n";

    string Play(string script) => PlayerRun.Run(NewCareer + script, prefs);

    /// <summary>A new career changed by set and saved (the checkpoint), continued in a new start of the player.</summary>
    string Continue(Action set, string script)
    {
        // The first run only builds a career. set then edits the statics it left behind, and
        // SavePrefs writes them to prefs before a second run continues the saved game and waits 12
        // s for it to load.
        Play("");
        set();
        Simulation.Functions_inst.SavePrefs();
        return PlayerRun.Run("send MenuGUI StartOldGame\nwait 12\n" + script, prefs);
    }

    /// <summary>
    /// LastIndexOf gives the text after the last use of a command. If the command never appears,
    /// Substring(-1) throws and the test fails.
    /// </summary>
    static string After(string output, string command) => output.Substring(output.LastIndexOf("> " + command));
    static string Xz(Vector3 v) => "(" + v.x.ToString("0") + ", " + v.y.ToString("0") + ", " + v.z.ToString("0") + ")";

    [Fact]
    public void Map_ZoomsFocusesOnTheDestinationAndDrags()
    {
        // Key 3 sets destination 23, as Hotkeys_EachRunsItsTest shows. Holding the scroll wheel at
        // 1 for 1 s must bring the map's field of view to 40.
        string o = Play("key 3\nwait 1\n" + Menu + "axis Mouse ScrollWheel 1 1\nwait 3\nclick btnFocus\nwait 3\n");
        Vector3 sign = Simulation.MapSignControl_inst.portSigns[23].transform.position;
        Assert.Contains("flashing PortSign23", o);
        Assert.Contains(" fov 40 ", o);
        // After focusing, the map camera sits at height −346 above port sign 23.
        Assert.Contains("camera (" + sign.x.ToString("0") + ", -346, " + sign.z.ToString("0") + ")", After(o, "click btnFocus"));
        Host.Run(1.5f);   // the end of the hold, then back over the boat's dot
        Transform cam = Simulation._cameraMap.transform;
        // The map camera must end within 2 units of a point 56 above the Mover dot.
        Assert.True(Vector3.Distance(cam.position, GameObject.FindWithTag("Mover").transform.position + new Vector3(0, 56, 0)) < 2);

        // The mouse is pressed for 1 s, one frame lets the press register, and then the pointer
        // moves 400 pixels right.
        Host.PressMouse(0, 1f);
        Host.Step();
        Host.MousePosition += new Vector3(400, 0, 0);
        Vector3 before = cam.localPosition;
        Host.Run(1f);
        float dragged = cam.localPosition.x;
        Assert.True(dragged < before.x - 1);   // against the mouse
        Host.Run(3f);
        Assert.True(Mathf.Abs(cam.localPosition.x) < Mathf.Abs(dragged) * 0.8f);   // eased back after the pause
    }

    [Fact]
    public void Forecast_ShowsTheNextThreeHoursWindAndSky()
    {
        string o = After(Play(Menu + "click 天气\nwait 1\n"), "click 天气");
        for (int k = 1; k <= 3; k++)
        {
            // % 24 wraps past midnight: at hour 22 the rows are 23, 0 and 1.
            int h = (TimeOfDay._TimeOfDay_Hour + k) % 24;
            Assert.Contains("[label] " + h.ToString("00") + ":00", o);
            Assert.Contains("[label] " + TimeOfDay._weatherForecastSpeed[h] + StartGame.str_knots, o);
        }
        Assert.Contains("[label] " + StartGame.str_Day + Simulation._dayNum + "  " + TimeOfDay._TimeOfDay_text, o);
    }

    [Fact]
    public void Ranking_ListsCaptainsAndPlayerByReputation()
    {
        string o = After(Play(Menu + "click 排名\nwait 1\n"), "click 排名");
        // Nine captains plus the player, shown as str_Skipper9, sorted by reputation from high to
        // low. OrderByDescending keeps equal reputations in their list order.
        var rows = Enumerable.Range(0, 9).Select(i => (name: Simulation._captains[i].ToString(), rep: Simulation._captainsRep[i]))
            .Append((name: StartGame.str_Skipper9, rep: Simulation._player_reputation)).OrderByDescending(r => r.rep).ToList();
        int at = 0;
        foreach (var r in rows)
        {
            // Each search starts at the previous match, so every row must appear after the one
            // before it. The name line must be followed directly by the indented reputation line.
            at = o.IndexOf("[label] " + r.name + "\n  [label] " + r.rep + "\n", at);
            Assert.True(at > 0, r.name);
        }
    }

    [Fact]
    public void Skippers_ShowOwnedShareAndMarkTheirPropertiesOnTheMap()
    {
        string o = After(Play(Menu + "click 不地产拥有者\nwait 1\nclick SkipperWindowSelect\nwait 1\n"), "click 不地产拥有者");
        // The top captain is the first index holding the highest reputation.
        int top = Array.IndexOf(Simulation._captainsRep, Simulation._captainsRep.Max());
        var ports = Simulation._portsCaptainsProperties.Where(p => p.y == top).Select(p => (int)p.x).ToList();
        // Integer percent of all properties: for example 3 of 10 gives 30%.
        Assert.Contains("[label] " + ports.Count * 100 / Simulation._portsCaptainsProperties.Count + "%", o);
        Assert.Contains("stats camera on", o);
        Assert.Contains(" markers " + ports.Count + " ", After(o, "click SkipperWindowSelect"));
        var marks = ((MeshRenderer[])UnityEngine.Object.FindObjectsOfType(typeof(MeshRenderer))).Where(r => r.name.StartsWith("PropertySign")).ToList();
        foreach (int port in ports)
        {
            Vector3 sign = Simulation.MapSignControl_inst.portSigns[port].transform.position;
            // Each marker sits at height −405, straight below its port's sign.
            Assert.Contains(marks, m => m.transform.position == new Vector3(sign.x, -405, sign.z));
        }
    }

    [Fact]
    public void Sell_APropertyThenABoat()
    {
        // The button text is written with its line breaks as " / ", the way the output prints it.
        string sell = "click " + StartGame.str_sellNow.Replace("\n", " / ") + "\nwait 3\n";
        string o = Continue(() =>
        {
            // A property bought for 1000 and a boat bought for 9000 are added before saving, so
            // the Sell tab lists both. The first sell click sells the property and the second
            // sells the boat.
            Simulation.Functions_inst.addToProperties(0, 1000, 3, 0, 1);
            Simulation._boatOwnedNames.Insert(0, "SAILBOAT-1"); Simulation._boatOwnedBuyPrices.Insert(0, 9000);
            Simulation._boatOwnedCosts.Insert(0, 2); Simulation._boatOwnedTypes.Insert(0, "SAILBOAT-1");
        }, Menu + "click 出售\nwait 1\n" + sell + sell + Menu);
        Assert.Contains("[texture] soldTex", o);
        Assert.Contains("[label] " + StartGame.str_noProperties, o);
        Assert.Equal("0", Simulation._ownedProperties);
        Assert.Single(Simulation._boatOwnedNames);
        // 4000 start + 600 (60% of 1000) + the price calculateBoatPriceForSale gives for costs 2
        // and price 9000.
        Assert.Equal((4000 + 600 + Simulation.Functions_inst.calculateBoatPriceForSale(2, 9000)).ToString(), Simulation._player_money);
        // The menu opened after the sales shows the money, then "0/0", then 0.
        Assert.Contains("[label] " + Simulation._player_money + "\n[label] 0/0\n[label] 0\n", After(o, "button Show Menu"));
    }

    [Fact]
    public void Expenses_RepairAndRefillGearLiferingsFilm()
    {
        string buy = "click " + StartGame.str_buyNow.Replace("\n", " / ") + "\nwait 3\n";
        string o = Continue(() =>
        {
            Simulation._player_damage = -300; Simulation._divingGear = 100; Simulation._liferings = 5; Simulation._cameraFilm = 6;
        }, Menu + "click 花费\nwait 1\nclick " + StartGame.str_fixNow.Replace("\n", " / ") + "\nwait 3\n" + buy + buy + buy);
        Assert.Contains("[label] 45%\n  [label] 810¢", o);   // 247 of 547 damaged
        Assert.Contains("[texture] fixedTex", o);
        Assert.Contains("[texture] boughtTex", o);
        // 810 for the repair, 500 air at 2, 10 liferings at 40, and 12 films at 30.
        Assert.Equal(4000 - 810 - 500 * 2 - 10 * 40 - 12 * 30, int.Parse(Simulation._player_money));
        // The repair brings damage back to −547, and the three buys fill up to 600, 15 and 18.
        Assert.Equal((-547, 600, 15, 18), (Simulation._player_damage, Simulation._divingGear, Simulation._liferings, Simulation._cameraFilm));
    }

    [Fact]
    public void TreasureHotkeys_OfferThenTabInTreasureModeThenDive()
    {
        // Key 1 makes an offer that is accepted. The property tab is then opened in treasure mode,
        // the menu closed, and key 2 starts the dive.
        string o = Play("key 1\nwait 1\nclick bidAcceptButton\nwait 1\n" + Menu + "click 财产\nwait 1\n" + Menu + "key 2\nwait 1\n");
        Assert.Contains("[window] <bgTreasure>", After(o, "key 1"));
        Assert.Contains("| diving", After(o, "key 2"));
        Assert.True(Simulation._mode_treasure);
        // This is the output from the property-tab click up to the last menu press, so it covers
        // only that tab.
        string tab = o.Substring(o.IndexOf("> click 财产"), o.LastIndexOf("> button Show Menu") - o.IndexOf("> click 财产"));
        Assert.Contains("[window] <bgTreasure>", tab);
        Assert.DoesNotContain("<bidAcceptButton>", tab);
    }

    [Fact]
    public void Hotkeys_EachRunsItsTest()
    {
        // Keys 3 to 8 and 0 each run with 1 s after them, and key 9 with 2 s.
        string o = Play(string.Concat("3456780".Select(k => "key " + k + "\nwait 1\n")) + "key 9\nwait 2\n");
        Assert.Contains("menu: boat moved to (890, 0, 3350)", After(o, "key 3"));
        Assert.Contains("dest 23", After(o, "key 3"));
        Assert.Contains("menu: boat moved to (1573, 0, 660)", After(o, "key 4"));
        // Keys 4 to 7 all head for port 2 with MissionArea1, each with its own mission number.
        foreach (var (key, mission) in new[] { ("4", 0), ("5", 2), ("6", 1), ("7", 3) })
            Assert.Contains("dest 2 MissionArea1 mission " + mission + "\n", After(o, "key " + key));
        Assert.Contains("menu: boat moved to (1100, 0, 280)", After(o, "key 8"));
        Assert.Contains("[label] " + StartGame.c_str11.Replace("\n", " / "), After(o, "key 0"));
        Assert.DoesNotContain("[label] 4000\n", After(o, "key 9"));   // sunk: towed to a yard at a cost
    }

    [Fact]
    public void Sale_LowersTheOwnedCountByOne_AtTheStoredPrice()
    {
        Play("");
        BID_Other other = Simulation.BIDOther_inst;
        Simulation.Functions_inst.addToProperties(0, 1000, 3, 500, 1);
        Simulation.Functions_inst.addToProperties(2, 2000, 7, 1500, 3);
        // The second property's sale price is set to 1500 so the expected money is known, and the
        // count is set to "2".
        Simulation._ownedSalePrices[1] = 1500;
        Simulation._ownedProperties = "2";
        other.gameObject.active = true;
        other.showSelling();
        int rep = Simulation._player_reputation, money = int.Parse(Simulation._player_money);
        other.StartCoroutine(other.sellProperty(1));
        // 2.5 s lets the sale coroutine finish.
        Host.Run(2.5f);
        Assert.Equal("1", Simulation._ownedProperties);
        Assert.Equal(money + 1500, int.Parse(Simulation._player_money));
        // the five owned lists stay parallel (the Sell tab filled the unsold one's price: 60% of 1000)
        Assert.Equal(new[] { 0, 1000, 3, 600, 1 }, Simulation._ownedPropertyIds.Concat(Simulation._ownedBuyPrices).Concat(Simulation._ownedPortIds)
            .Concat(Simulation._ownedSalePrices).Concat(Simulation._ownedFileIds));
        // Selling property id 2 leaves no similar property of that id.
        Assert.Equal(0, Simulation._propertiesSimilarOwned[2]);
        Assert.True(Simulation._player_reputation < rep);
    }

    [Fact]
    public void Expenses_NoMoneyBuysNothing_ShortMoneyBuysThePartItPays()
    {
        Play("");
        BID_Other other = Simulation.BIDOther_inst;
        other.gameObject.active = true;
        Simulation._player_damage = -300; Simulation._divingGear = 100; Simulation._liferings = 5; Simulation._cameraFilm = 6;
        Simulation._player_money = "0";
        other.showExpenses();
        // All four buys start together with no money.
        foreach (IEnumerator buy in new[] { other.fixDamage(), other.buyGear(), other.buyLiferings(), other.buyCamera() }) other.StartCoroutine(buy);
        Host.Run(0.5f);
        Assert.Equal((-300, 100, 5, 6, "0"), (Simulation._player_damage, Simulation._divingGear, Simulation._liferings, Simulation._cameraFilm, Simulation._player_money));
        // No bought or repaired stamp may be drawn when nothing was paid.
        Assert.DoesNotContain(Host.GuiLines, l => l.Contains("boughtTex") || l.Contains("fixedTex"));

        // Each buy gets 100 money and must spend all of it on as much as it pays for.
        var parts = new (Func<IEnumerator> buy, Func<int> now, int want)[]
        {
            (other.fixDamage, () => Simulation._player_damage, -310),   // 10 a damage point
            (other.buyGear, () => Simulation._divingGear, 150),          // 2 a unit of air
            (other.buyLiferings, () => Simulation._liferings, 7),        // 40 a lifering
            (other.buyCamera, () => Simulation._cameraFilm, 9),          // 30 a film
        };
        foreach (var p in parts)
        {
            Simulation._player_money = "100";
            // The tab is shown again before each buy, with the new money amount.
            other.showExpenses();
            other.StartCoroutine(p.buy());
            Host.Run(2.5f);
            Assert.Equal((p.want, "0"), (p.now(), Simulation._player_money));
        }
    }

    [Fact]
    public void Expenses_ASecondBuyDuringTheStampSpendsTheMoneyLeft()
    {
        string buy = "click " + StartGame.str_buyNow.Replace("\n", " / ") + "\nwait 0.5\n";
        // Air is already full. The second buy click comes 0.5 s after the first, while the first
        // buy's stamp is still shown.
        Continue(() => { Simulation._player_money = "300"; Simulation._divingGear = 600; Simulation._liferings = 10; Simulation._cameraFilm = 12; },
            Menu + "click 花费\nwait 1\n" + buy + buy + "wait 3\n");
        // 5 liferings for 200, then the 100 left buys 3 films of 6
        Assert.Equal((15, 15, "0"), (Simulation._liferings, Simulation._cameraFilm, Simulation._player_money));
    }

    [Fact]
    public void Skippers_ShareWhenNobodyOwnsAProperty()
    {
        string o = Continue(() => { Simulation._portsCaptainsProperties.Clear(); Array.Clear(Simulation._captainsProps, 0, 9); },
            Menu + "click 不地产拥有者\nwait 1\n");
        Assert.DoesNotContain("Exception", o);
        // All ten shares are zero when nobody owns a property.
        Assert.Equal(new int[10], Simulation.BIDOther_inst.percentOwned);
        Assert.Contains("[label] 0%", After(o, "click 不地产拥有者"));
    }

    [Fact]
    public void MenuKey_ShutsTheOpenPanel_MapOrSkippers()
    {
        string o = Play("key 3\nwait 1\n" + Menu + "click btnFocus\nwait 0.5\n" + Menu + Menu
            + "click 不地产拥有者\nwait 1\nclick SkipperWindowSelect\nwait 1\n" + Menu);
        // keys[k] is the output after the k-th menu press. keys[0] is what came before the first
        // press.
        string[] keys = o.Split("> button Show Menu");
        // The second press shut the map: the map is off and the first tab is marked 2.
        Assert.Contains("menu: tabs 21111111 | map off | dest 23\n", keys[2]);
        Assert.Contains(" markers ", keys[3]);
        // The fourth press shut the skippers tab and left no property markers.
        Assert.Contains("menu: tabs 11121111 | map off | dest 23\n", keys[4]);   // no markers, no stats camera
        BID_Other other = Simulation.BIDOther_inst;
        // Map focus is off, the boat's Map is disabled, and no tab is open.
        Assert.Equal((false, false, Tab3.None), (BID_Other.mapFocus, Simulation._boat.GetComponent<Map>().enabled, other.currentTab));
        Assert.Same(other.cursorImagePoint, Cursor.cursorImage);
        // The menu panel is inactive again.
        Assert.False(other.gameObject.activeSelf);
    }
}
