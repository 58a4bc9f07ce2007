// A stand-in for the Unity engine, not Unity's code: objects, components, the scene's hierarchy and
// coroutines, as plain as the game's scripts allow.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // Unity's null check: a destroyed object compares equal to null and is false.
        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        /// <summary>
        /// Only references are compared, so a destroyed object does not Equals null here; Unity's
        /// Equals treats it as null, as == does.
        /// </summary>
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        /// <summary>
        /// The object goes at once, mid-frame, where Unity waits until after the current Update
        /// loop; a Transform is silently kept, where Unity logs an error.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go) go.Remove();
            else if (obj is Component c && !(c is Transform)) c.Remove();
        }

        /// <summary>
        /// A component passed as original throws an InvalidCastException here; Unity copies its
        /// GameObject and returns the copied component.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object =>
            (T)(Object)((GameObject)(Object)original).Clone(false, Vector3.zero, Quaternion.identity);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)(Object)((GameObject)(Object)original).Clone(true, position, rotation);

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var go in Engine.objects)
                if (go.activeInHierarchy)
                    foreach (var c in go.components)
                        if (c is T t) return t;
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal bool awoken, started;
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
        public override string ToString() => gameObject.name + " (" + GetType().Name + ")";

        internal void Remove()
        {
            destroyed = true;
            gameObject.components.Remove(this);
            Engine.coroutines.RemoveAll(c => c.owner == this);
        }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        public bool enabled
        {
            get => _enabled;
            set
            {
                bool was = _enabled;
                _enabled = value;
                // Disabling calls nothing here; Unity calls OnDisable.
                if (value && !was && awoken && gameObject.activeInHierarchy) Engine.Call(this, "OnEnable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(c);
            Engine.Step(c);
            return c;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var c in Engine.coroutines.Where(c => c.owner == this && c.routine == routine).ToArray()) Engine.Stop(c);
        }

        public void StopAllCoroutines()
        {
            foreach (var c in Engine.coroutines.Where(c => c.owner == this).ToArray()) Engine.Stop(c);
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double until;
        internal int frame;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type type;
        public RequireComponent(Type type) { this.type = type; }
    }

    public sealed class ExecuteInEditMode : Attribute { }

    public sealed class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    public sealed class GameObject : Object
    {
        /// <summary>
        /// Any string is taken as a tag; Unity throws when the tag is not defined in the project.
        /// </summary>
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public GameObject gameObject => this;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool CompareTag(string tag) => this.tag == tag;

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            // Deactivating calls no OnDisable here, unlike Unity.
            if (activeInHierarchy) Wake();
        }

        // Awake (once) and OnEnable for the components of an object that has become active.
        void Wake()
        {
            foreach (var c in components.ToArray()) Engine.Enable(c);
            foreach (var child in transform.children.ToArray())
                if (child.gameObject.activeSelf) child.gameObject.Wake();
        }

        void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!components.Any(r.type.IsInstanceOfType)) AddComponent(r.type);
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (activeInHierarchy) Engine.Enable(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }

        // Components on inactive objects are left out, as Unity does by default.
        public T[] GetComponentsInChildren<T>() => !activeSelf ? new T[0] :
            components.OfType<T>().Concat(transform.children.SelectMany(t => t.gameObject.GetComponentsInChildren<T>())).ToArray();

        /// <summary>
        /// Only a whole name matches; Unity also reads a name with slashes as a path through the
        /// hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        /// <summary>
        /// An undefined tag gives null here, where Unity throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);

        // The engine's messages (OnTriggerEnter, OnBecameVisible, ...) reach the scripts this way;
        // private methods included.
        public void SendMessage(string methodName, object value)
        {
            if (!activeInHierarchy) return;
            // A message no script receives is dropped silently; Unity's default logs an error.
            foreach (var c in components.OfType<MonoBehaviour>().ToArray()) Engine.Call(c, methodName, value);
        }

        internal void Remove()
        {
            foreach (var child in transform.children.ToArray()) child.gameObject.Remove();
            foreach (var c in components.ToArray()) c.Remove();
            destroyed = true;
            transform.SetParent(null);
            Engine.objects.Remove(this);
        }

        // A registered prefab is an asset: out of the scene, never started or updated.
        internal void MakeAsset()
        {
            Engine.objects.Remove(this);
            foreach (var child in transform.children) child.gameObject.MakeAsset();
        }

        // Instantiate: copies the hierarchy and its components' fields, with references into the
        // copied hierarchy pointed at the copies.
        internal GameObject Clone(bool place, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var root = CloneTree(null, map);
            root.name = name + "(Clone)";
            // Every instance field is copied, private and unserialized ones too; Unity copies only
            // the fields it serializes.
            foreach (var pair in map)
                if (pair.Key is Component c && !(c is Transform))
                    for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
                        foreach (var f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public
                                     | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
                            f.SetValue(pair.Value, Remap(f.GetValue(c), map));
            if (place)
            {
                var turn = rotation * Quaternion.Inverse(transform.rotation);
                foreach (var pair in map)
                    if (pair.Key is Transform t)
                    {
                        var copy = (Transform)pair.Value;
                        copy.position = position + turn * (t.position - transform.position);
                        copy.rotation = turn * t.rotation;
                    }
            }
            if (root.activeSelf) root.Wake();
            return root;
        }

        GameObject CloneTree(Transform parent, Dictionary<object, object> map)
        {
            var go = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            map[this] = go;
            map[transform] = go.transform;
            go.transform.position = transform.position;
            go.transform.rotation = transform.rotation;
            go.transform.localScale = transform.localScale;
            go.transform.SetParent(parent);
            foreach (var c in components.Where(c => !(c is Transform)))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(copy);
                map[c] = copy;
            }
            foreach (var child in transform.children) child.gameObject.CloneTree(go.transform, map);
            return go;
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value != null && map.TryGetValue(value, out var copy)) return copy;
            // Only Object arrays are remapped; a list or other object field in the copy keeps the
            // original's instance, where Unity gives the copy its own serialized lists.
            if (value is Object[] array)
            {
                var result = (Object[])array.Clone();
                for (int i = 0; i < result.Length; i++) result[i] = (Object)Remap(array[i], map);
                return result;
            }
            return value;
        }
    }

    // World position and rotation are kept directly; the parent is for the hierarchy only.
    public sealed class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get => _parent; set => SetParent(value); }

        public void SetParent(Transform parent)
        {
            _parent?.children.Remove(this);
            _parent = parent;
            parent?.children.Add(this);
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up { get => rotation * Vector3.up; set => rotation = Quaternion.FromToRotation(Vector3.up, value); }
        public Vector3 eulerAngles => rotation.eulerAngles;

        // Both in the object's own axes, as Unity's default Space.Self.
        public void Translate(Vector3 translation) => position += rotation * translation;
        public void Rotate(Vector3 axis, float angle) => Rotate(axis, angle, Space.Self);
        public void Rotate(Vector3 axis, float angle, Space relativeTo) =>
            rotation = relativeTo == Space.World ? Quaternion.AngleAxis(angle, axis) * rotation : rotation * Quaternion.AngleAxis(angle, axis);
    }

    public enum Space { World, Self }
}
