// Engine stand-in (not Unity): the built-in components that the game uses. No renderer and no
// sound device are rebuilt: a played clip is printed, animator parameters are kept to be read back.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        // The enabled camera on an active object tagged MainCamera.
        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera cam = go.GetComponent<Camera>();
                    if (cam != null && cam.enabled) return cam;
                }
                return null;
            }
        }

        /// <summary>
        /// Treats the camera as orthographic and unrotated, and returns position.z unchanged as the
        /// world z, where Unity adds it to the camera's z as a distance in front of it.
        /// </summary>
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float halfHeight = orthographicSize;
            float halfWidth = halfHeight * Screen.width / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(c.x + (position.x * 2 - 1) * halfWidth, c.y + (position.y * 2 - 1) * halfHeight, position.z);
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public bool playOnAwake = true;
        [NonSerialized] bool playing;

        public void Play()
        {
            if (!CanPlay()) return;
            playing = true;
            Debug.Log("[Audio] " + name + " plays " + Describe(clip));
        }

        public void PlayOneShot(AudioClip clip)
        {
            if (CanPlay()) Debug.Log("[Audio] " + name + " plays " + Describe(clip));
        }

        bool CanPlay()
        {
            if (enabled && gameObject.activeInHierarchy) return true;
            Debug.LogWarning("Can not play a disabled audio source");
            return false;
        }

        string Describe(AudioClip c) { return (c == null ? "nothing" : c.name) + (mute ? " (muted)" : ""); }

        // Disabling a source stops it; enabling one that plays on awake starts it again.
        internal override void OnEnabledChanged()
        {
            if (!enabled && playing)
            {
                playing = false;
                Debug.Log("[Audio] " + name + " stopped");
            }
            else if (enabled && playOnAwake && clip != null) Play();
        }
    }

    public class Animator : Behaviour
    {
        [NonSerialized] Dictionary<string, bool> parameters = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
            Debug.Log("[Animator] " + this.name + " " + name + " = " + value);
        }

        public void SetTrigger(string name)
        {
            // The trigger stays set because no state machine consumes it, so a later GetBool with
            // this name reads true.
            parameters[name] = true;
            Debug.Log("[Animator] " + this.name + " trigger " + name);
        }

        public bool GetBool(string name)
        {
            bool value;
            return parameters.TryGetValue(name, out value) && value;
        }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
    }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    public class Canvas : Behaviour { }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        internal virtual Rect Box() { return new Rect(transform.position.x, transform.position.y, 0, 0); }

        internal bool Overlaps(Collider2D other)
        {
            Rect a = Box(), b = other.Box();
            return a.x < b.x + b.width && b.x < a.x + a.width && a.y < b.y + b.height && b.y < a.y + a.height;
        }
    }

    // An axis-aligned box: offset and size scaled by the object's scale; rotation is left out.
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        public Vector2 offset;

        internal override Rect Box()
        {
            Vector3 s = transform.lossyScale;
            float w = Math.Abs(size.x * s.x), h = Math.Abs(size.y * s.y);
            Vector3 p = transform.position;
            return new Rect(p.x + offset.x * s.x - w / 2, p.y + offset.y * s.y - h / 2, w, h);
        }
    }

    public class Collision2D
    {
        public Collision2D(Collider2D other) { collider = other; }

        public Collider2D collider { get; private set; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }
}
