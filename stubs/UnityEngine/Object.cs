// A plain stand-in for the Unity engine, which cannot run here: objects, components, messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        public string name;

        // Copies a GameObject with its components and their fields into the scene, and sends Awake.
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
            // The rotation argument is ignored here, and only a GameObject can be copied; Unity
            // applies the rotation and copies any Object.
            GameObject o = original as GameObject, g = new GameObject(o.name + "(Clone)", true) { layer = o.layer, tag = o.tag };
            g.components.Clear();
            foreach (Component c in o.components) {
                Component k = (Component)c.MemberwiseClone();
                k.gameObject = g;
                g.components.Add(k);
            }
            g.transform.position = position;
            g.Enter();
            return g as T;
        }

        /// <summary>
        /// Removes a GameObject at once and ignores components; Unity destroys either, at the end
        /// of the frame.
        /// </summary>
        public static void Destroy(Object obj) {
            if (obj is GameObject g && g.inScene) g.Leave();
        }

        public static void DontDestroyOnLoad(Object obj) => ((GameObject)obj).kept = true;
    }

    public class GameObject : Object {
        internal static readonly List<GameObject> scene = new();
        internal readonly List<Component> components = new();
        internal bool inScene, kept;
        public int layer;
        public string tag;
        public bool active = true;

        // A prefab is kept out of the scene: not found, sent no messages, not removed by scene loads.
        public GameObject(string name, bool prefab = false) {
            this.name = name;
            AddComponent<Transform>();
            if (!prefab) Enter();
        }

        public Transform transform => (Transform)components[0];
        public static GameObject Find(string name) => scene.FirstOrDefault(g => g.active && g.name == name);
        public static GameObject FindWithTag(string tag) => scene.FirstOrDefault(g => g.active && g.tag == tag);
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        Component AddComponent(Type type) {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!components.Any(r.type.IsInstanceOfType)) AddComponent(r.type);
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (inScene) (c as MonoBehaviour)?.Send("Awake");
            return c;
        }

        /// <summary>
        /// A name no script has is skipped silently, unlike Unity, whose default SendMessage logs
        /// an error when nothing receives it.
        /// </summary>
        public void SendMessage(string methodName, object value = null) {
            foreach (MonoBehaviour s in components.OfType<MonoBehaviour>().ToList()) s.Send(methodName, value);
        }

        internal void Enter() {
            inScene = true;
            scene.Add(this);
            SendMessage("Awake");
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
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component, IEnumerable {
        Transform parentTransform;
        readonly List<Transform> children = new();
        public Vector3 position, localScale = new Vector3(1, 1, 1);

        public Transform parent {
            get => parentTransform;
            set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
        }

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class MonoBehaviour : Component {
        internal bool started;

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));

        // Calls a message by name, private methods too.
        internal void Send(string methodName, object value = null) {
            MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m?.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
        }
    }

    public class Rigidbody2D : Component {
        public Vector2 velocity;
        /// <summary>
        /// Only stored: Engine.Frame moves bodies by velocity alone, so unlike Unity no gravity
        /// ever pulls them.
        /// </summary>
        public float gravityScale = 1;
    }

    public class Collider2D : Component { }

    // Animation and sound print one line each in their place.
    public class Animator : Component {
        public void SetTrigger(string name) => Console.WriteLine($"{gameObject.name}: animator trigger {name}");
        public void SetBool(string name, bool value) => Console.WriteLine($"{gameObject.name}: animator {name} = {value}");
    }

    public class AudioSource : Component {
        public void Play() => Console.WriteLine($"{gameObject.name}: sound plays");
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute {
        internal Type type;
        public RequireComponent(Type type) => this.type = type;
    }

    public class ExecuteInEditMode : Attribute { }
}
