// Stand-in for Unity's built-in components: camera, renderers, colliders and rigidbodies, audio,
// particles, animator, sprites and textures, and the UI image, text and button. Not Unity's code:
// plain state that the player loop reads (colliders for clicks and collisions) or reports to the host.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>An orthographic camera on a 1280 x 720 screen.</summary>
    public class Camera : Behaviour
    {
        /// <summary>
        /// The screen size is fixed here; Unity uses the actual screen's size.
        /// </summary>
        internal const float ScreenWidth = 1280, ScreenHeight = 720;

        public float orthographicSize = 5;

        /// <summary>The first enabled camera on an active object.</summary>
        public static Camera main
        {
            // Any enabled camera qualifies here; Unity's Camera.main only returns one tagged
            // MainCamera.
            get { return System.Array.Find(Object.FindObjectsOfType<Camera>(), c => c.enabled); }
        }

        float UnitsPerPixel { get { return 2 * orthographicSize / ScreenHeight; } }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - ScreenWidth / 2) * UnitsPerPixel, c.y + (p.y - ScreenHeight / 2) * UnitsPerPixel, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / UnitsPerPixel + ScreenWidth / 2, (p.y - c.y) / UnitsPerPixel + ScreenHeight / 2, p.z - c.z);
        }
    }

    public class Renderer : Behaviour
    {
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class MeshRenderer : Renderer
    {
    }

    /// <summary>Bounds lie flat on the XY plane (z 0); size and offset scale with the object.</summary>
    public class Collider2D : Behaviour
    {
        internal virtual Vector2 Size { get { return new Vector2(1, 1); } }
        internal virtual Vector2 Offset { get { return new Vector2(0, 0); } }

        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector3 p = transform.position;
                return new Bounds(new Vector3(p.x + Offset.x * s.x, p.y + Offset.y * s.y, 0),
                    new Vector3(System.Math.Abs(Size.x * s.x), System.Math.Abs(Size.y * s.y), 0));
            }
        }

        public bool OverlapPoint(Vector2 point)
        {
            return enabled && gameObject.activeInHierarchy && bounds.ContainsXY(point);
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        internal override Vector2 Size { get { return size; } }
        internal override Vector2 Offset { get { return offset; } }
    }

    /// <summary>
    /// Tested as a unit square here, since it holds no points; Unity tests against the polygon's
    /// shape.
    /// </summary>
    public class PolygonCollider2D : Collider2D
    {
    }

    public class Collider : Behaviour
    {
        internal virtual Vector3 Size { get { return Vector3.one; } }

        public Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.Scale(Size, transform.lossyScale)); }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        internal override Vector3 Size { get { return size; } }
    }

    public class Rigidbody2D : Component
    {
    }

    public class Rigidbody : Component
    {
    }

    public class Collision2D
    {
        internal Collision2D(Component other)
        {
            collider = (Collider2D)other;
        }

        readonly Collider2D collider;
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public class Collision
    {
        internal Collision(Component other)
        {
            collider = (Collider)other;
        }

        readonly Collider collider;
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public static class Physics2D
    {
        /// <summary>The collider at the point nearest the camera, or null.</summary>
        public static Collider2D OverlapPoint(Vector2 point)
        {
            return (Collider2D)UnityHost.Hit(point, true);
        }
    }

    /// <summary>Plays until stopped; a delayed play starts after its delay in game time.</summary>
    public class AudioSource : Behaviour
    {
        bool playing;
        float startAt;

        public bool loop;

        /// <summary>
        /// Stays true until Stop even when loop is false; in Unity a non-looping source stops when
        /// its clip ends.
        /// </summary>
        public bool isPlaying { get { return playing && Time.time >= startAt - 1e-4f; } }

        public void Play()
        {
            PlayDelayed(0);
        }

        public void PlayDelayed(float delay)
        {
            playing = true;
            startAt = Time.time + delay;
            UnityHost.Trace?.Invoke("sound " + name + " plays" + (delay > 0 ? " after " + delay + " s" : ""));
        }

        public void Stop()
        {
            if (playing)
            {
                UnityHost.Trace?.Invoke("sound " + name + " stops");
            }
            playing = false;
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    /// <summary>Keeps the triggers set on it; no animation clips are played.</summary>
    public class Animator : Behaviour
    {
        readonly HashSet<string> triggers = new HashSet<string>();

        public void SetTrigger(string name)
        {
            triggers.Add(name);
        }

        /// <summary>
        /// Answers whether a trigger of that name was ever set, never cleared; Unity's GetBool
        /// reads a bool parameter instead.
        /// </summary>
        public bool GetBool(string name)
        {
            return triggers.Contains(name);
        }
    }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public int width { get; internal set; }
        public int height { get; internal set; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        /// <summary>
        /// Rect and pivot are ignored here, while Unity cuts the sprite from that rect around that
        /// pivot.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture };
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Sprite overrideSprite;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
    }
}
