// Stand-in for Unity's legacy component shortcuts (.audio, .renderer, ...): each is a GetComponent.
namespace UnityEngine
{
    public partial class Component
    {
        public AudioSource audio { get { return go.GetComponent<AudioSource>(); } }
        public Renderer renderer { get { return go.GetComponent<Renderer>(); } }
        public Rigidbody rigidbody { get { return go.GetComponent<Rigidbody>(); } }
        public Collider collider { get { return go.GetComponent<Collider>(); } }
        public Camera camera { get { return go.GetComponent<Camera>(); } }
        public Animation animation { get { return go.GetComponent<Animation>(); } }
        public ParticleEmitter particleEmitter { get { return go.GetComponent<ParticleEmitter>(); } }
        public ConstantForce constantForce { get { return go.GetComponent<ConstantForce>(); } }
        public GUIText guiText { get { return go.GetComponent<GUIText>(); } }
        public GUITexture guiTexture { get { return go.GetComponent<GUITexture>(); } }
    }

    public sealed partial class GameObject
    {
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public ConstantForce constantForce { get { return GetComponent<ConstantForce>(); } }
        public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
    }
}
