/// <summary>
/// Drives the sail animations of two sail objects. Start finds the objects named FrontSail and
/// BackSail and keeps their SailsMorpher components as untyped references. Update turns the public
/// flags into calls on those components. Each flag is a one-shot request: when it is set, Update
/// writes a loop length to both components through late-bound property access, asks each to animate
/// a named clip, and clears the flag.
/// </summary>
[System.Serializable]
public class ControlSails : UnityEngine.MonoBehaviour {
    private object frontSail;
    private object backSail;
    public bool sail1sails;
    public bool sail2SailsDown;
    public bool sail3Irons;
    public bool sail4SailsUp;
    public bool sail5;
    public ControlSails() {
    }
    /// <summary>
    /// Start clears every request flag, so values saved on the component do not fire on the first
    /// frame. Both named objects must exist in the scene, because GameObject.Find returns null
    /// otherwise and the GetComponent call then throws.
    /// </summary>
    public virtual void Start() {
        this.sail1sails = false;
        this.sail2SailsDown = false;
        this.sail3Irons = false;
        this.sail4SailsUp = false;
        this.sail5 = false;
        UnityEngine.GameObject sail = UnityEngine.GameObject.Find("FrontSail");
        // GetComponent by type name returns a Component, and it is stored here as object, so all
        // later access goes through the Boo and UnityScript runtime helpers by member name.
        this.frontSail = sail.GetComponent("SailsMorpher");
        sail = UnityEngine.GameObject.Find("BackSail");
        this.backSail = sail.GetComponent("SailsMorpher");
    }
    public virtual void Update() {
        // Flags are checked in a fixed order: sail1, sail2, sail3, then sail4. If several are set
        // in one frame, all of their calls run in that order within that frame.
        if (this.sail1sails) {
            Boo.Lang.Runtime.RuntimeServices.SetProperty(this.frontSail, "m_OneLoopLength", 3);
            Boo.Lang.Runtime.RuntimeServices.SetProperty(this.backSail, "m_OneLoopLength", 3);
            UnityScript.Lang.UnityRuntimeServices.Invoke(this.frontSail, "Animate", new object[] {"Sails"}, typeof(UnityEngine.MonoBehaviour));
            UnityScript.Lang.UnityRuntimeServices.Invoke(this.backSail, "Animate", new object[] {"Sails"}, typeof(UnityEngine.MonoBehaviour));
            this.sail1sails = false;
        }
        if (this.sail2SailsDown) {
            Boo.Lang.Runtime.RuntimeServices.SetProperty(this.frontSail, "m_OneLoopLength", 8);
            Boo.Lang.Runtime.RuntimeServices.SetProperty(this.backSail, "m_OneLoopLength", 8);
            UnityScript.Lang.UnityRuntimeServices.Invoke(this.frontSail, "Animate", new object[] {"SailsDown"}, typeof(UnityEngine.MonoBehaviour));
            UnityScript.Lang.UnityRuntimeServices.Invoke(this.backSail, "Animate", new object[] {"SailsDown"}, typeof(UnityEngine.MonoBehaviour));
            this.sail2SailsDown = false;
        }
        // The irons request is the only one that gives the two sails different loop lengths (5
        // front, 3 back) and different clip names.
        if (this.sail3Irons) {
            Boo.Lang.Runtime.RuntimeServices.SetProperty(this.frontSail, "m_OneLoopLength", 5);
            Boo.Lang.Runtime.RuntimeServices.SetProperty(this.backSail, "m_OneLoopLength", 3);
            UnityScript.Lang.UnityRuntimeServices.Invoke(this.frontSail, "Animate", new object[] {"InIronsF"}, typeof(UnityEngine.MonoBehaviour));
            UnityScript.Lang.UnityRuntimeServices.Invoke(this.backSail, "Animate", new object[] {"InIronsB"}, typeof(UnityEngine.MonoBehaviour));
            this.sail3Irons = false;
        }
        if (this.sail4SailsUp) {
            Boo.Lang.Runtime.RuntimeServices.SetProperty(this.frontSail, "m_OneLoopLength", 8);
            Boo.Lang.Runtime.RuntimeServices.SetProperty(this.backSail, "m_OneLoopLength", 8);
            UnityScript.Lang.UnityRuntimeServices.Invoke(this.frontSail, "Animate", new object[] {"SailsUp"}, typeof(UnityEngine.MonoBehaviour));
            UnityScript.Lang.UnityRuntimeServices.Invoke(this.backSail, "Animate", new object[] {"SailsUp"}, typeof(UnityEngine.MonoBehaviour));
            this.sail4SailsUp = false;
        }
    }
    public virtual void Main() {
    }
}
