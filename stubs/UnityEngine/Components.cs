// Stand-in for the Unity components that the scripts use: they hold what is set on them and
// print what a player would see or hear. No physics, rendering or audio.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public void Play() => Engine.Print("sound " + gameObject.name);
    }

    public class Animator : Behaviour
    {
        public void SetTrigger(string name) => Engine.Print("trigger " + name);
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// This looks only at the first active object tagged MainCamera and ignores whether its
        /// Camera is enabled, whereas Unity returns the first enabled Camera tagged MainCamera.
        /// </summary>
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class MeshRenderer : Component
    {
        public int sortingOrder;
    }

    public class TextMesh : Component
    {
        public string text;
        public Color color;
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType;
    }

    public class Collider2D : Behaviour { }

    public class CircleCollider2D : Collider2D { }

    public class AnchoredJoint2D : Behaviour
    {
        public Vector2 connectedAnchor;
    }

    public class DistanceJoint2D : AnchoredJoint2D { }

    public class HingeJoint2D : AnchoredJoint2D { }

    public class Material : Object { }

    public class LineRenderer : Component
    {
        public Material material;
        public int numCornerVertices, numCapVertices;
        Vector3[] positions = new Vector3[2];

        public int positionCount
        {
            get => positions.Length;
            set => System.Array.Resize(ref positions, value);
        }

        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
    }

    // Plays for its duration from when it is made.
    public class ParticleSystem : Component
    {
        public float duration;
        readonly double start = Engine.now;
        public bool isPlaying => Engine.now - start < duration;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }
}
