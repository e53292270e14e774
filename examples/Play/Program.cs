// The start, doing the host's part: builds the scenes, loads 0_intro, plays from commands on stdin.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Play {
    /// <summary>
    /// Physics layer numbers; Begin turns them into the player's masks and Build puts the touchable
    /// scene objects on them.
    /// </summary>
    const int groundLayer = 8, killLayer = 9, endLayer = 10;
    /// <summary>
    /// Scene order: a scene's index here is its levelnum, so 2_dos gets 2, and 0_intro is the first
    /// one loaded.
    /// </summary>
    static readonly string[] scenes = { "0_intro", "1_uno", "2_dos", "3_tres", "4_cuatro", "5_cinco", "z_final" };
    static GameObject playerPrefab;

    public static void Main() {
        Begin();
        for (string line; (line = Console.ReadLine()) != null;) Command(line);
    }

    // A new run: an empty engine, the player prefab as the Inspector sets it, then 0_intro's first frames.
    public static void Begin() {
        Engine.Reset();
        // Engine.Reset clears the scene but not this static field, so a new run clears it here.
        GameLogic.thegame = null;
        // The true flag keeps the prefab out of the scene, so adding components to it sends no
        // Awake.
        playerPrefab = new GameObject("player", true);
        playerPrefab.AddComponent<PlayerInput>();
        playerPrefab.AddComponent<Collider2D>();
        Controller control = playerPrefab.GetComponent<Controller>();
        // A mask holds one bit per layer: layer 8 gives 1 << 8 = 256.
        control.groundlayers.value = 1 << groundLayer;
        control.killLayers.value = 1 << killLayer;
        control.endLayers.value = 1 << endLayer;
        SceneManager.sceneLoaded -= Build;
        // Removing first keeps Build registered once when Begin runs again; twice would build each
        // scene's objects twice.
        SceneManager.sceneLoaded += Build;
        SceneManager.LoadScene(scenes[0]);
        // Plays 5 frames so the first scene's scripts start; a run's first printed state is at
        // t=0.10.
        Command("wait 0.1");
    }

    // The same layout for every scene; only levelnum differs.
    static void Build(Scene scene, LoadSceneMode mode) {
        LevelLogic level = Make("level").AddComponent<LevelLogic>();
        // z_final gets 1000; a name missing from scenes would give -1 from Array.IndexOf.
        level.levelnum = scene.name == "z_final" ? 1000 : Array.IndexOf(scenes, scene.name);
        level.playerPrefab = playerPrefab;
        Make("game").AddComponent<GameLogic>();
        GameObject audio = Make("audio");
        GameAudio sounds = audio.AddComponent<GameAudio>();
        foreach (string sound in new[] { "jump", "die", "pickup", "end", "music" })
            typeof(GameAudio).GetField(sound).SetValue(sounds, Make(sound, audio).AddComponent<AudioSource>());
        GameObject camera = Make("camera");
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 1, -10);
        camera.AddComponent<CamFollow>();
        Make("respawn").transform.position = new Vector2(0, 1);
        Make("ground", null, groundLayer);
        Make("spikes", null, killLayer);
        Make("goal", null, endLayer).AddComponent<EndDetector>();
        Make("mail", null, 0).AddComponent<DestroyOnTouch>();
        GameObject secret = Make("secret", null, 0);
        secret.AddComponent<Aparecer>();
        Make("bonus", secret);
        GameObject path = Make("path");
        path.transform.position = new Vector2(2, 0);
        // The path runs from x=2 to x=2+4=6, as GetPosClampsAlfa checks.
        path.AddComponent<LinearMovePath>().delta = new Vector2(4, 0);
        Make("platform", path, 0).AddComponent<Wander>().goandback = true;
    }

    // A scene object; a touchable one has a collider on its layer.
    static GameObject Make(string name, GameObject parent = null, int layer = -1) {
        GameObject g = new GameObject(name);
        g.transform.parent = parent?.transform;
        // Only an object given a layer, even 0, gets a collider and so can be touched; the default
        // -1 leaves layer 0 and no collider.
        if (layer >= 0) { g.layer = layer; g.AddComponent<Collider2D>(); }
        return g;
    }

    // Handles one command, then plays its frames at 50 a second and prints the state.
    public static void Command(string line) {
        // The added space makes Split always give two parts: 'jump' becomes ['jump', ''], and
        // 'touch ground' gives the name 'ground'.
        string[] words = (line.Trim() + " ").Split(' ', 2);
        string name = words[1].Trim();
        float seconds = 0.1f;
        switch (words[0]) {
            case "right": Input.SetAxis("Horizontal", 1); break;
            case "left": Input.SetAxis("Horizontal", -1); break;
            case "stop": Input.SetAxis("Horizontal", 0); break;
            // Seen by GetButtonDown only in the first play frame after this.
            case "jump": Input.PressButton("Jump"); break;
            // Runs one editor frame, then the usual 5 play frames.
            case "edit": Engine.EditorFrame(); break;
            case "touch": case "leave":
                GameObject player = LevelLogic.Instance()?.player, other = GameObject.Find(name);
                if (player == null || other?.GetComponent<Collider2D>() == null) {
                    Console.WriteLine($"no player, or nothing to touch named '{name}'");
                    return;
                }
                string message = words[0] == "touch" ? "OnTriggerEnter2D" : "OnTriggerExit2D";
                player.SendMessage(message, other.GetComponent<Collider2D>());
                other.SendMessage(message, player.GetComponent<Collider2D>());
                break;
            case "wait":
                // Negative or unparsable seconds play nothing; 'wait 0' plays no frames but still
                // prints the state.
                if (float.TryParse(name, out seconds) && seconds >= 0) break;
                Console.WriteLine("wait takes seconds");
                return;
            case "where":
                GameObject g = GameObject.Find(name);
                Console.WriteLine(g != null ? $"{name} is at {g.transform.position}" : $"no active object named '{name}'");
                return;
            default:
                Console.WriteLine($"unknown command '{line.Trim()}'");
                return;
        }
        // Fixed 0.02 s frames: 2.5 s rounds to 125 frames, 0.1 s to 5.
        for (int i = (int)Math.Round(seconds * 50); i > 0; i--) Engine.Frame(0.02f);
        // Null when there is no level or no player; the line then says player=none.
        Controller c = LevelLogic.Instance()?.player?.GetComponent<Controller>();
        Console.WriteLine($"t={Time.time:0.00} scene={SceneManager.GetActiveScene().name} player=" + (c == null ? "none" :
            $"{c.transform.position} speed={c.GetComponent<Rigidbody2D>().velocity} facing={c.transform.localScale.x}"
            + $" onground={c.onground} jumps_remaining={c.jumps_remaining} dead={c.dead}")
            + $" camera_x={GameObject.FindWithTag("MainCamera")?.transform.position.x:0.##}");
    }
}
