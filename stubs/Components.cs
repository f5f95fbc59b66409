// Stand-in for the Unity engine: the built-in components, plain state but for Rigidbody2D's motion.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        // The enabled Camera on an active object tagged "MainCamera".
        public static Camera main
        {
            get { return World.objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
        }
    }

    public class Rigidbody2D : Component
    {
        Vector2 force;

        public Vector2 velocity;
        public bool isKinematic;

        public void AddForce(Vector2 force) { this.force = this.force + force; }

        // Mass 1: gravity and the forces added since the last step change the velocity, which moves the object.
        internal void Step(float step)
        {
            // Bodies never collide with each other here; contacts come only from World.Touch,
            // whereas Unity's physics would stop and push overlapping bodies.
            if (!isKinematic)
            {
                velocity = velocity + (force + new Vector2(0f, -9.81f)) * step;
                transform.position = transform.position + (Vector3)(velocity * step);
            }
            force = new Vector2();
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    public class Material
    {
        public Color color = Color.white;
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
        public Material material = new Material();

        internal override Component Copy()
        {
            SpriteRenderer copy = (SpriteRenderer)base.Copy();
            copy.material = new Material { color = material.color };
            return copy;
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> values = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) { values[name] = value; }

        public bool GetBool(string name) { return values.TryGetValue(name, out bool value) && value; }
    }

    public class AudioClip : Object
    {
    }

    // There is no audio device: playing is a flag.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }

        public void Stop() { isPlaying = false; }

        /// <summary>
        /// This does nothing here; Unity plays the clip at that point in the world.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
    }

    // Writes each label it draws on the console.
    public static class GUI
    {
        public static void Label(Rect position, string text, GUIStyle style)
        {
            Console.WriteLine(FormattableString.Invariant($"GUI.Label ({position.x}, {position.y}) {style.normal.textColor} {text}"));
        }
    }

    public class RangeAttribute : Attribute
    {
        /// <summary>
        /// min and max are dropped here; Unity keeps them to clamp the field in the Inspector.
        /// </summary>
        public RangeAttribute(float min, float max) { }
    }

    public class HideInInspector : Attribute
    {
    }
}
