// The start: does the host's part that Unity would. It builds every scene's objects in place of the
// scene files, loads 0_intro, then plays the game from commands read one a line from standard input.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Play {
    public const int groundLayer = 8, killLayer = 9, endLayer = 10;
    public static readonly string[] scenes = { "0_intro", "1_uno", "2_dos", "3_tres", "4_cuatro", "5_cinco", "z_final" };
    public static GameObject playerPrefab;

    public static void Main() {
        Begin();
        string line;
        while ((line = Console.ReadLine()) != null) {
            Command(line);
        }
    }

    // A new run of the player: an empty engine, the player prefab, then 0_intro and its first frames.
    public static void Begin() {
        Engine.Reset();
        GameLogic.thegame = null;
        playerPrefab = new GameObject("player", true);
        playerPrefab.AddComponent<PlayerInput>();
        playerPrefab.AddComponent<Collider2D>();
        Controller control = playerPrefab.GetComponent<Controller>();
        control.groundlayers.value = 1 << groundLayer;
        control.killLayers.value = 1 << killLayer;
        control.endLayers.value = 1 << endLayer;
        SceneManager.sceneLoaded -= Build;
        SceneManager.sceneLoaded += Build;
        SceneManager.LoadScene(scenes[0]);
        Command("wait 0.1");
    }

    // The same layout for every scene; only levelnum differs.
    static void Build(Scene scene, LoadSceneMode mode) {
        int n = Array.IndexOf(scenes, scene.name);
        LevelLogic level = Make("level", 0, 0).AddComponent<LevelLogic>();
        level.levelnum = n == scenes.Length - 1 ? 1000 : n;
        level.playerPrefab = playerPrefab;
        Make("game", 0, 0).AddComponent<GameLogic>();
        GameObject audio = Make("audio", 0, 0);
        GameAudio sounds = audio.AddComponent<GameAudio>();
        sounds.jump = Make("jump", 0, 0, audio).AddComponent<AudioSource>();
        sounds.die = Make("die", 0, 0, audio).AddComponent<AudioSource>();
        sounds.pickup = Make("pickup", 0, 0, audio).AddComponent<AudioSource>();
        sounds.end = Make("end", 0, 0, audio).AddComponent<AudioSource>();
        sounds.music = Make("music", 0, 0, audio).AddComponent<AudioSource>();
        GameObject camera = Make("camera", 0, 0);
        camera.transform.position = new Vector3(0, 1, -10);
        camera.tag = "MainCamera";
        camera.AddComponent<CamFollow>();
        Make("respawn", 0, 1);
        Make("ground", 0, 0, null, groundLayer);
        Make("spikes", 3, 0, null, killLayer);
        Make("goal", 6, 0, null, endLayer).AddComponent<EndDetector>();
        Make("mail", 1, 1, null, 0).AddComponent<DestroyOnTouch>();
        GameObject secret = Make("secret", 4, 1, null, 0);
        secret.AddComponent<Aparecer>();
        Make("bonus", 4, 2, secret);
        GameObject path = Make("path", 2, 0);
        path.AddComponent<LinearMovePath>().delta = new Vector2(4, 0);
        Make("platform", 2, 0, path, 0).AddComponent<Wander>().goandback = true;
    }

    // A scene object under parent when one is given; a touchable one has a collider on its layer.
    static GameObject Make(string name, float x, float y, GameObject parent = null, int layer = -1) {
        GameObject g = new GameObject(name);
        g.transform.position = new Vector2(x, y);
        g.transform.parent = parent?.transform;
        if (layer >= 0) {
            g.layer = layer;
            g.AddComponent<Collider2D>();
        }
        return g;
    }

    // Handles one command line, then runs its play frames at 50 a second and prints the state.
    public static void Command(string line) {
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string name = words.Length > 1 ? words[1].Trim() : "";
        float seconds = 0.1f;
        switch (words.Length > 0 ? words[0] : "") {
            case "right": Input.SetAxis("Horizontal", 1); break;
            case "left": Input.SetAxis("Horizontal", -1); break;
            case "stop": Input.SetAxis("Horizontal", 0); break;
            case "jump": Input.PressButton("Jump"); break;
            case "edit": Engine.EditorFrame(); break;
            case "touch":
            case "leave":
                if (!Contact(name, words[0] == "touch" ? "OnTriggerEnter2D" : "OnTriggerExit2D")) return;
                break;
            case "wait":
                if (!float.TryParse(name, out seconds) || seconds < 0) {
                    Console.WriteLine("wait needs a number of seconds");
                    return;
                }
                break;
            case "where":
                GameObject g = GameObject.Find(name);
                Console.WriteLine(g != null ? name + " is at " + g.transform.position : "no active object named '" + name + "'");
                return;
            default:
                Console.WriteLine("unknown command '" + line.Trim() + "': right, left, stop, jump, touch NAME, leave NAME, wait SECONDS, edit, where NAME");
                return;
        }
        for (int i = (int)Math.Round(seconds * 50); i > 0; i--) Engine.Frame(0.02f);
        Console.WriteLine(State());
    }

    // Unity sends each of the two colliders the other's.
    static bool Contact(string name, string message) {
        GameObject player = Player(), other = GameObject.Find(name);
        if (player == null || other == null || other.GetComponent<Collider2D>() == null) {
            Console.WriteLine(player == null ? "there is no player now" : "no active object named '" + name + "' with a collider");
            return false;
        }
        player.SendMessage(message, other.GetComponent<Collider2D>());
        other.SendMessage(message, player.GetComponent<Collider2D>());
        return true;
    }

    public static GameObject Player() {
        LevelLogic level = LevelLogic.Instance();
        return level != null && level.player != null && GameObject.Find(level.player.name) == level.player ? level.player : null;
    }

    static string State() {
        GameObject player = Player(), camera = GameObject.FindWithTag("MainCamera");
        string s = $"t={Time.time:0.00} scene={SceneManager.GetActiveScene().name} player=";
        if (player != null) {
            Controller c = player.GetComponent<Controller>();
            Vector3 p = player.transform.position;
            Vector2 v = player.GetComponent<Rigidbody2D>().velocity;
            s += $"({p.x:0.00}, {p.y:0.00}) speed=({v.x:0.00}, {v.y:0.00}) facing={player.transform.localScale.x} onground={c.onground} jumps_remaining={c.jumps_remaining} dead={c.dead}";
        } else {
            s += "none";
        }
        return s + (camera != null ? $" camera_x={camera.transform.position.x:0.00}" : "");
    }
}
