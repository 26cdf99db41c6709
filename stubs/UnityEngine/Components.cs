// A plain stand-in for the Unity engine, not the engine: the components that src/ and example/'s
// scene use. Nothing is drawn; a sound is a line on standard output.
namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector3 velocity;
        public float mass = 1f, gravityScale = 1f, drag;
        internal Vector3 force;

        public void AddForce(Vector3 force) => this.force = this.force + force;
    }

    // A box: size scaled by the object's |localScale|, around its position.
    public class Collider2D : Component
    {
        public Vector3 size = new Vector3(1, 1, 0);
        public bool isTrigger;
    }

    public class Collision2D
    {
        public GameObject gameObject { get; }

        internal Collision2D(GameObject other) => gameObject = other;
    }

    // An emitter whose particles cover a box like a collider's; it is no collider itself.
    public class ParticleSystem : Component
    {
        public Vector3 size = new Vector3(1, 1, 0);
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1f, 1f, 1f, 1f);
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip) => System.Console.WriteLine("sound: " + clip.name);
    }

    public class Animator : Component
    {
        public float speed = 1f;

        public void SetTrigger(string name)
        {
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Slider : Component
    {
        public float value, maxValue;
    }
}

namespace UnityEngine.SceneManagement
{
    // Bat_Controller imports this namespace and calls nothing in it.
    public static class SceneManager
    {
    }
}
