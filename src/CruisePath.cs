/// <summary>
/// Manages a cruising ship seen from the surface. Every two seconds it compares its distance to the
/// camera with visibleDistance and switches the wake emitter, the engine audio and the shared
/// _cruiseNear flag. While the camera is underwater it spins the propeller each frame. Three LOD
/// methods switch between a medium model, a low model and nothing, with the current choice tracked
/// in lodLevel.
/// </summary>
[System.Serializable]
public class CruisePath : UnityEngine.MonoBehaviour {
    public UnityEngine.GameObject _lod_medium;
    public UnityEngine.GameObject _lod_low;
    public float visibleDistance;
    public float cullDistance;
    public UnityEngine.GameObject propeller;
    public UnityEngine.GameObject wakeEmitter;
    [System.NonSerialized]
    public static bool _cruiseNear;
    private int lodLevel;
    private float timeleft;
    private int propellerAngle;
    public CruisePath() {
        this.visibleDistance = 250f;
        this.cullDistance = 550f;
    }
    public virtual void Start() {
        // The first distance check comes after 3 seconds, and later ones come every 2 seconds.
        this.timeleft = 3f;
        CruisePath._cruiseNear = false;
        this.lodLevel = 1;
    }
    public virtual void Update() {
        if (Simulation._mode_dive) {
            return;
        }
        this.timeleft -= UnityEngine.Time.deltaTime;
        if (this.timeleft <= 0) {
            this.timeleft = 2f;
            if (Simulation._boat == null) {
                return;
            }
            float dist = UnityEngine.Vector3.Distance(this.transform.position, Simulation._camera.transform.position);
            if (dist > this.visibleDistance) {
                CruisePath._cruiseNear = false;
                this.wakeEmitter.active = false;
                if (this.audio.isPlaying) {
                    this.audio.Stop();
                }
                // Returning here skips the propeller step on this frame only. On frames without a
                // check, the propeller spins whatever the distance.
                return;
            }
            else {
                CruisePath._cruiseNear = true;
                this.wakeEmitter.active = true;
                if (!this.audio.isPlaying) {
                    this.audio.Play();
                }
            }
        }
        if (CameraUnderwater._underwater) {
            // The angle advances 50 degrees per frame and resets to 0 once it passes 600, so the
            // values used run 50, 100 ... 600, then 0.
            this.propellerAngle += 50;
            if (this.propellerAngle > 600) {
                this.propellerAngle = 0;
            }
            this.propeller.transform.localRotation = UnityEngine.Quaternion.Euler(0, 0, this.propellerAngle);
        }
    }
    public virtual void setLODHigh() {
        // The lodLevel codes are: 1 shows the medium group, 0 the low model, and 2 hides both.
        // Each setter returns early when already at its level, so repeated calls do not re-toggle
        // the objects.
        if (this.lodLevel == 1) {
            return;
        }
        this._lod_medium.SetActiveRecursively(true);
        this._lod_low.active = false;
        this.lodLevel = 1;
    }
    public virtual void setLODLow() {
        if (this.lodLevel == 0) {
            return;
        }
        this._lod_low.active = true;
        this._lod_medium.SetActiveRecursively(false);
        this.lodLevel = 0;
    }
    public virtual void setCullLOD() {
        if (this.lodLevel == 2) {
            return;
        }
        this._lod_medium.SetActiveRecursively(false);
        this._lod_low.active = false;
        this.lodLevel = 2;
    }
    public virtual void Main() {
    }
}
