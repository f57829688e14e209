/// <summary>
/// Marks a docking point that tints itself by the boat's distance. When it is clicked, it ends the
/// mission: it tears down every rope tagged ropeLink, removes its own LineRenderer, hides itself,
/// and tells Simulation to restore the controls and clear the mission object.
/// </summary>
[System.Serializable]
public class CruiseDock : UnityEngine.MonoBehaviour {
    private UnityEngine.Transform thisTransform;
    private UnityEngine.Transform boatTransform;
    private UnityEngine.Color colorFar;
    private UnityEngine.Color colorNear;
    public float dockingDistance;
    public float dist;
    public CruiseDock() {
        this.colorFar = UnityEngine.Color.yellow;
        this.colorNear = UnityEngine.Color.red;
        this.dockingDistance = 35;
    }
    public virtual void OnEnable() {
        // Both transforms are cached here, so Simulation._boat must already exist when this
        // component is enabled.
        this.thisTransform = this.transform;
        this.boatTransform = Simulation._boat.transform;
        this.renderer.material.color = this.colorFar;
    }
    public virtual void Update() {
        // Distance is sampled only on every 20th frame. Color.Lerp clamps its factor, so once
        // Time.time passes 1 the tint is simply colorNear within dockingDistance (35 by default)
        // and colorFar beyond it.
        if ((UnityEngine.Time.frameCount % 20) == 0) {
            this.dist = UnityEngine.Vector3.Distance(this.thisTransform.position, this.boatTransform.position);
            if (this.dist <= this.dockingDistance) {
                this.renderer.material.color = UnityEngine.Color.Lerp(this.colorFar, this.colorNear, UnityEngine.Time.time);
            }
            else {
                this.renderer.material.color = UnityEngine.Color.Lerp(this.colorNear, this.colorFar, UnityEngine.Time.time);
            }
        }
    }
    public virtual void OnMouseUp() {
        UnityEngine.GameObject[] ropes = UnityEngine.GameObject.FindGameObjectsWithTag("ropeLink");
        foreach (UnityEngine.GameObject rope in ropes) {
            // Each rope's Rope2 cleanup runs before its object is destroyed. An object with the
            // tag but no Rope2 component makes this call throw.
            Rope2 ropeScript = rope.GetComponent<Rope2>();
            ropeScript.DestroyRope();
            UnityEngine.Object.Destroy(rope);
        }
        UnityEngine.Object.Destroy(this.GetComponent<UnityEngine.LineRenderer>());
        this.Wrap_Up();
    }
    public virtual void Wrap_Up() {
        this.gameObject.active = false;
        Simulation._b_radar = 0;
        Simulation._radar.active = false;
        Simulation.Functions_inst.setControls();
        Simulation.Functions_inst.disableMissionObject();
    }
    public virtual void Main() {
    }
}
