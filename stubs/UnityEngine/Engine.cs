// A plain stand-in for the Unity engine, which cannot run here: frames, input, log, gizmos, scene loads.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    // The stand-in's own class: the host calls it in place of Unity's player loop.
    public static class Engine {
        internal static readonly List<(MonoBehaviour script, string method, float due)> invokes = new();

        // A play frame: Start and Update, the Invokes that fall due, bodies moved by velocity, time on.
        public static void Frame(float seconds) {
            Input.down = Input.pressed;
            Input.pressed = new();
            Run(true);
            foreach (var i in invokes.Where(i => i.due <= Time.time).ToList())
                if (invokes.Remove(i)) i.script.Send(i.method);
            foreach (Rigidbody2D b in Live().SelectMany(g => g.components.OfType<Rigidbody2D>())) {
                Vector3 p = b.transform.position;
                b.transform.position = new Vector3(p.x + b.velocity.x * seconds, p.y + b.velocity.y * seconds, p.z);
            }
            Time.time += seconds;
        }

        // An editor frame: only [ExecuteInEditMode] scripts run, every script draws gizmos, time stands still.
        public static void EditorFrame() {
            Application.isPlaying = false;
            Run(false);
            foreach (GameObject g in Live()) { Gizmos.owner = g.name; g.SendMessage("OnDrawGizmos"); }
            Application.isPlaying = true;
        }

        // Empties the scene, time, input and Invokes, as a new run of the player does.
        public static void Reset() {
            foreach (GameObject g in GameObject.scene.ToList()) g.Leave();
            Input.axes.Clear();
            Input.pressed.Clear();
            Time.time = 0;
        }

        static List<GameObject> Live() => GameObject.scene.Where(g => g.active).ToList();

        static void Run(bool play) {
            var scripts = Live().SelectMany(g => g.components.OfType<MonoBehaviour>())
                .Where(s => play || s.GetType().IsDefined(typeof(ExecuteInEditMode), true)).ToList();
            foreach (MonoBehaviour s in scripts)
                if (!s.started && s.gameObject.inScene) { s.started = true; s.Send("Start"); }
            foreach (MonoBehaviour s in scripts)
                if (s.gameObject.inScene) s.Send("Update");
        }
    }

    public static class Time {
        public static float time { get; internal set; }
    }

    public static class Application {
        public static bool isPlaying { get; internal set; } = true;
    }

    // An axis holds the value last set; a button press is seen in the first play frame after it only.
    public static class Input {
        internal static readonly Dictionary<string, float> axes = new();
        internal static HashSet<string> pressed = new(), down = pressed;
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
        public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
        public static void PressButton(string buttonName) => pressed.Add(buttonName);
    }

    public static class Debug {
        public static void Log(object message) => Console.WriteLine(message);
    }

    // Drawing prints one line in its place.
    public static class Gizmos {
        internal static string owner;
        public static Color color;
        public static void DrawLine(Vector3 from, Vector3 to) => Console.WriteLine($"{owner}: gizmo line {color} from {from} to {to}");
    }
}

namespace UnityEngine.SceneManagement {
    public enum LoadSceneMode { Single }

    public struct Scene {
        public string name { get; internal set; }
    }

    // The host builds each scene's objects in a sceneLoaded handler, in place of the scene file.
    public static class SceneManager {
        static Scene active;
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static Scene GetActiveScene() => active;
        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);

        public static void LoadScene(string sceneName, LoadSceneMode mode) {
            foreach (GameObject g in GameObject.scene.Where(g => !g.kept).ToList())
                if (g.inScene) g.Leave();
            active = new Scene { name = sceneName };
            sceneLoaded?.Invoke(active, mode);
        }
    }
}
