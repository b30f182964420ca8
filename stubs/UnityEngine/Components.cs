// Stand-in for the Unity engine: the built-in components, input, audio, rendering settings and UI
// that the scripts use. They keep state only: nothing is drawn, played or simulated.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public bool orthographic;
        public float orthographicSize = 5f;
        public int pixelWidth = 1280;
        public int pixelHeight = 720;

        // The first active, enabled camera tagged MainCamera.
        public static Camera main
        {
            get { return Engine.Objects.Where(go => go.tag == "MainCamera").SelectMany(go => go.GetComponents<Camera>()).FirstOrDefault(c => c.isActiveAndEnabled); }
        }
    }

    public struct Touch
    {
        public Vector2 position;
    }

    public static class Input
    {
        // The fingers on the screen, set by the host.
        public static Touch[] touches = new Touch[0];

        public static int touchCount
        {
            get { return touches.Length; }
        }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public static class RenderSettings
    {
        public static bool fog;
        public static float fogDensity;
    }

    public class AudioClip : Object
    {
    }

    public static class AudioListener
    {
        // Pauses every audio source.
        public static bool pause;
    }

    public class AudioSource : Behaviour
    {
        AudioClip playing;
        AudioClip assigned;
        public float volume = 1f;

        // Assigning another clip stops the one playing.
        public AudioClip clip
        {
            get { return assigned; }
            set
            {
                if (value != assigned)
                    playing = null;
                assigned = value;
            }
        }

        public bool isPlaying
        {
            get { return playing != null; }
        }

        public void Play()
        {
            playing = assigned;
        }

        public void Stop()
        {
            playing = null;
        }

        public void PlayOneShot(AudioClip clip)
        {
            Engine.Print("AudioSource.PlayOneShot: " + clip.name);
        }
    }

    public class Texture2D : Object
    {
        public int width;
        public int height;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            // The rect and pivot are ignored and the sprite takes the texture's name, whereas
            // Unity's Sprite.Create cuts the sprite from that rect of the texture and sets its
            // pivot.
            return new Sprite { texture = texture, name = texture.name };
        }
    }

    public class Collider : Component
    {
    }

    public class BoxCollider : Collider
    {
    }

    // What the physics engine reports of a collision.
    public class Collision
    {
        public GameObject gameObject;
    }

    public enum ForceMode
    {
        Force,
        Acceleration,
        Impulse,
        VelocityChange
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float drag;
        public float mass = 1f;

        // Pushes the body away from the explosion, less the further it is, lifted by upwardsModifier.
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
        {
            Vector3 away = transform.position - explosionPosition;
            float falloff = 1f - Mathf.Clamp(away.magnitude / explosionRadius, 0f, 1f);
            Vector3 direction = (away.normalized + Vector3.up * upwardsModifier).normalized;
            // The mode argument is ignored, and velocity changes at once by force times falloff
            // over mass, whereas Unity applies the force according to the mode, for example as a
            // continuous force or as an impulse.
            velocity += direction * (explosionForce * falloff / mass);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
    }
}
