/*
 * Stand-in for the engine's object model: Object (with destroyed-equals-null), GameObject,
 * Component, Transform, RectTransform, Behaviour and MonoBehaviour. Messages and coroutines are
 * run by Engine, the headless player loop that the host drives.
 */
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
        public string name { get; set; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object other) => other is Object o ? this == o : other is null && this == null;
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        /// <summary>
        /// Gives the bare name, while Unity's ToString adds the type in parentheses.
        /// </summary>
        public override string ToString() => name;

        public static Object Instantiate(Object original) => Engine.Clone(original);
        public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original);
        public static void Destroy(Object obj) => Engine.Destroy(obj, 0f);
        public static void Destroy(Object obj, float t) => Engine.Destroy(obj, t);
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // Only this object is flagged, so a scene load still destroys children under its
            // transform; Unity keeps a root object's whole hierarchy.
            if (go != null) go.keep = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, keep, asset;
        public Transform transform { get; internal set; }

        public GameObject(string name = "GameObject") : this(name, true) { }
        internal GameObject(string name, bool register)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            if (register) Engine.Register(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !asset && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public GameObject gameObject => this;

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Engine.ActiveChanged(this, value);
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            // The name is copied once: unlike Unity, where a component's name is its game object's
            // name, later renames don't carry over.
            c.name = name;
            components.Add(c);
        }

        public Component AddComponent(Type type)
        {
            Component c;
            if (type == typeof(RectTransform))
            {
                var rect = new RectTransform { position = transform.position, localScale = transform.localScale, parent = transform.parent };
                components[components.IndexOf(transform)] = rect;
                rect.gameObject = this;
                rect.name = name;
                transform = rect;
                return rect;
            }
            c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            Engine.Added(c);
            return c;
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T t) return t;
            return default;
        }

        public static GameObject Find(string name) =>
            Engine.Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        float angle;
        public Vector3 position { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
        /// <summary>
        /// Positions here are world positions only: moving a parent leaves its children in place,
        /// unlike Unity.
        /// </summary>
        public Transform parent { get; set; }
        public void SetParent(Transform p) { parent = p; }
        public Quaternion rotation { get => Quaternion.FromZ(angle); set => angle = value.ZDegrees; }
        public Vector3 eulerAngles { get => new Vector3(0, 0, ((angle % 360) + 360) % 360); set => angle = value.z; }
        public void Rotate(Vector3 eulers) { angle += eulers.z; }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get; set; }
    }

    public class Behaviour : Component
    {
        internal bool awoken, started;
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void StopCoroutine(IEnumerator routine) => Engine.StopCoroutines(this, routine);
        public void StopCoroutine(Coroutine routine) => Engine.StopCoroutines(this, routine?.routine);
        public void StopAllCoroutines() => Engine.StopCoroutines(this, null);
        public static void print(object message) => Debug.Log(message);
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored, so AddComponent adds no required component, unlike Unity.
        /// </summary>
        public RequireComponent(Type type) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
}
