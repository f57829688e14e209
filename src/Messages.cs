/// <summary>
/// Shows a scrolling stack of timed messages and runs a timed sequence of help messages. AddMessage
/// appends text with a lifetime of messageTime. Update ages all entries, drops expired ones from
/// the front and runs down the scroll offset. OnGUI draws the remaining entries, each with an icon,
/// fading each one in and out. OnEnable picks the normal or the tutorial help sequence, and
/// OnDisable stops it.
/// </summary>
[System.Serializable]
public class Messages : UnityEngine.MonoBehaviour {
    public bool _tut_phase_1;
    public bool _tut_phase_2;
    public bool _tut_phase_3;
    public bool _tut_phase_4;
    /// <summary>
    /// messages and times are parallel lists: index i of one belongs to index i of the other, so
    /// both must always be added to and removed from together.
    /// </summary>
    private System.Collections.Generic.List<string> messages;
    private System.Collections.Generic.List<float> times;
    private System.Collections.Generic.List<int> heights;
    /// <summary>
    /// This is the scroll offset in seconds. Each AddMessage resets it to scrollTime, and it runs
    /// down to 0, which slides the stack by one line.
    /// </summary>
    private float lastTime;
    public float messageTime;
    public float scrollTime;
    public UnityEngine.Texture2D iconTexture;
    public UnityEngine.GUISkin hudSkin;
    public float ratio_x;
    public float ratio_y;
    private float nativeVerticalResolution;
    private float nativeHorizontalResolution;
    public Messages() {
        messages = new System.Collections.Generic.List<string>();
        times = new System.Collections.Generic.List<float>();
        heights = new System.Collections.Generic.List<int>();
        messageTime = 11f;
        scrollTime = 0.8f;
        nativeVerticalResolution = 1200f;
        nativeHorizontalResolution = 1600f;
    }
    public virtual void OnEnable() {
        UnityEngine.Debug.Log("@@ " + "_player_tutorial_level= " + Simulation._player_tutorial_level);
        if (!Simulation._tutorial_mode) {
            // The sequence is started by name, and OnDisable's StopAllCoroutines ends it. Each
            // step waits 5 seconds first, so the three help messages appear 5, 10 and 15 seconds
            // after enabling.
            this.StartCoroutine("MainController", 5f);
        }
        else {
            // The tutorial sequence shows its first message at once and then one every 5 seconds.
            this.StartCoroutine("TutorialController", 5f);
        }
        // These ratios map the 1600 by 1200 layout used in OnGUI to the actual screen size.
        this.ratio_x = UnityEngine.Screen.width / this.nativeHorizontalResolution;
        this.ratio_y = UnityEngine.Screen.height / this.nativeVerticalResolution;
    }
    public virtual void OnDisable() {
        this.StopAllCoroutines();
    }
    public virtual System.Collections.IEnumerator MainController(float waitTime) {
        yield return new UnityEngine.WaitForSeconds(waitTime);
        Simulation.Functions_inst.Message_Help("1", StartGame.str_tutorial_1);
        yield return new UnityEngine.WaitForSeconds(waitTime);
        Simulation.Functions_inst.Message_Help("5", StartGame.str_tutorial_5);
        yield return new UnityEngine.WaitForSeconds(waitTime);
        Simulation.Functions_inst.Message_Help("2", StartGame.str_tutorial_2);
    }
    public virtual System.Collections.IEnumerator TutorialController(float waitTime) {
        this._tut_phase_1 = true;
        this._tut_phase_2 = true;
        this._tut_phase_3 = true;
        this._tut_phase_4 = true;
        Simulation.Functions_inst.Message_Help_Always(StartGame.str_tutorial_tut1);
        yield return new UnityEngine.WaitForSeconds(waitTime);
        Simulation.Functions_inst.Message_Help_Always(StartGame.str_tutorial_tut2);
        yield return new UnityEngine.WaitForSeconds(waitTime);
        Simulation.Functions_inst.Message_Help_Always(StartGame.str_tutorial_5);
        yield return new UnityEngine.WaitForSeconds(waitTime);
        Simulation.Functions_inst.Message_Help_Always(StartGame.str_tutorial_tut6);
    }
    public virtual void AddMessage(string t) {
        this.messages.Add(t);
        this.times.Add(this.messageTime);
        this.lastTime = this.scrollTime;
    }
    public virtual void Update() {
        if (this.messages.Count == 0) {
            return;
        }
        float d = UnityEngine.Time.deltaTime;
        for (int i = 0; i < this.times.Count; i ++ ) {
            this.times[i] = (this.times[i] - d);
        }
        // Every entry starts with the same lifetime, so entries expire in the order they were
        // added, and removing only from the front is enough.
        while ((this.times.Count > 0 && this.times[0] < 0)) {
            this.times.RemoveAt(0);
            this.messages.RemoveAt(0);
        }
        this.lastTime = (this.lastTime - d);
        if (!(this.lastTime >= 0)) {
            this.lastTime = 0;
        }
    }
    public virtual void OnGUI() {
        if (Pause._IsGamePaused) {
            return;
        }
        int msgCount = this.messages.Count;
        if (msgCount == 0) {
            return;
        }
        UnityEngine.GUI.matrix = UnityEngine.Matrix4x4.TRS(UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity, new UnityEngine.Vector3(this.ratio_x, this.ratio_y, 1));
        UnityEngine.GUI.skin = this.hudSkin;
        int lineHeight = 70;
        // Messages are stacked upward from y = count × 70. With 2 messages and lastTime 0.4 of
        // 0.8, the first line sits at 140 - 35 = 105 and the next at 35. Index 0, the oldest
        // entry, is drawn lowest.
        float y = msgCount * lineHeight - this.lastTime / this.scrollTime * lineHeight;
        UnityEngine.Rect labelPos = new UnityEngine.Rect(10, y, 472, 50);
        UnityEngine.Rect iconPos = new UnityEngine.Rect(0, y - 5, 510, 50);
        for (int i = 0; i < msgCount; i ++ ) {
            string msg = this.messages[i];
            float time = this.times[i];
            // alphaScale is the fraction of lifetime left. Above 0.9 the entry fades in (0.95
            // gives alpha 0.5), below 0.2 it fades out, and otherwise it is opaque. With
            // messageTime at 11, that is 1.1 seconds of fading in and 2.2 seconds of fading out.
            float alphaScale = time / this.messageTime;
            if (alphaScale < 0.2f) {
                float alpha = alphaScale / 0.2f;
                UnityEngine.Color color = UnityEngine.GUI.color;
                color.a = alpha;
                UnityEngine.GUI.color = color;
            }
            else {
                if (alphaScale > 0.9f) {
                    float alpha = 1 - (alphaScale - 0.9f) / 0.1f;
                    UnityEngine.Color color = UnityEngine.GUI.color;
                    color.a = alpha;
                    UnityEngine.GUI.color = color;
                }
                else {
                    float alpha = 1;
                    UnityEngine.Color color = UnityEngine.GUI.color;
                    color.a = alpha;
                    UnityEngine.GUI.color = color;
                }
            }
            UnityEngine.GUI.DrawTexture(iconPos, this.iconTexture, UnityEngine.ScaleMode.ScaleToFit, true);
            iconPos.y -= lineHeight;
            UnityEngine.GUI.Label(labelPos, msg, "fntMessage");
            labelPos.y -= lineHeight;
        }
    }
    public virtual void Main() {
    }
}
