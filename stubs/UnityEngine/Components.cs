// A plain stand-in for the Unity engine: it draws nothing, simulates no physics and plays no sound.
// The components the game's scripts read and set, holding their values and no more.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public float pitch = 1;
        public AudioClip clip;
        public int plays;

        public void Play() => plays++;
        public void PlayOneShot(AudioClip clip) => plays++;
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class Renderer : Behaviour
    {
    }

    public class TrailRenderer : Renderer
    {
        public float time;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
    }

    public class Collider : Behaviour
    {
    }

    public class BoxCollider : Collider
    {
    }

    public class ParticleSystem : Component
    {
    }

    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    // No physics: each force, turned by the body's angle for the relative one, adds to force.
    public class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType;
        public float gravityScale = 1;
        public Vector2 force;

        public void AddForce(Vector2 f) => force = force + f;
        public void AddRelativeForce(Vector2 f) => force = force + transform.rotation * new Vector3(f.x, f.y, 0);
    }

    public class FixedJoint2D : Behaviour
    {
        public Rigidbody2D connectedBody;
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }
}
