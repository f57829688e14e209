/// <summary>
/// Runs a diving session and draws its HUD. OnEnable returns at once when there is no boat;
/// otherwise it places the swim group beside the boat, spawns the chosen hero into it, switches
/// cameras, and starts two coroutines that run while Simulation._mode_dive is true. KeepTrack
/// refreshes the compass angle to the treasure and the depth text, and oxygeneReserves spends
/// diving gear in 50-unit steps. OnGUI draws a rotated compass, the oxygen gauge image selected by
/// oxygene_ind, and the depth. When oxygen runs out, the swimmer is stopped and sent back to the
/// boat.
/// </summary>
[System.Serializable]
public class Dive : UnityEngine.MonoBehaviour {
    public UnityEngine.GUISkin hudSkin;
    public UnityEngine.AudioClip bloop;
    public UnityEngine.Texture diveBG;
    /// <summary>
    /// Gauge images are indexed by oxygene_ind, so the array needs an entry for the highest index
    /// reached, which is CeilToInt(_divingGear / 50) - 1 at the start of a dive.
    /// </summary>
    public UnityEngine.Texture[] oxygene;
    public int oxygene_ind;
    private float angle_to_destination;
    private string swim_depth;
    private int oxygene_secs;
    private bool breathless;
    private UnityEngine.GameObject swimGroup;
    private UnityEngine.AudioSource breathing;
    private UnityEngine.Matrix4x4 matrixBackup;
    private float guiRatio;
    private float pos_x;
    private float pos_y;
    private float mapWidth;
    private float map_pivot_x;
    private float map_pivot_y;
    private float ox_x;
    private float ox_y;
    private float oxWidth;
    private float ox_depth_x;
    private float ox_depth_y;
    private float ox_depth_width;
    private float ox_depth_height;
    public Dive() {
    }
    public virtual void Start() {
        // All HUD coordinates are measured in a layout 3792 pixels wide, scaled by screen width,
        // and offset from the bottom-right corner. On a screen 1896 pixels wide, guiRatio is 0.5,
        // so the compass is 235 pixels square and its left edge sits 317 pixels from the right.
        this.guiRatio = (UnityEngine.Screen.width * 1f) / 3792;
        this.pos_x = ((float) UnityEngine.Screen.width) - (634 * this.guiRatio);
        this.pos_y = ((float) UnityEngine.Screen.height) - (596 * this.guiRatio);
        this.mapWidth = 470 * this.guiRatio;
        this.map_pivot_x = ((float) UnityEngine.Screen.width) - (401 * this.guiRatio);
        this.map_pivot_y = ((float) UnityEngine.Screen.height) - (361 * this.guiRatio);
        this.ox_x = ((float) UnityEngine.Screen.width) - (579 * this.guiRatio);
        this.ox_y = ((float) UnityEngine.Screen.height) - (541 * this.guiRatio);
        this.oxWidth = 356 * this.guiRatio;
        this.ox_depth_x = ((float) UnityEngine.Screen.width) - (460 * this.guiRatio);
        this.ox_depth_y = ((float) UnityEngine.Screen.height) - (400 * this.guiRatio);
        this.ox_depth_width = 115 * this.guiRatio;
        this.ox_depth_height = 50 * this.guiRatio;
    }
    public virtual void OnGUI() {
        if (Pause._IsGamePaused) {
            return;
        }
        UnityEngine.GUI.depth = - 1;
        UnityEngine.GUI.skin = this.hudSkin;
        if (Swim_Bounds.bounds_reached) {
            UnityEngine.GUI.Label(new UnityEngine.Rect((UnityEngine.Screen.width * 0.5f) - 250, UnityEngine.Screen.height * 0.9f, 500, 30), StartGame.str_BoundsReached, "fntWhiteCenter");
        }
        // The rotation is applied to GUI.matrix only around the compass drawing, and the saved
        // matrix is then restored, so the gauge and the depth label stay upright.
        this.matrixBackup = UnityEngine.GUI.matrix;
        UnityEngine.GUIUtility.RotateAroundPivot(this.angle_to_destination, new UnityEngine.Vector2(this.map_pivot_x, this.map_pivot_y));
        UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(this.pos_x, this.pos_y, this.mapWidth, this.mapWidth), this.diveBG);
        UnityEngine.GUI.matrix = this.matrixBackup;
        if (this.oxygene_ind >= 0) {
            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(this.ox_x, this.ox_y, this.oxWidth, this.oxWidth), this.oxygene[this.oxygene_ind]);
        }
        UnityEngine.GUI.Label(new UnityEngine.Rect(this.ox_depth_x, this.ox_depth_y, this.ox_depth_width, this.ox_depth_height), this.swim_depth, "fntDigitCenter20");
    }
    public virtual void OnEnable() {
        if (Simulation._boat == null) {
            return;
        }
        this.breathing = Simulation._swimGroup.GetComponent<UnityEngine.AudioSource>();
        this.breathing.enabled = true;
        this.setSwimmerPosition();
        this.spawnPlayerRandom();
        // Both coroutines loop only while _mode_dive is true, so that flag must already be set
        // when this component is enabled, or they end at once.
        this.StartCoroutine_Auto(this.oxygeneReserves(1f));
        this.StartCoroutine_Auto(this.KeepTrack(0.5f));
        UnityEngine.Debug.Log("@@" + UnityEngine.Time.time + " Diving...");
        Simulation.Functions_inst.Message_Help_Always(StartGame.str_tutorial_AlwaysA);
        Simulation.Functions_inst.Message_Help("o", StartGame.str_tutorial_O);
    }
    public virtual void setSwimmerPosition() {
        // The swim group starts at height -4 and 7 units behind the boat on z; spawnPlayerRandom
        // later puts the camera 15 units behind at height 0.
        Simulation._swimGroup.transform.position = new UnityEngine.Vector3(Simulation._boat.transform.position.x, - 4, Simulation._boat.transform.position.z - 7);
    }
    public virtual void spawnPlayerRandom() {
        // A _player_hero value of 1 loads the male hero; any other value loads the female hero,
        // with its breathing pitch raised to 1.6.
        if (StartGame._player_hero == 1) {
            Simulation._swimmer = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("hero/maleHero"), Simulation._swimGroup.transform.position, Simulation._swimGroup.transform.rotation) as UnityEngine.GameObject;
            this.breathing.pitch = 1f;
        }
        else {
            Simulation._swimmer = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("hero/femaleHero"), Simulation._swimGroup.transform.position, Simulation._swimGroup.transform.rotation) as UnityEngine.GameObject;
            this.breathing.pitch = 1.6f;
        }
        Simulation._swimmer.transform.parent = Simulation._swimGroup.transform;
        Simulation._swimmer.GetComponent<HeroAnimation>().enabled = false;
        Simulation._swimmer.GetComponent<HeroDiving>().enabled = true;
        Simulation._swimGroup.GetComponent<Swim>().enabled = true;
        Simulation._camera.transform.position = new UnityEngine.Vector3(Simulation._boat.transform.position.x, 0, Simulation._boat.transform.position.z - 15);
        if (!Simulation._caustics.active) {
            Simulation._caustics.active = true;
        }
        Simulation.activateCamera(4);
        Cameras.SelectCamera(9);
        CameraSwim.target = Simulation._swimGroup.transform;
        Simulation.Performance_inst.StartCoroutine_Auto(Simulation.Performance_inst.PerformanceTweaks());
    }
    public virtual System.Collections.IEnumerator KeepTrack(float waitTime) {
        while (Simulation._mode_dive) {
            yield return new UnityEngine.WaitForSeconds(waitTime);
            // The target's stored x and y are used as world x and z at the swimmer's own height,
            // so the bearing is purely horizontal. Atan2(x, z) on the local point gives the angle
            // from the swimmer's forward axis, converted from radians to degrees: a target
            // straight ahead gives 0, and one directly to the right gives 90.
            UnityEngine.Vector3 localTarget = Simulation._swimGroup.transform.InverseTransformPoint(Simulation._targetTreasure.x, Simulation._swimGroup.transform.position.y, Simulation._targetTreasure.y);
            this.angle_to_destination = UnityEngine.Mathf.Atan2(localTarget.x, localTarget.z) * 57.29578f;
            // The depth text is the negated world y rounded to whole units, so a y of -12.4 shows
            // 12.
            this.swim_depth = (Simulation._swimmer.transform.position.y * - 1).ToString("f0");
        }
    }
    public virtual System.Collections.IEnumerator oxygeneReserves(float waitTime) {
        // Each gauge step stands for 50 units of gear. For example, 120 units gives CeilToInt(2.4)
        // - 1 = 2 and a breathing volume of 3.5 / 2 = 1.75; the volume grows louder as the index
        // falls.
        this.oxygene_ind = UnityEngine.Mathf.CeilToInt(Simulation._divingGear / 50f) - 1;
        this.oxygene_secs = 50;
        this.breathing.volume = 3.5f / (this.oxygene_ind * 1f);
        this.breathless = false;
        while (Simulation._mode_dive) {
            yield return new UnityEngine.WaitForSeconds(waitTime);
            // oxygene_secs counts down from 50 to below 0, so one step of gear is used every 51
            // ticks of waitTime.
            this.oxygene_secs -= 1;
            if (this.oxygene_secs < 0) {
                this.oxygene_secs = 50;
                Simulation._divingGear -= 50;
                Simulation._divingGear = UnityEngine.Mathf.Clamp(Simulation._divingGear, 0, 600);
                this.oxygene_ind -= 1;
                Simulation.Functions_inst.PlayAudioClip(this.bloop, UnityEngine.Vector3.zero, 1f);
                if (this.oxygene_ind < 1) {
                    this.breathing.volume = 1f;
                }
                else {
                    this.breathing.volume = 3.5f / (this.oxygene_ind * 1f);
                }
                // Passing below index 0 is the out-of-air case: the loop breaks, and the block
                // below stops breathing and swimming and hands the swimmer back to the boat.
                if (this.oxygene_ind < 0) {
                    this.breathless = true;
                    break;
                }
            }
        }
        if (this.breathless) {
            this.breathing.enabled = false;
            Simulation._swimGroup.GetComponent<Swim>().enabled = false;
            Simulation.Treasure_inst.StartCoroutine_Auto(Simulation.Treasure_inst.backToBoat(2));
        }
    }
    public virtual void Main() {
    }
}
