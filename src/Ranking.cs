/*
 * Shows a timed on-screen pop-up about a captain's reputation change: a portrait, a name, a signed
 * percentage, an up or down arrow and a place in the reputation ranking. In Start, a repeating
 * check begins that calls suggestRank every fifth interval when no blocking game state holds;
 * showMyRank does the same job for the player's own skipper. Both fill the shared display fields,
 * start sortRanking to work out the rank, wait one second and then start showPopUp if no pop-up is
 * showing. showPopUp fades alpha in and out through FadeOnGUIAlpha, and OnGUI draws whatever the
 * fields hold while show is true.
 */
using System;

using Boo.Lang.Runtime;

using System.Collections.Generic;

[Serializable]
public class Ranking : UnityEngine.MonoBehaviour
{
    public UnityEngine.GUISkin hudSkin;
    public UnityEngine.Texture2D rankPopUp;
    public UnityEngine.Texture2D b_up;
    public UnityEngine.Texture2D b_down;
    /// <summary>
    /// Seconds between the runs of rankingCheck.
    /// </summary>
    public float periodicalTime = 26;
    /// <summary>
    /// True from the moment a pop-up is started until its fade-out ends; it blocks a second pop-up
    /// from starting on top of it.
    /// </summary>
    bool show;
    float alpha;
    /// <summary>
    /// 0 draws no arrow, 1 draws b_down and 2 draws b_up.
    /// </summary>
    int indicator;
    List<string> rankNamesArray;
    List<int> rankRepArray;
    UnityEngine.Texture2D skipperImg;
    string name_str;
    string percent_str;
    string rank_str;
    float ratio_x;
    float ratio_y;
    /// <summary>
    /// Reference resolution used for all the pixel rectangles in OnGUI.
    /// </summary>
    private float nativeVerticalResolution = 1200f;
    private float nativeHorizontalResolution = 1600f;
    public virtual void Start()
    {
        // Worked once here, so a 1920x1080 screen gives ratio_x 1.2 and ratio_y 0.9.
        ratio_x = UnityEngine.Screen.width / nativeHorizontalResolution;
        ratio_y = UnityEngine.Screen.height / nativeVerticalResolution;
        show = false;
        // Started by name, so StopCoroutine can also end it by name; OnDisable stops it along with
        // every other coroutine of this behaviour.
        StartCoroutine("rankingCheck", periodicalTime);
    }
    
    public virtual void OnDisable()
    {
        StopAllCoroutines();
    }
    
