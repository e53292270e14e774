// A plain stand-in for the Unity engine, which cannot run here: the objects and components that the
// scripts in src/ use, and what the engine does for them. No assets, rendering, physics solving or sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        public string name;

        // Copies a GameObject with its children and components, puts it into the scene and sends Awake.
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
            GameObject copy = ((GameObject)(Object)original).Copy(null);
            copy.transform.position = position;
            copy.Enter();
            return (T)(Object)copy;
        }

        public static void Destroy(Object obj) {
            if (obj is GameObject g && g.inScene) {
                g.transform.parent = null;
                g.Leave();
            }
        }

        public static void DontDestroyOnLoad(Object obj) {
            ((GameObject)obj).kept = true;
        }
    }

    public class GameObject : Object {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene, kept;
        public int layer;
        public string tag = "Untagged";
        public bool active = true;

        // A prefab is kept out of the scene: not found, sent no messages, not removed by scene loads.
        public GameObject(string name = "New Game Object", bool prefab = false) {
            this.name = name;
            AddComponent<Transform>();
            if (!prefab) Enter();
        }

        public Transform transform { get { return (Transform)components[0]; } }

        public static GameObject Find(string name) {
            return scene.FirstOrDefault(g => g.active && g.name == name);
        }

        public static GameObject FindWithTag(string tag) {
            return scene.FirstOrDefault(g => g.active && g.tag == tag);
        }

        public T GetComponent<T>() {
            return components.OfType<T>().FirstOrDefault();
        }

        // Adds first each [RequireComponent] type that the object lacks.
        public T AddComponent<T>() where T : Component {
            return (T)AddComponent(typeof(T));
        }

        Component AddComponent(Type type) {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true)) {
                if (!components.Any(r.type.IsInstanceOfType)) AddComponent(r.type);
            }
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (inScene) (c as MonoBehaviour)?.Send("Awake");
            return c;
        }

        // Calls the named method, private ones too, on every script of the object.
        public void SendMessage(string methodName, object value) {
            foreach (MonoBehaviour s in components.OfType<MonoBehaviour>().ToList()) s.Send(methodName, value);
        }

        internal GameObject Copy(Transform parent) {
            GameObject g = new GameObject(parent == null ? name + "(Clone)" : name, true) { layer = layer, tag = tag, active = active };
            g.components.Clear();
            foreach (Component c in components) {
                Component k = (Component)c.MemberwiseCopy();
                k.gameObject = g;
                g.components.Add(k);
            }
            g.transform.children = new List<Transform>();
            g.transform.parentTransform = null;
            g.transform.parent = parent;
            foreach (Transform child in transform) child.gameObject.Copy(g.transform);
            return g;
        }

        internal void Enter() {
            inScene = true;
            scene.Add(this);
            foreach (MonoBehaviour s in components.OfType<MonoBehaviour>().ToList()) s.Send("Awake");
            foreach (Transform child in transform) child.gameObject.Enter();
        }

        internal void Leave() {
            inScene = false;
            scene.Remove(this);
            Engine.invokes.RemoveAll(i => i.script.gameObject == this);
            foreach (Transform child in transform) child.gameObject.Leave();
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() {
            return gameObject.GetComponent<T>();
        }

        internal object MemberwiseCopy() {
            return MemberwiseClone();
        }
    }

    public class Transform : Component, IEnumerable {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent {
            get { return parentTransform; }
            set {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public IEnumerator GetEnumerator() {
            return children.ToList().GetEnumerator();
        }
    }

    public class MonoBehaviour : Component {
        internal bool started;

        internal bool live { get { return gameObject.inScene && gameObject.active; } }

        public void Invoke(string methodName, float time) {
            Engine.invokes.Add((this, methodName, Time.time + time));
        }

        internal void Send(string methodName, object value = null) {
            MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m?.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
        }
    }

    public class Rigidbody2D : Component {
        public Vector2 velocity;
        public float gravityScale = 1;
    }

    public class Collider2D : Component { }

    // Animation and sound print one line each in their place.
    public class Animator : Component {
        public void SetTrigger(string name) {
            Console.WriteLine(gameObject.name + ": animator trigger " + name);
        }

        public void SetBool(string name, bool value) {
            Console.WriteLine(gameObject.name + ": animator " + name + " = " + value);
        }
    }

    public class AudioSource : Component {
        public void Play() {
            Console.WriteLine(gameObject.name + ": sound plays");
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute {
        internal Type type;

        public RequireComponent(Type type) {
            this.type = type;
        }
    }

    public class ExecuteInEditMode : Attribute { }
}
