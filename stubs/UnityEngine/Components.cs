// Stand-in for the Unity engine's built-in components and assets. They hold their settings;
// what would be drawn or heard is printed instead.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>The first active camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                // Returns the camera even when disabled, unlike Unity, which returns only an
                // enabled camera.
                GameObject obj = GameObject.FindGameObjectWithTag("MainCamera");
                return obj ? obj.GetComponent<Camera>() : null;
            }
        }
    }

    public class TextMesh : Component
    {
        public string text = string.Empty;
    }

    public class AudioClip : Object
    {
    }

    public class Material : Object
    {
    }

    public enum AudioRolloffMode
    {
        Logarithmic
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public bool playOnAwake = true;

        public bool loop;

        public AudioRolloffMode rolloffMode;

        public void Play()
        {
            Debug.Log("[sound] " + this.gameObject.name + (this.clip ? " plays " + this.clip.name : " plays"));
        }

        /// <summary>
        /// Empty in this stub, unlike Unity, where Stop halts the playing clip.
        /// </summary>
        public void Stop()
        {
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;

        public Vector3 velocity;

        public float drag;
    }

    public class Collider : Component
    {
    }

    public class Collision
    {
        public Vector3 relativeVelocity;
    }

    public class MeshRenderer : Behaviour
    {
    }

    public class ParticleRenderer : Component
    {
        public float maxParticleSize;
    }

    public class Animation : Component
    {
        public void Play(string animation)
        {
            Debug.Log("[animation] " + this.gameObject.name + " plays " + animation);
        }
    }

    public enum KeyCode
    {
        None,
        Escape
    }

    public enum RuntimePlatform
    {
        LinuxPlayer,
        Android
    }
}
