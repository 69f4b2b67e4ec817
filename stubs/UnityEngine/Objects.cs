// Stand-in for the Unity engine (UnityEngine): game objects, components, transforms and the value
// types the scripts use. Nothing is rendered and no physics is simulated: the host calls the
// trigger messages itself.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) => o != null && !o.destroyed;
        public override string ToString() => name;

        /// <summary>
        /// Destruction is immediate here: the object stops testing true at once, and a GameObject
        /// leaves the scene list with its children. Unity delays destruction until after the
        /// current Update loop.
        /// </summary>
        public static void Destroy(Object o)
        {
            if (!o) return;
            o.destroyed = true;
            if (o is Component c) c.gameObject.components.Remove(c);
            if (o is GameObject g)
            {
                Engine.objects.Remove(g);
                g.components.ForEach(x => x.destroyed = true);
                g.transform.parent = null;
                foreach (Transform child in g.transform.children.ToArray()) Destroy(child.gameObject);
            }
        }

        /// <summary>
        /// Only MonoBehaviours are searched, so a type such as Transform gives null here, where
        /// Unity would return an active one.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object =>
            Engine.behaviours.Where(b => b.isActiveAndEnabled).OfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => active = value;

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this, name = name };
            components.Add(c);
            // Awake waits for the next Engine.Frame. Unity runs Awake inside AddComponent on an
            // active object, before fields set right after it.
            if (c is MonoBehaviour b) Engine.behaviours.Add(b);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// Active objects only, as in Unity.
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public bool CompareTag(string tag) => gameObject.tag == tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        public bool isActiveAndEnabled => enabled && !destroyed && gameObject.activeInHierarchy;
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        Vector3 angles;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        /// Read back in 0..360, as Unity gives them.
        public Vector3 localEulerAngles
        {
            get => angles;
            set => angles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z));
        }
        /// Parents' rotation is not composed: world is local.
        public Vector3 eulerAngles { get => localEulerAngles; set => localEulerAngles = value; }
        public Quaternion rotation { get => Quaternion.Euler(angles); set => localEulerAngles = value.eulerAngles; }

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        /// Children in parenting order.
        public Transform GetChild(int index) => children[index];

        static float Wrap(float angle) => (angle % 360 + 360) % 360;
    }

    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public record struct Quaternion(Vector3 eulerAngles)
    {
        public static Quaternion Euler(Vector3 euler) => new Quaternion(euler);
    }

    public record struct Color(float r, float g, float b, float a)
    {
        public static Color red => new Color(1, 0, 0, 1);
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public float mass = 1;
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider { }

    public class MeshRenderer : Behaviour { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        /// The last clip given to PlayOneShot; nothing is heard.
        public AudioClip played;

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip) => played = clip;
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class HeaderAttribute : Attribute
    {
        public int order;
        public HeaderAttribute(string header) { }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class HideInInspector : Attribute { }
}
