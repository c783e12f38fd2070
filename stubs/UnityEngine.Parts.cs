// Stand-in for the Unity engine's parts that the game's scripts use: Transform, Camera, Animator,
// audio (no sound is made), render settings, textures, sphere physics, 2D rays, the nav-mesh agent
// (straight lines, no mesh), WWW and the Android Java bridge (it prints the calls). Not Unity itself.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        internal List<Transform> children = new List<Transform>();
        public Transform parent { get; internal set; }

        internal void Attach(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        internal Transform ToRect()
        {
            if (this is RectTransform) return this;
            var rect = new RectTransform { gameObject = gameObject, localPosition = localPosition, localRotation = localRotation };
            gameObject.components[gameObject.components.IndexOf(this)] = rect;
            gameObject.transform = rect;
            if (parent != null) parent.children[parent.children.IndexOf(this)] = rect;
            rect.parent = parent;
            rect.children = children;
            children.ForEach(c => c.parent = rect);
            return rect;
        }

        public Transform root => parent == null ? this : parent.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Vector3 position
        {
            // There is no scale in this stub, so a parent's scale never stretches a child's
            // offset, as it does in Unity.
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 localEulerAngles
        {
            get => localRotation.eulerAngles;
            set => localRotation = Quaternion.Euler(value);
        }

        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
        public void LookAt(Transform target) => LookAt(target, Vector3.up);
        public void LookAt(Transform target, Vector3 worldUp) => rotation = Quaternion.LookRotation(target.position - position, worldUp);
    }

    public class RectTransform : Transform
    {
        public Rect rect = new Rect(0, 0, 100, 100);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);

        /// <summary>Bottom-left, top-left, top-right, bottom-right, around the pivot.</summary>
        public void GetLocalCorners(Vector3[] corners)
        {
            float x0 = -pivot.x * rect.width, y0 = -pivot.y * rect.height;
            corners[0] = new Vector3(x0, y0, 0);
            corners[1] = new Vector3(x0, y0 + rect.height, 0);
            corners[2] = new Vector3(x0 + rect.width, y0 + rect.height, 0);
            corners[3] = new Vector3(x0 + rect.width, y0, 0);
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public bool orthographic;
        public float orthographicSize = 5;
        // There is no display: the camera draws to a fixed screen of 1280 x 720 pixels.
        const float Width = 1280, Height = 720;

        /// <summary>The point at distance z in front of the camera that shows at screen pixel (x, y).</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float half = orthographic ? orthographicSize : p.z * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            float scale = half / (Height / 2);
            return transform.position + transform.rotation * new Vector3((p.x - Width / 2) * scale, (p.y - Height / 2) * scale, p.z);
        }
        public static Camera main =>
            Host.SceneObjects().Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
                .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    public class Animator : Behaviour
    {
        public float speed = 1;
        /// <summary>The state last played (stand-in only: there are no clips).</summary>
        public string state;
        public void Play(string stateName) { state = stateName; }
    }

    public class Animation : Behaviour
    {
        public string playing;
        public void CrossFade(string animation) { playing = animation; }
    }

    /// <summary>A blank placeholder with a length; there is no sound data.</summary>
    public class AudioClip : Object
    {
        public float length { get; private set; }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        float playingUntil = -1;

        public bool isPlaying => enabled && (playingUntil == float.PositiveInfinity || Time.unscaledTime < playingUntil);
        public void Play() => playingUntil = clip == null ? -1 : loop ? float.PositiveInfinity : Time.unscaledTime + clip.length;
        public void Stop() => playingUntil = -1;
        public void PlayOneShot(AudioClip oneShot)
        {
            if (oneShot != null) playingUntil = Math.Max(playingUntil, Time.unscaledTime + oneShot.length);
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class Material : Object { }

    public static class RenderSettings
    {
        public static Material skybox;
        public static bool fog;
        public static float fogDensity;
    }

    public class Texture2D : Object
    {
        public int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        /// <summary>Takes the size from a PNG's header; other data is refused.</summary>
        public bool LoadImage(byte[] data)
        {
            // Only PNG data is read here, unlike Unity, whose LoadImage also takes JPG; even for a
            // PNG only the size is kept, with no pixels.
            if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
            width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
            height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
            return true;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture };
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class Collider : Behaviour { }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        public bool isTrigger;
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject => collider.gameObject;
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        static List<SphereCollider> Live() => Object.FindObjectsOfType<SphereCollider>().Where(c => c.enabled).ToList();

        /// <summary>
        /// The nearest sphere the ray passes through; one the ray starts inside is left out, and so are
        /// triggers (as with Unity's "queries hit triggers" off).
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance = float.PositiveInfinity)
        {
            hit = default;
            Vector3 d = direction.normalized;
            float best = maxDistance;
            foreach (SphereCollider s in Live().Where(c => !c.isTrigger))
            {
                Vector3 o = origin - s.transform.position;
                float c = Vector3.Dot(o, o) - s.radius * s.radius;
                if (c <= 0) continue;
                float b = Vector3.Dot(o, d), disc = b * b - c;
                if (disc < 0) continue;
                float t = -b - (float)Math.Sqrt(disc);
                if (t < 0 || t > best) continue;
                best = t;
                hit = new RaycastHit { collider = s };
            }
            return hit.collider != null;
        }

        /// <summary>Sends trigger and collision messages for spheres that began or stopped overlapping.</summary>
        internal static void Contacts(ref HashSet<(Collider, Collider)> previous)
        {
            List<SphereCollider> all = Live();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                    if (Vector3.Distance(all[i].transform.position, all[j].transform.position) < all[i].radius + all[j].radius)
                        now.Add((all[i], all[j]));
            foreach (var (a, b) in now.Except(previous).ToList()) Message(a, b, "Enter");
            foreach (var (a, b) in previous.Except(now).Where(p => p.Item1 && p.Item2).ToList()) Message(a, b, "Exit");
            previous = now;
        }

        static void Message(Collider a, Collider b, string phase)
        {
            // Trigger messages go out even when neither object has a Rigidbody, unlike Unity,
            // which needs a Rigidbody on one of the two.
            if (((SphereCollider)a).isTrigger || ((SphereCollider)b).isTrigger)
            {
                Host.Send(a.gameObject, "OnTrigger" + phase, b);
                Host.Send(b.gameObject, "OnTrigger" + phase, a);
            }
            else if (phase == "Enter" && (a.GetComponent<Rigidbody>() != null || b.GetComponent<Rigidbody>() != null))
            {
                Host.Send(a.gameObject, "OnCollisionEnter", new Collision { collider = b });
                Host.Send(b.gameObject, "OnCollisionEnter", new Collision { collider = a });
            }
        }
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        /// <summary>The nearest box the ray from origin along direction enters.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            var hit = new RaycastHit2D();
            float best = float.PositiveInfinity;
            foreach (BoxCollider2D box in Object.FindObjectsOfType<BoxCollider2D>().Where(b => b.enabled))
            {
                // The box is axis-aligned and centred on the object's position, ignoring its
                // rotation and scale, unlike Unity's BoxCollider2D.
                Vector3 c = box.transform.position;
                float tMin = 0, tMax = float.PositiveInfinity;
                bool miss = false;
                foreach (var (o, d, lo, hi) in new[] { (origin.x, direction.x, c.x - box.size.x / 2, c.x + box.size.x / 2), (origin.y, direction.y, c.y - box.size.y / 2, c.y + box.size.y / 2) })
                {
                    if (Math.Abs(d) < 1e-6f) { miss |= o < lo || o > hi; continue; }
                    float t1 = (lo - o) / d, t2 = (hi - o) / d;
                    tMin = Math.Max(tMin, Math.Min(t1, t2));
                    tMax = Math.Min(tMax, Math.Max(t1, t2));
                }
                if (!miss && tMin <= tMax && tMin < best)
                {
                    best = tMin;
                    hit.collider = box;
                }
            }
            return hit;
        }
    }

    /// <summary>Fetches an http(s):// or file:// address off the main thread.</summary>
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task task;
        public byte[] bytes { get; private set; }
        public string error { get; private set; }
        public string text => bytes == null ? "" : System.Text.Encoding.UTF8.GetString(bytes);
        public bool isDone => task.IsCompleted;

        public WWW(string url)
        {
            task = Task.Run(async () =>
            {
                try
                {
                    Uri uri = new Uri(url);
                    if (uri.IsFile) bytes = File.ReadAllBytes(uri.LocalPath);
                    else
                    {
                        HttpResponseMessage response = await client.GetAsync(uri);
                        if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
                        else bytes = await response.Content.ReadAsByteArrayAsync();
                    }
                }
                catch (Exception e) { error = e.Message; }
            });
        }

        /// <summary>The frame loop waits here so that a run does not depend on how fast frames go.</summary>
        internal void Wait() => task.Wait(TimeSpan.FromSeconds(15));
    }

    /// <summary>Stand-in for the phone's Java side: each call is printed.</summary>
    public class AndroidJavaObject
    {
        protected readonly string className;
        public AndroidJavaObject(string className) { this.className = className; }
        public void Call(string methodName, params object[] args) =>
            Console.WriteLine("Java " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
        public T CallStatic<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(className) : default;
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type type;
        public RequireComponent(Type type) { this.type = type; }
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }
}

namespace UnityEngine.AI
{
    /// <summary>Moves its object straight toward the destination at speed; there is no mesh.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public bool isStopped;
        Vector3? destination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        internal void Move()
        {
            if (enabled && !isStopped && destination is Vector3 d && gameObject.activeInHierarchy)
                transform.position = Vector3.MoveTowards(transform.position, d, speed * Time.deltaTime);
        }
    }
}
