// Stand-in for the Unity engine's built-in components (Camera, Renderer, audio, physics, animation)
// and the assets they use: only the members that the scripts call, doing the work from their input.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Component
    {
        public float depth;

        public float aspect
        {
            get { return (float)Screen.width / Screen.height; }
        }

        // Orthographic, 480 world units high, looking along +z.
        public Ray ScreenPointToRay(Vector3 position)
        {
            float unit = 480f / Screen.height;
            Vector3 eye = transform.position;
            Ray ray = new Ray();
            // This stub sets only the origin and leaves the direction at its default, unlike
            // Unity, which also gives the ray a direction.
            ray.origin = new Vector3(eye.x + (position.x - Screen.width / 2f) * unit, eye.y + (position.y - Screen.height / 2f) * unit, eye.z);
            return ray;
        }

        // The loaded scene's first camera, before those kept across loads.
        public static Camera main
        {
            // This stub takes the first camera with no tag check, unlike Unity, which returns the
            // first enabled camera tagged MainCamera.
            get
            {
                foreach (GameObject go in Engine.Live())
                {
                    Camera cam = (Camera)go.GetComponent(typeof(Camera));
                    if (cam != null)
                        return cam;
                }
                return null;
            }
        }
    }

    public class AudioListener : Component
    {
    }

    public class GUILayer : Component
    {
    }

    public class Texture : Object
    {
        public int width;
        public int height;
    }

    public enum TextureFormat
    {
        ARGB32
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height)
        {
        }

        // Reads the size from a PNG's header (the IHDR chunk); other data is refused.
        public bool LoadImage(byte[] data)
        {
            // This stub returns false for JPG data and loads no pixels, unlike Unity, which
            // decodes both PNG and JPG.
            if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G')
                return false;
            width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
            height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            return true;
        }
    }

    public class Material
    {
        public Color color = new Color(1, 1, 1, 1);
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        public Material[] materials = new Material[] { new Material() };

        public Material material
        {
            get { return materials[0]; }
        }

        // The box of the object's sprite, centred on the object.
        public Bounds bounds
        {
            get
            {
                Bounds b = new Bounds();
                b.center = transform.position;
                exSpriteBase sprite = (exSpriteBase)GetComponent(typeof(exSpriteBase));
                if (sprite != null)
                    b.extents = new Vector3(sprite.width * sprite.scale.x / 2, sprite.height * sprite.scale.y / 2, 0);
                return b;
            }
        }

        internal override Component Copy()
        {
            Renderer copy = (Renderer)base.Copy();
            Material m = new Material();
            m.color = material.color;
            m.mainTexture = material.mainTexture;
            copy.materials = new Material[] { m };
            return copy;
        }
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        private bool playing;
        private bool paused;
        private float played;

        public bool isPlaying
        {
            get { return playing; }
        }

        public void Play()
        {
            if (!paused)
                played = 0;
            playing = true;
            paused = false;
            Engine.Output("sound play " + clip.name);
        }

        public void Stop()
        {
            playing = false;
            paused = false;
            Engine.Output("sound stop " + clip.name);
        }

        public void Pause()
        {
            if (playing)
                paused = true;
            playing = false;
            Engine.Output("sound pause " + clip.name);
        }

        // A source that does not loop stops once its clip has played through.
        internal void Tick(float dt)
        {
            if (!playing || loop)
                return;
            played += dt;
            if (played >= clip.length)
                playing = false;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
    }

    public class BoxCollider : Component
    {
        public Vector3 size;

        internal bool Contains(float x, float y)
        {
            Vector3 c = transform.position;
            return System.Math.Abs(x - c.x) * 2 <= size.x && System.Math.Abs(y - c.y) * 2 <= size.y;
        }

        internal bool Overlaps(BoxCollider other, Vector3 offset)
        {
            Vector3 a = transform.position + offset;
            Vector3 b = other.transform.position;
            return System.Math.Abs(a.x - b.x) * 2 < size.x + other.size.x && System.Math.Abs(a.y - b.y) * 2 < size.y + other.size.y;
        }
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public GameObject gameObject;
        public ContactPoint[] contacts;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        private static HashSet<(BoxCollider, BoxCollider)> contacts = new HashSet<(BoxCollider, BoxCollider)>();

        // The nearest active box on a layer in the mask that holds the ray's point.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
        {
            hitInfo = new RaycastHit();
            BoxCollider nearest = null;
            // This stub ignores the distance argument and the ray's direction and tests only the
            // origin's x and y against each box, unlike Unity.
            foreach (BoxCollider box in Engine.Live<BoxCollider>())
            {
                if ((layerMask & (1 << box.gameObject.layer)) == 0 || !box.Contains(ray.origin.x, ray.origin.y))
                    continue;
                if (nearest == null || box.transform.position.z < nearest.transform.position.z)
                    nearest = box;
            }
            if (nearest == null)
                return false;
            hitInfo.transform = nearest.transform;
            hitInfo.point = new Vector3(ray.origin.x, ray.origin.y, nearest.transform.position.z);
            return true;
        }

        internal static void Reset()
        {
            contacts.Clear();
        }

        // Bodies fall under gravity; one that would overlap another box stops where it was, and
        // a contact that is new this frame is told to both objects.
        internal static void Step(float dt)
        {
            HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();
            List<BoxCollider> boxes = new List<BoxCollider>(Engine.Live<BoxCollider>());
            foreach (Rigidbody body in Engine.Live<Rigidbody>())
            {
                if (body.isKinematic)
                    continue;
                body.velocity = body.velocity + gravity * dt;
                Vector3 move = body.velocity * dt;
                BoxCollider own = (BoxCollider)body.GetComponent(typeof(BoxCollider));
                List<BoxCollider> hits = new List<BoxCollider>();
                if (own != null)
                {
                    foreach (BoxCollider other in boxes)
                    {
                        if (other.gameObject != body.gameObject && own.Overlaps(other, move))
                            hits.Add(other);
                    }
                }
                if (hits.Count == 0)
                {
                    body.transform.position = body.transform.position + move;
                    continue;
                }
                body.velocity = Vector3.zero;
                foreach (BoxCollider other in hits)
                {
                    touching.Add((own, other));
                    touching.Add((other, own));
                    if (contacts.Contains((own, other)))
                        continue;
                    Vector3 point = (own.transform.position + other.transform.position) * 0.5f;
                    Tell(own.gameObject, other.gameObject, point);
                    Tell(other.gameObject, own.gameObject, point);
                }
            }
            contacts = touching;
        }

        private static void Tell(GameObject target, GameObject other, Vector3 point)
        {
            Collision collision = new Collision();
            collision.gameObject = other;
            collision.contacts = new ContactPoint[] { new ContactPoint { point = point } };
            foreach (Component c in target.components.ToArray())
            {
                if (c is MonoBehaviour)
                    Engine.Call((MonoBehaviour)c, "OnCollisionEnter", collision);
            }
        }
    }

    public class AnimationEvent
    {
        public float time;
        public string functionName;
    }

    public class AnimationClip : Object
    {
        public float length;
        internal readonly List<AnimationEvent> events = new List<AnimationEvent>();

        public void AddEvent(AnimationEvent evt)
        {
            events.Add(evt);
        }
    }

    // Plays its clip whenever its object becomes active and sends each event's function to the
    // object when the clip reaches it.
    public class Animation : Component
    {
        public AnimationClip clip;
        private bool wasActive;
        private bool playing;
        private float time;
        private int next;

        internal void Tick(float dt)
        {
            bool active = gameObject.activeInHierarchy;
            if (active && !wasActive)
            {
                playing = true;
                time = 0;
                next = 0;
            }
            wasActive = active;
            if (!active || !playing || clip == null)
                return;
            time += dt;
            while (next < clip.events.Count && clip.events[next].time <= time + 0.0001f)
            {
                next++;
                gameObject.SendMessage(clip.events[next - 1].functionName);
            }
            if (time >= clip.length - 0.0001f)
                playing = false;
        }
    }
}