    public virtual void OnGUI()
    {
        // Scales the 1600x1200 layout to the real screen, so the fixed rectangles below land in
        // the same relative place at any resolution.
        UnityEngine.GUI.matrix = UnityEngine.Matrix4x4.TRS(UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity, new UnityEngine.Vector3(ratio_x, ratio_y, 1));
        UnityEngine.GUI.skin = hudSkin;
        if (show)
        {
            // alpha is changed over time by FadeOnGUIAlpha, and this tint applies it to every
            // element drawn after it.
            UnityEngine.GUI.color = new UnityEngine.Color(1, 1, 1, alpha);
            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(1289, 132, 310, 96), rankPopUp);
            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(1280, 77, 146, 146), skipperImg);
            UnityEngine.GUI.Label(new UnityEngine.Rect(1410, 138, 190, 30), name_str, "fntWhiteLeft");
            UnityEngine.GUI.Label(new UnityEngine.Rect(1435, 180, 120, 40), percent_str, "fntWhiteBoldCenter");
            UnityEngine.GUI.Label(new UnityEngine.Rect(1510, 180, 120, 40), rank_str, "fntWhiteBoldCenter");
            if (indicator == 1)
            {
                UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(1413, 175, 45, 45), b_down);
            }
            else
            {
                if (indicator == 2)
                {
                    UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(1413, 175, 45, 45), b_up);
                }
            }
        }
    }
    
    /// <summary>
    /// Builds the pop-up for the player's own skipper by comparing the current reputation with the
    /// stored old value at index 9 of Simulation._old_captains.
    /// </summary>
    public virtual System.Collections.IEnumerator showMyRank()
    {
        if (Simulation._mode_preview)
        {
            yield break;
        }
        string skipper = null;
        if (StartGame._player_hero == 1)
        {
            name_str = StartGame.str_Skipper9;
            skipper = "skippers/9";
        }
        else
        {
            name_str = StartGame.str_Skipper10;
            skipper = "skippers/10";
        }
        int extra = default(int);
        int deviation = 0;
        if (Simulation._old_captains[9] < Simulation._player_reputation)
        {
            indicator = 2;
            extra = Simulation._player_reputation - Simulation._old_captains[9];
            // The division is done in integers before the float cast, so the percentage is cut
            // down rather than rounded. For example, old 80 and current 100 give 20*100/100 = 20,
            // shown as "+20%".
            deviation = (int)UnityEngine.Mathf.Round((float)(UnityEngine.Mathf.Abs(extra) * 100 / Simulation._player_reputation));
            // Any change smaller than one percent still shows as 1, and a change bigger than the
            // current reputation is capped at 100.
            if (deviation == 0)
            {
                deviation = 1;
            }
            if (deviation > 100)
            {
                deviation = 100;
            }
            percent_str = RuntimeServices.op_Addition(RuntimeServices.op_Addition("+", deviation.ToString()), "%");
            skipperImg = UnityEngine.Resources.Load(skipper) as UnityEngine.Texture2D;
            StartCoroutine(sortRanking(name_str));
        }
        if (Simulation._old_captains[9] > Simulation._player_reputation)
        {
            indicator = 1;
            extra = Simulation._player_reputation - Simulation._old_captains[9];
            deviation = (int)UnityEngine.Mathf.Round((float)(UnityEngine.Mathf.Abs(extra) * 100 / Simulation._player_reputation));
            if (deviation == 0)
            {
                deviation = 1;
            }
            if (deviation > 100)
            {
                deviation = 100;
            }
            percent_str = RuntimeServices.op_Addition(RuntimeServices.op_Addition("-", deviation.ToString()), "%");
            skipperImg = UnityEngine.Resources.Load(skipper) as UnityEngine.Texture2D;
            StartCoroutine(sortRanking(name_str));
        }
        // The one-second wait gives sortRanking frames to fill rank_str before the pop-up appears.
        yield return new UnityEngine.WaitForSeconds(1);
        if (!show)
        {
            show = true;
            StartCoroutine(showPopUp());
        }
    }
    
    public virtual System.Collections.IEnumerator rankingCheck(float waittime)
    {
        int count = 0;
        while (true)
        {
            yield return new UnityEngine.WaitForSeconds(waittime);
            // count only goes back to zero after suggestRank has been started. While any of the
            // blocking checks below holds, every later interval tries again.
            count++;
            if (count > 4)
            {
                // Only a negative _player_damage lets the check through.
                if (Simulation._player_damage >= 0)
                {
                    continue;
                }
                if (Simulation._mode_port)
                {
                    continue;
                }
                if (Simulation._mode_preview)
                {
                    continue;
                }
                if (Simulation._tutorial_mode)
                {
                    continue;
                }
                count = 0;
                StartCoroutine(suggestRank());
            }
        }
    }
    
    /// <summary>
    /// Picks a captain whose reputation has changed since the stored old value and fills the pop-up
    /// fields for that captain.
    /// </summary>
    public virtual System.Collections.IEnumerator suggestRank()
    {
        int captainIndex = default(int);
        int extra = default(int);
        int deviation = 0;
        string skipper = null;
        indicator = 0;
        // The search starts at a random captain and looks at no more than 8 in a row, wrapping
        // around. With 10 captains and a start of 7, it checks 7, 8, 9, 0, 1, 2, 3 and 4.
        captainIndex = UnityEngine.Random.Range(0, Simulation._captainsRep.Length);
        int times = 0;
        while (indicator == 0 & times < 8)
        {
            if (Simulation._old_captains[captainIndex] < Simulation._captainsRep[captainIndex])
            {
                indicator = 2;
                object captain = Simulation._captains[captainIndex];
                name_str = captain is string ? (string)captain : (string)RuntimeServices.Coerce(captain, typeof(string));
                extra = Simulation._captainsRep[captainIndex] - Simulation._old_captains[captainIndex];
                // Same percentage rule as showMyRank. For example, old 1000 and current 1001 give
                // 100/1001 = 0, which becomes "+1%".
                deviation = (int)UnityEngine.Mathf.Round((float)(UnityEngine.Mathf.Abs(extra) * 100 / Simulation._captainsRep[captainIndex]));
                if (deviation == 0)
                {
                    deviation = 1;
                }
                if (deviation > 100)
                {
                    deviation = 100;
                }
                percent_str = RuntimeServices.op_Addition(RuntimeServices.op_Addition("+", deviation.ToString()), "%");
                // Builds a resource path from the index, such as "skippers/3" for captain 3.
                skipper = RuntimeServices.op_Addition("skippers/", captainIndex);
                skipperImg = UnityEngine.Resources.Load(skipper) as UnityEngine.Texture2D;
                StartCoroutine(sortRanking(name_str));
                break;
            }
            if (Simulation._old_captains[captainIndex] > Simulation._captainsRep[captainIndex])
            {
                indicator = 1;
                object captain = Simulation._captains[captainIndex];
                name_str = captain is string ? (string)captain : (string)RuntimeServices.Coerce(captain, typeof(string));
                extra = Simulation._captainsRep[captainIndex] - Simulation._old_captains[captainIndex];
                // A drop bigger than the current value is capped. Old 300 and current 100 give
                // 200*100/100 = 200, which is shown as "-100%".
                deviation = (int)UnityEngine.Mathf.Round((float)(UnityEngine.Mathf.Abs(extra) * 100 / Simulation._captainsRep[captainIndex]));
                if (deviation == 0)
                {
                    deviation = 1;
                }
                if (deviation > 100)
                {
                    deviation = 100;
                }
                percent_str = RuntimeServices.op_Addition(RuntimeServices.op_Addition("-", deviation.ToString()), "%");
                skipper = RuntimeServices.op_Addition("skippers/", captainIndex);
                skipperImg = UnityEngine.Resources.Load(skipper) as UnityEngine.Texture2D;
                StartCoroutine(sortRanking(name_str));
                break;
            }
            times++;
            captainIndex++;
            if (captainIndex == Simulation._captainsRep.Length)
            {
                captainIndex = 0;
            }
        }
        yield return new UnityEngine.WaitForSeconds(1);
        // If no changed captain was found among those checked, indicator stays 0 and no pop-up
        // starts.
        if (indicator != 0 && !show)
        {
            show = true;
            StartCoroutine(showPopUp());
        }
    }
    
    /// <summary>
    /// Fades in over 1 second, holds for 2.5 seconds and fades out over 2 seconds, about 5.5
    /// seconds in all. Only then does it clear show, so a new pop-up can start.
    /// </summary>
    public virtual System.Collections.IEnumerator showPopUp()
    {
        yield return StartCoroutine(FadeOnGUIAlpha(1, Fade.In));
        yield return new UnityEngine.WaitForSeconds(2.5f);
        yield return StartCoroutine(FadeOnGUIAlpha(2, Fade.Out));
        show = false;
    }
    
    /// <summary>
    /// Ranks every captain plus the player by reputation and stores the 1-based place of the named
    /// entry in rank_str.
    /// </summary>
    public virtual System.Collections.IEnumerator sortRanking(string name)
    {
        int pp = default(int);
        string cNames = null;
        int cReps = default(int);
        int rank = default(int);
        // Cleared first, so the rank label stays blank until the sort has finished.
        rank_str = string.Empty;
        rankNamesArray = new List<string>();
        for (pp = 0; pp < Simulation._captains.length; pp++)
        {
            // The names and reputations are two parallel lists paired by index, with the player's
            // entry added last to each list. Both Simulation arrays must list the captains in the
            // same order.
            rankNamesArray.Add(((object)Simulation._captains[pp]).ToString());
        }
        if (StartGame._player_hero == 1)
        {
            rankNamesArray.Add(StartGame.str_Skipper9);
        }
        else
        {
            rankNamesArray.Add(StartGame.str_Skipper10);
        }
        rankRepArray = new List<int>();
        for (pp = 0; pp < Simulation._captainsRep.Length; pp++)
        {
            rankRepArray.Add(Simulation._captainsRep[pp]);
        }
        rankRepArray.Add(Simulation._player_reputation);
        // A bubble sort in descending order that yields after each comparison, so it is spread
        // over frames. For 11 entries it takes 11*10 = 110 frames.
        for (pp = 0; pp < rankRepArray.Count; pp++)
        {
            for (int cc = 0; cc < rankRepArray.Count - 1; cc++)
            {
                // Only a strict less-than swaps entries, so captains with equal reputation keep
                // their order. A name is matched to its first place in the list.
                if (rankRepArray[cc] < rankRepArray[cc + 1])
                {
                    cNames = rankNamesArray[cc + 1];
                    rankNamesArray[cc + 1] = rankNamesArray[cc];
                    rankNamesArray[cc] = cNames;
                    cReps = rankRepArray[cc + 1];
                    rankRepArray[cc + 1] = rankRepArray[cc];
                    rankRepArray[cc] = cReps;
                }
                yield return null;
            }
        }
        for (pp = 0; pp < rankRepArray.Count; pp++)
        {
            if (rankNamesArray[pp] == name)
            {
                rank = pp + 1;
                rank_str = rank.ToString();
                break;
            }
        }
    }
    
    /// <summary>
    /// Moves alpha from start to end over about timer seconds, one step per frame.
    /// </summary>
    public virtual System.Collections.IEnumerator FadeOnGUIAlpha(float timer, Fade fadeType)
    {
        float start = (fadeType == Fade.In) ? 0 : 1;
        float end = (fadeType == Fade.In) ? 1 : 0;
        float i = 0.0f;
        // i grows by deltaTime/timer each frame. Mathf.Lerp clamps its factor to 1, so the last
        // frame sets alpha exactly to end even if i goes past 1.
        float step = 1.0f / timer;
        while (i < 1.0f)
        {
            i += step * UnityEngine.Time.deltaTime;
            alpha = UnityEngine.Mathf.Lerp(start, end, i);
            yield return null;
        }
    }
    
    public virtual void Main()
    {
    }
}
