// Stand-in for the Unity engine, written from the scripts' calls to let them run outside Unity;
// it is not Unity's code. Objects, components and the scene they live in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public string name { get; set; }

        /// <summary>
        /// Copies the object, its active state, position and scale, and each component field by field.
        /// </summary>
        public static GameObject Instantiate(GameObject original) => Instantiate(original, null);

        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            var copy = new GameObject(original.name + "(Clone)");
            copy.SetActive(original.activeSelf);
            copy.layer = original.layer;
            copy.transform.position = original.transform.position;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.SetParent(parent);
            foreach (var component in original.components)
                if (!(component is Transform))
                    copy.Attach(component.Copy());
            return copy;
        }

        /// <summary>
        /// Takes effect at the end of the frame; null or an object already gone is left alone.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj && !Engine.doomed.Contains(obj))
                Engine.doomed.Add(obj);
        }

        public static implicit operator bool(Object obj) => !(obj is null) && !obj.destroyed;

        public static bool operator ==(Object x, Object y) => x ? ReferenceEquals(x, y) : !y;

        public static bool operator !=(Object x, Object y) => !(x == y);

        public override bool Equals(object other) => other is Object obj && this == obj;

        public override int GetHashCode() => base.GetHashCode();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = Attach(new Transform());
            Engine.scene.Add(this);
        }

        public Transform transform { get; }

        public GameObject gameObject => this;

        public int layer { get; set; }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => activeSelf = value;

        public static GameObject Find(string name) => Engine.scene.Find(obj => obj.name == name && obj.activeInHierarchy);

        public T GetComponent<T>()
        {
            foreach (var component in components)
                if (component is T found)
                    return found;
            return default(T);
        }

        /// <summary>
        /// As the serializer does for a component put on an object, each public field left null
        /// that holds an array, a string or a UnityEvent gets an empty one.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T();
            foreach (var field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                var type = field.FieldType;
                if (field.GetValue(component) != null)
                    continue;
                if (type.IsArray)
                    field.SetValue(component, Array.CreateInstance(type.GetElementType(), 0));
                else if (type == typeof(string))
                    field.SetValue(component, string.Empty);
                else if (typeof(UnityEventBase).IsAssignableFrom(type))
                    field.SetValue(component, Activator.CreateInstance(type));
            }
            return Attach(component);
        }

        /// <summary>
        /// Calls the named method, public or not, on each MonoBehaviour of this object.
        /// </summary>
        public void SendMessage(string methodName)
        {
            foreach (var component in components.ToArray())
                if (component is MonoBehaviour)
                    Engine.Call(component, methodName);
        }

        internal T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component Copy() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Runs the routine to its first yield at once; the engine resumes it in later frames.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine(this, routine);
            if (routine.MoveNext())
                Engine.coroutines.Add(coroutine);
            return coroutine;
        }
    }

    /// <summary>
    /// No matrices: position is the world position and a child does not follow its parent.
    /// </summary>
    public sealed class Transform : Component
    {
        readonly List<Transform> children = new List<Transform>();
        Transform parent_transform;

        public Vector3 position { get; set; }

        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

        public Transform parent
        {
            get => parent_transform;
            set => SetParent(value);
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform parent)
        {
            parent_transform?.children.Remove(this);
            parent_transform = parent;
            parent?.children.Add(this);
        }
    }

    public sealed class Coroutine
    {
        readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        readonly int started_frame;
        float waited;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
            started_frame = Engine.frame;
        }

        /// <summary>
        /// False once the routine has ended or its object is destroyed or deactivated.
        /// </summary>
        internal bool Resume()
        {
            if (!owner || !owner.gameObject.activeInHierarchy)
                return false;
            if (started_frame == Engine.frame)
                return true;
            if (routine.Current is WaitForSeconds wait && (waited += Time.deltaTime) < wait.seconds)
                return true;
            waited = 0;
            return routine.MoveNext();
        }
    }

    /// <summary>
    /// The host's side of the stand-in, not Unity API: it runs frames and empties the scene.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        internal static int frame;

        /// <summary>
        /// One frame: Start once and then Update on each running behaviour, the coroutines, and
        /// last the frame's Destroy calls.
        /// </summary>
        public static void Frame(float seconds)
        {
            frame++;
            Time.deltaTime = seconds;
            var behaviours = new List<MonoBehaviour>();
            foreach (var obj in scene)
                foreach (var component in obj.components)
                    if (component is MonoBehaviour behaviour)
                        behaviours.Add(behaviour);
            foreach (var behaviour in behaviours)
                if (Runs(behaviour) && started.Add(behaviour))
                    Call(behaviour, "Start");
            foreach (var behaviour in behaviours)
                if (Runs(behaviour) && started.Contains(behaviour))
                    Call(behaviour, "Update");
            foreach (var coroutine in coroutines.ToArray())
                if (!coroutine.Resume())
                    coroutines.Remove(coroutine);
            foreach (var obj in doomed)
            {
                obj.destroyed = true;
                if (obj is Component component)
                    component.gameObject.components.Remove(component);
                if (obj is GameObject gone)
                {
                    scene.Remove(gone);
                    gone.transform.SetParent(null);
                    foreach (var part in gone.components)
                        part.destroyed = true;
                }
            }
            doomed.Clear();
        }

        /// <summary>
        /// Empties the scene, as loading another scene would.
        /// </summary>
        public static void Clear()
        {
            scene.Clear();
            doomed.Clear();
            coroutines.Clear();
            started.Clear();
            Time.deltaTime = 0;
        }

        static bool Runs(MonoBehaviour behaviour) => behaviour && behaviour.enabled && behaviour.gameObject.activeInHierarchy;

        internal static void Call(object target, string methodName)
        {
            var method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }
}
