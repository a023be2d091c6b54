// Stand-in for the Unity engine, which cannot run here: the objects and components that the
// game's scripts and the host in example/ use, with only the members that they call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // A destroyed object, like a missing one, converts to false.
        public static implicit operator bool(Object o) => o != null && !o.destroyed;

        public static void Destroy(GameObject obj, float t = 0f) => Engine.Destroy(obj, t);

        public static void DontDestroyOnLoad(GameObject target) => target.kept = true;

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = new GameObject(original.name + "(Clone)");
            clone.tag = original.tag;
            clone.activeSelf = original.activeSelf;
            foreach (Component c in original.components.Where(c => !(c is Transform)))
                clone.components.Add(c.CloneTo(clone));
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return clone;
        }

        // The components of the loaded scene's active objects.
        public static T[] FindObjectsOfType<T>() where T : Component =>
            Engine.scene.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<T>()).ToArray();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf = true;
        internal bool kept;
        internal readonly List<Component> components = new List<Component>();

        // A new object joins the loaded scene.
        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.scene.Add(this);
        }

        public GameObject gameObject => this;
        public Transform transform => GetComponent<Transform>();
        public Animation animation => GetComponent<Animation>();
        public AudioSource audio => GetComponent<AudioSource>();
        public Renderer renderer => GetComponent<Renderer>();

        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public static GameObject FindWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.scene.Where(g => g.activeSelf && g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public Animation animation => gameObject.animation;
        public AudioSource audio => gameObject.audio;
        public Renderer renderer => gameObject.renderer;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        internal virtual Component CloneTo(GameObject owner)
        {
            Component c = (Component)MemberwiseClone();
            c.gameObject = owner;
            return c;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        // The routine runs to its first yield at once; the frame step resumes it when its wait is over.
        public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);

        internal override Component CloneTo(GameObject owner)
        {
            MonoBehaviour c = (MonoBehaviour)base.CloneTo(owner);
            c.started = false;
            return c;
        }
    }

    public class Transform : Component
    {
        private Vector3 local;
        private Transform parentTransform;
        public Quaternion rotation = Quaternion.identity;

        public Vector3 position
        {
            get => parentTransform == null ? local : parentTransform.position + local;
            set => local = parentTransform == null ? value : value - parentTransform.position;
        }

        // A child keeps its world position when parented and then moves with its parent.
        public Transform parent
        {
            get => parentTransform;
            set { Vector3 p = position; parentTransform = value; position = p; }
        }

        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

        public void Translate(Vector3 translation) => position += rotation * translation;
    }

    // A trigger box of the given size around its object's position.
    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);

        internal bool Overlaps(Collider o)
        {
            Vector3 a = transform.position, b = o.transform.position;
            return System.Math.Abs(a.x - b.x) * 2 < size.x + o.size.x
                && System.Math.Abs(a.y - b.y) * 2 < size.y + o.size.y
                && System.Math.Abs(a.z - b.z) * 2 < size.z + o.size.z;
        }
    }

    // No physics: Move only moves the transform.
    public class CharacterController : Collider
    {
        public void Move(Vector3 motion) => transform.position += motion;
    }

    public class AnimationState
    {
        public float speed = 1f;
        internal float time = -1f;
    }

    // The clips are missing art: each is a blank placeholder that plays for 1 s at speed 1.
    public class Animation : Component
    {
        private Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public AnimationState this[string clip]
        {
            get
            {
                if (!states.ContainsKey(clip)) states[clip] = new AnimationState();
                return states[clip];
            }
        }

        // Both stop the other clips; a clip that already plays goes on without rewinding.
        public void Play(string clip)
        {
            foreach (var s in states.Where(s => s.Key != clip)) s.Value.time = -1f;
            if (!IsPlaying(clip)) this[clip].time = 0f;
        }

        public void CrossFade(string clip) => Play(clip);

        public void Stop(string clip) => this[clip].time = -1f;

        public bool IsPlaying(string clip) => this[clip].time >= 0f;

        internal void Advance(float dt)
        {
            foreach (AnimationState s in states.Values.Where(s => s.time >= 0f))
            {
                s.time += dt * s.speed;
                if (s.time >= 1f) s.time = -1f;
            }
        }

        internal override Component CloneTo(GameObject owner)
        {
            Animation c = (Animation)base.CloneTo(owner);
            c.states = new Dictionary<string, AnimationState>();
            return c;
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) => this.name = name;
    }

    // There is no sound device: Play prints which object played.
    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool mute;

        public void Play() => System.Console.WriteLine("sound: " + gameObject.name + " plays " + clip?.name);
    }

    public class Camera : Component
    {
        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }
}
