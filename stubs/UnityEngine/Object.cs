// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour, MonoBehaviour and Transform.
// Objects live in the loaded scenes; Awake, Start, Update and the messages are called by Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;
        public virtual string name { get => objectName; set => objectName = value; }
        internal virtual bool Dead => destroyed;

        static bool IsDead(Object o) => ReferenceEquals(o, null) || o.Dead;
        public static bool operator ==(Object a, Object b) => IsDead(a) || IsDead(b) ? IsDead(a) && IsDead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsDead(o);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static GameObject Instantiate(GameObject original) => original.Clone();
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = original.Clone();
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        /// <summary>The components of type T on active objects.</summary>
        public static T[] FindObjectsOfType<T>() => Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            // A Component passed here is ignored, unlike Unity, which removes it from its object.
            // A GameObject goes at the end of the frame, as in Unity.
            if (obj is GameObject go) Engine.doomed.Add(go);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        Scene ownScene;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        public GameObject gameObject => this;
        public Scene scene => transform.parent != null ? transform.parent.gameObject.scene : ownScene;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            ownScene = SceneManager.building ?? SceneManager.GetActiveScene();
            transform = new Transform();
            Attach(transform);
            Engine.objects.Add(this);
        }

        void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        /// <summary>Active objects by name; a name with '/' is a path from a root object.</summary>
        public static GameObject Find(string name)
        {
            if (name.Contains('/'))
            {
                string[] path = name.Split('/', 2);
                Transform found = Find(path[0])?.transform.Find(path[1]);
                return found != null && found.gameObject.activeInHierarchy ? found.gameObject : null;
            }
            return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value && SceneManager.building == null) Engine.Awaken(this);
        }

        public bool CompareTag(string value) => tag == value;

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            Attach(c);
            if (SceneManager.building == null) Engine.Awaken(this);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default;
            T own = GetComponent<T>();
            if (own != null) return own;
            foreach (Transform child in transform)
            {
                T found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default;
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.GetComponent<T>();
                if (found != null) return found;
            }
            return default;
        }

        /// <summary>Calls the method on every MonoBehaviour of this object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
            {
                Engine.Send(script, methodName, value);
            }
        }

        /// <summary>Copies this object with its children and components and their field values. References
        /// into the copied hierarchy point at the copies, as Unity does.</summary>
        internal GameObject Clone()
        {
            var map = new Dictionary<object, object>();
            GameObject copy = CloneTree(null, map);
            foreach (KeyValuePair<object, object> pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
            {
                for (Type type = pair.Key.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (var field in type.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
                    {
                        object value = field.GetValue(pair.Key);
                        field.SetValue(pair.Value, value != null && map.TryGetValue(value, out object mapped) ? mapped : value);
                    }
                }
            }
            copy.name = name + "(Clone)";
            if (SceneManager.building == null) Engine.Awaken(copy);
            return copy;
        }

        GameObject CloneTree(Transform parent, Dictionary<object, object> map)
        {
            var copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            map[this] = copy;
            map[transform] = copy.transform;
            foreach (Component c in components.Where(c => !(c is Transform)))
            {
                var made = (Component)Activator.CreateInstance(c.GetType());
                copy.Attach(made);
                map[c] = made;
            }
            foreach (Transform child in transform)
            {
                child.gameObject.CloneTree(copy.transform, map);
            }
            return copy;
        }

        internal void Kill()
        {
            foreach (Transform child in transform.Cast<Transform>().ToList()) child.gameObject.Kill();
            destroyed = true;
            transform.parent?.children.Remove(transform);
            Engine.objects.Remove(this);
        }
    }

    public class Component : Object
    {
        internal bool awoken;
        internal bool started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag => gameObject.tag;
        internal override bool Dead => destroyed || gameObject.destroyed;

        public bool CompareTag(string value) => gameObject.CompareTag(value);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the routine to its first yield now; Engine resumes it after the frame's Updates.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine(routine, this);
            Engine.routines.Add(coroutine);
            coroutine.Advance();
            return coroutine;
        }

        public void StopCoroutine(Coroutine routine) => routine.done = true;

        public static void print(object message) => Debug.Log(message);
    }

    /// <summary>World position is the parent's plus the local one; no rotation or scale is applied.</summary>
    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation;

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        /// <summary>Keeps the world position.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }

        public Transform root => parentTransform == null ? this : parentTransform.root;

        /// <summary>Direct children by name, active or not; a path with '/' goes down level by level.</summary>
        public Transform Find(string name)
        {
            Transform found = this;
            foreach (string part in name.Split('/'))
            {
                found = found?.children.FirstOrDefault(c => c.name == part);
            }
            return found;
        }

        public IEnumerator GetEnumerator() => children.GetEnumerator();
    }
}
