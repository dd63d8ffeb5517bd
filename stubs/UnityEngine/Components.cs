// Stand-in for Unity's built-in components and assets (Unity cannot be had here): plain physics
// boxes, animator parameters, printed audio, blank art placeholders and printed gizmos.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // A box of `size` around the transform's position plus `center`.
    public class Collider : Behaviour
    {
        public bool isTrigger;
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        internal bool Overlaps(Collider other)
        {
            Vector3 a = transform.position + center, b = other.transform.position + other.center;
            // Only the boxes' offsets are compared, and the transform's rotation and scale are
            // ignored, whereas Unity turns and scales a box collider with its object.
            return Math.Abs(a.x - b.x) * 2 < size.x + other.size.x
                && Math.Abs(a.y - b.y) * 2 < size.y + other.size.y
                && Math.Abs(a.z - b.z) * 2 < size.z + other.size.z;
        }
    }

    public class CharacterController : Collider
    {
        /// <summary>
        /// Unlike Unity's, this Move ignores every collider: it neither slides nor stops, returns
        /// no collision flags and sends no hit message.
        /// </summary>
        public void Move(Vector3 motion)
        {
            transform.position = transform.position + motion;
        }
    }

    public class Rigidbody : Component
    {
        public bool useGravity = true;
    }

    public class Collision
    {
        public readonly Collider collider;

        internal Collision(Collider other)
        {
            collider = other;
        }

        public GameObject gameObject => collider.gameObject;
    }

    public class Animator : Behaviour
    {
        [NonSerialized]
        readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();
        public float speed = 1;

        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out bool value) && value;
        /// <summary>
        /// The trigger stays set as a plain true until SetBool clears it, unlike Unity, where a
        /// transition consumes it.
        /// </summary>
        public void SetTrigger(string name) => parameters[name] = true;
    }

    // Prints what a player would hear: each clip a source starts, pauses, resumes or stops, and
    // each one-shot.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool playOnAwake = true;
        bool paused;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            paused = false;
            Say("plays " + clip?.name);
        }

        public void Stop()
        {
            if (isPlaying || paused)
            {
                Say("stops " + clip?.name);
            }
            isPlaying = false;
            paused = false;
        }

        public void Pause()
        {
            if (isPlaying)
            {
                Say("pauses " + clip?.name);
            }
            paused = isPlaying;
            isPlaying = false;
        }

        public void UnPause()
        {
            if (paused)
            {
                Say("resumes " + clip?.name);
            }
            isPlaying |= paused;
            paused = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
            Say("plays " + clip?.name + " once");
        }

        void Say(string what)
        {
            Console.WriteLine("[Audio] " + name + " " + what);
        }
    }

    // Blank placeholders for art, sound and animation assets.
    public class AudioClip : Object { }
    public class Sprite : Object { }
    public class Material : Object { }
    public class RuntimeAnimatorController : Object { }
    public class Avatar : Object { }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
    }

    public class Canvas : Behaviour { }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
        public bool interactable = true;
    }

    // There is no scene view: each shape is printed.
    public static class Gizmos
    {
        public static Color color = Color.white;

        public static void DrawSphere(Vector3 center, float radius)
        {
            Console.WriteLine("[Gizmos] sphere at " + center + " radius " + radius + " " + color);
        }

        public static void DrawWireCube(Vector3 center, Vector3 size)
        {
            Console.WriteLine("[Gizmos] wire cube at " + center + " size " + size + " " + color);
        }
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class HideInInspector : Attribute { }
    public class SerializeField : Attribute { }
}
