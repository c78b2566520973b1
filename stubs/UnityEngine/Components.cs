// Stand-in for the Unity engine's built-in components and assets that the game touches: physics
// bodies and contacts hold their values, sounds print, lights switch; nothing is simulated or drawn.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
    }

    public class Collider : Component { }

    public class Collision
    {
        /// <summary>host: a contact with that object.</summary>
        public Collision(GameObject gameObject) => this.gameObject = gameObject;

        public GameObject gameObject { get; }
    }

    public class Light : Behaviour { }

    public class AudioSource : Behaviour
    {
        public void Play() => Debug.Log("Sound played: " + name);
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public class Sprite : Object { }
}
