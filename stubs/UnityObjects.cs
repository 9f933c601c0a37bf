// Stand-in for the Unity engine's object model (UnityEngine: Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform and the built-in components the scripts use). Plain
// working behaviour: destroyed objects read as null, Instantiate copies a hierarchy, SendMessage
// calls methods by name, a Transform composes world values through its parents.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string _name;
        public virtual string name { get => _name; set => _name = value; }

        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => (!a && !b) || ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object b ? this == b : o is null && !this;
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

        public static void Destroy(Object obj)
        {
            // Destroy acts at once here, removing the object from the scene and marking it
            // destroyed, unlike Unity, which waits until the end of the frame and sends OnDisable
            // and OnDestroy.
            if (!obj) return;
            if (obj is GameObject go) go.Remove();
            else if (obj is Component c) { c.gameObject.components.Remove(c); c.destroyed = true; }
            else obj.destroyed = true;
        }

        public static void Destroy(Object obj, float t) => Host.destroys.Add((obj, Time.time + t));

        public static T[] FindObjectsOfType<T>() where T : Component =>
            GameObject.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object copy = Instantiate(original);
            Transform t = copy is GameObject g ? g.transform : ((Component)copy).transform;
            t.position = position;
            t.rotation = rotation;
            return copy;
        }

        /// <summary>Copies the GameObject with its children and components. Public fields are copied as
        /// Unity serialises them: lists, arrays and [Serializable] classes by value, references into the
        /// copied hierarchy pointing at the copies.</summary>
        public static Object Instantiate(Object original)
        {
            // Anything that is neither a GameObject nor a Component fails this cast here, unlike
            // Unity, which also copies assets such as textures.
            GameObject source = original is GameObject g ? g : ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map.ToList())
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, pair.Value, map);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag, activeSelf = source.activeSelf };
            go.transform.Attach(parent);
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObject = go;
                go.components.Add(n);
                if (c is Behaviour b) ((Behaviour)n).enabled = b.enabled;
                map[c] = n;
            }
            foreach (Transform child in source.transform.children) CloneTree(child.gameObject, go.transform, map);
            return go;
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out Object copy) ? copy : o;
            if (v is Array a)
            {
                Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
                return n;
            }
            if (v is IList list && v.GetType().IsGenericType)
            {
                var n = (IList)Activator.CreateInstance(v.GetType());
                foreach (object item in list) n.Add(CopyValue(item, map));
                return n;
            }
            if (v != null && !(v is string) && v.GetType().IsClass && v.GetType().IsSerializable)
            {
                object n = Activator.CreateInstance(v.GetType());
                CopyFields(v, n, map);
                return n;
            }
            return v;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            // Only public instance fields are copied here, unlike Unity, which also copies private
            // fields marked [SerializeField] and skips those marked [NonSerialized].
            foreach (FieldInfo f in from.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                f.SetValue(to, CopyValue(f.GetValue(from), map));
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> scene = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf = true;

        public GameObject(string name)
        {
            this.name = name;
            var t = new Transform { gameObject = this };
            components.Add(t);
            scene.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        public bool active => activeInHierarchy;

        /// <summary>Going inactive sends OnDisable to the enabled behaviours that were active, as Unity does.</summary>
        public void SetActive(bool value)
        {
            // Only deactivation is handled here; activating sends no OnEnable, unlike Unity.
            if (!value && activeInHierarchy) Disabled();
            activeSelf = value;
        }

        void Disabled()
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().Where(b => b.enabled).ToList()) Host.Call(b, "OnDisable");
            foreach (Transform child in transform.children.ToList()) if (child.gameObject.activeSelf) child.gameObject.Disabled();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // The component is only created and attached here, while Unity calls Awake and
            // OnEnable on a new MonoBehaviour at once.
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        /// <summary>
        /// The name must match exactly here; Unity also accepts a path with slashes.
        /// </summary>
        public static GameObject Find(string name) => scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        public void SendMessage(string methodName) => SendMessage(methodName, null, false, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver) => SendMessage(methodName, value, true, options);

        void SendMessage(string methodName, object value, bool withValue, SendMessageOptions options)
        {
            bool received = false;
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
                received |= Host.Call(b, methodName, withValue ? new[] { value } : new object[0]);
            if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
        }

        internal void Remove()
        {
            foreach (Transform child in transform.children.ToList()) child.gameObject.Remove();
            transform.Attach(null);
            destroyed = true;
            foreach (Component c in components) c.destroyed = true;
            scene.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public void SendMessage(string methodName) => gameObject.SendMessage(methodName);
        public void SendMessage(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver) => gameObject.SendMessage(methodName, value, options);
    }

    public class Behaviour : Component
    {
        bool _enabled = true;

        /// <summary>Disabling an active behaviour sends it OnDisable, as Unity does.</summary>
        public bool enabled
        {
            get => _enabled;
            set
            {
                // Enabling again sends no OnEnable here, unlike Unity.
                if (_enabled && !value && gameObject.activeInHierarchy && this is MonoBehaviour b) Host.Call(b, "OnDisable");
                _enabled = value;
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public void Invoke(string methodName, float time) => Host.invokes.Add((this, methodName, Time.time + time));
    }

    public class Transform : Component
    {
        Transform _parent;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        internal void Attach(Transform parent)
        {
            _parent?.children.Remove(this);
            _parent = parent;
            parent?.children.Add(this);
        }

        /// <summary>Setting the parent keeps the world position and rotation, as in Unity.</summary>
        public Transform parent
        {
            get => _parent;
            // World scale is not kept here, unlike Unity, whose parent setter keeps it as well.
            set { Vector3 p = position; Quaternion r = rotation; Attach(value); position = p; rotation = r; }
        }

        public Transform root => _parent is null ? this : _parent.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Only direct children are searched, by exact name; Unity's Find also follows a path with
        /// slashes.
        /// </summary>
        public Transform Find(string name) => children.FirstOrDefault(c => c.name == name);
        public Transform FindChild(string name) => Find(name);

        public Vector3 position
        {
            get => _parent is null ? localPosition : _parent.TransformPoint(localPosition);
            set => localPosition = _parent is null ? value : _parent.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => _parent is null ? localRotation : _parent.rotation * localRotation;
            set => localRotation = _parent is null ? value : Quaternion.Inverse(_parent.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 p = localPosition + localRotation * Vector3.Scale(localScale, point);
            return _parent is null ? p : _parent.TransformPoint(p);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 p = Quaternion.Inverse(localRotation) * ((_parent is null ? point : _parent.InverseTransformPoint(point)) - localPosition);
            return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        public Vector3 center;
    }

    /// <summary>What the physics engine hands to OnCollisionEnter; the host builds it.</summary>
    public class Collision
    {
        public Collision(GameObject other) { gameObject = other; }
        public GameObject gameObject { get; }
        public Transform transform => gameObject.transform;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        public Vector3 centerOfMass;
        /// <summary>Forces gather here until the host's physics step applies and clears them.</summary>
        internal Vector3 force;
        public void AddForce(Vector3 force) => this.force += force;
    }

    public class Animator : Behaviour { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        /// <summary>Stand-in only: every clip played at a point, for a run to read.</summary>
        public static List<(AudioClip clip, Vector3 position, float volume)> played = new List<(AudioClip, Vector3, float)>();
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying never goes back to false here, unlike Unity, where it turns false when the
        /// clip ends or is stopped.
        /// </summary>
        public void Play() => isPlaying = true;
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) => played.Add((clip, position, volume));
    }

    public class Texture2D : Object
    {
        /// <summary>
        /// The size is ignored and no pixel data is made, unlike Unity.
        /// </summary>
        public Texture2D(int width, int height) { }
    }

    public class Camera : Behaviour
    {
        public Rect pixelRect;
        public float orthographicSize = 5;
        public float fieldOfView = 60;

        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = transform.InverseTransformPoint(position);
            float f = Screen.height / 2f / (float)Math.Tan(fieldOfView * Math.PI / 360);
            return new Vector3(Screen.width / 2f + p.x / p.z * f, Screen.height / 2f + p.y / p.z * f, p.z);
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
        public Transform transform;
    }

    public static class Physics
    {
        /// <summary>The nearest active, solid collider on the ray, each taken as a sphere; a collider
        /// that holds the origin is not hit.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            hit = default;
            Vector3 d = direction.normalized;
            // Triggers are always skipped here, while Unity's Raycast hits triggers by default.
            foreach (Collider c in Object.FindObjectsOfType<Collider>().Where(c => !c.isTrigger))
            {
                var s = c as SphereCollider;
                float r = s ? s.radius : 0.5f;
                Vector3 oc = origin - c.transform.TransformPoint(s ? s.center : Vector3.zero);
                float b = Vector3.Dot(oc, d), disc = b * b - Vector3.Dot(oc, oc) + r * r;
                if (oc.magnitude < r || disc < 0) continue;
                float t = -b - (float)Math.Sqrt(disc);
                if (t < 0 || t > maxDistance || (hit.collider && t >= hit.distance)) continue;
                hit = new RaycastHit { point = origin + d * t, distance = t, collider = c, transform = c.transform };
            }
            return hit.collider;
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class HideInInspector : Attribute { }
}
