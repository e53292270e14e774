// One test a job, through the example's scenes and commands, then the rules the jobs rest on.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit makes a new instance per test, so each starts a fresh run; all tests share the engine's
/// static state, hence parallel runs are off.
/// </summary>
public class JobTests {
    /// <summary>
    /// Collects all output of the test; Do returns all of it so far, not only the latest commands.
    /// </summary>
    readonly StringWriter log = new StringWriter();

    public JobTests() {
        Console.SetOut(log);
        // Begin's own wait leaves each test at t=0.10.
        Play.Begin();
    }

    string Do(params string[] commands) {
        foreach (string c in commands) Play.Command(c);
        return log.ToString();
    }

    static GameObject Find(string name) => GameObject.Find(name);
    /// <summary>
    /// Throws when there is no level or no player.
    /// </summary>
    static Controller Player => LevelLogic.Instance().player.GetComponent<Controller>();
    static float PlatformX(string wait) { Play.Command(wait); return Find("platform").transform.position.x; }

    [Fact] public void RunAndZeroInputKeepsFacing() {
        // The stub engine never applies gravity, so the vertical speed of 5 from the jump is still
        // there after stop.
        Assert.Contains("speed=(-10, 5) facing=-1", Do("touch ground", "jump", "left"));
        Assert.Contains("speed=(0, 5) facing=-1", Do("stop"));
    }

    [Fact] public void Jump() => Assert.Matches("jump: sound plays\n.*speed=\\(0, 5\\).*jumps_remaining=0", Do("touch ground", "jump"));

    [Fact] public void LandAndLeaveGround() {
        Assert.Matches("jump = False\n.*onground=True jumps_remaining=1", Do("touch ground"));
        Assert.Matches("jump = True\n.*onground=False", Do("leave ground"));
    }

    [Fact] public void DieAndRestart() {
        // Begin ends at t=0.10, touch spikes plays to 0.20, right to 0.30.
        Assert.Matches("die: sound plays\n.*trigger die\n.*jump = False\n(.*\n)*t=0.30 .* player=\\(0, 1, 0\\) speed=\\(0, 0\\).*dead=True", Do("touch spikes", "right"));
        Assert.Equal(0, Player.GetComponent<Rigidbody2D>().gravityScale);
        // stop brings t to 0.40, wait 2 to 2.40.
        Assert.Matches("este es el nivel 0\nt=2.40 .* player=\\(0, 1, 0\\).*dead=False", Do("stop", "wait 2"));
    }

    /// <summary>
    /// wait 2.5 plays 125 frames.
    /// </summary>
    [Fact] public void WinAndNextScene() => Assert.Matches("end: sound plays\n(.*\n)*.*scene=1_uno", Do("touch goal", "wait 2.5"));

    [Fact] public void OneGameAcrossScenes() {
        GameLogic first = GameLogic.thegame;
        Assert.Contains("este es el nivel 1", Do("touch goal", "wait 2.5"));
        // After this destroy no object named game is found, though Build made one for 1_uno as
        // well.
        UnityEngine.Object.Destroy(first.gameObject);
        Assert.Null(Find("game"));
    }

    [Fact] public void StartLevel() {
        Assert.Equal("(0, 1, 0)", Player.transform.position.ToString());
        Assert.Same(Player.gameObject, GameObject.FindWithTag("MainCamera").GetComponent<CamFollow>().target);
    }

    [Fact] public void CameraFollow() {
        Do("touch ground", "jump", "right", "stop");
        // right plays 5 frames of 0.02 s at x speed 10, moving 1; the camera keeps y=1 and z=-10.
        Assert.Equal("(1, 1, -10)", GameObject.FindWithTag("MainCamera").transform.position.ToString());
    }

    [Fact] public void PickUpMail() {
        Assert.Contains("pick\npickup: sound plays\nmusic: sound plays", Do("touch mail"));
        Assert.Null(Find("mail"));
    }

    [Fact] public void Reveal() => Assert.Matches("no active object named 'bonus'\n(.*\n)*bonus is at", Do("where bonus", "touch secret", "where bonus"));

    [Fact] public void EndMarker() => Assert.Contains("goal: animator trigger done", Do("touch goal"));

    /// <summary>
    /// wait 5 takes the time from 0.10 to 5.10.
    /// </summary>
    [Fact] public void MovingPlatformGoesThereAndBack() => Assert.InRange(PlatformX("wait 5"), 4.9f, 4.95f);

    [Fact] public void MovingPlatformStartsAtAlfaposInALaterScene() {
        Do("touch goal", "wait 2.5");
        // wait 0 plays no frames and only reads the position.
        Assert.InRange(PlatformX("wait 0"), 2, 3);
    }

    [Fact] public void EditorView() {
        Find("platform").GetComponent<Wander>().alfapos = 0.5f;
        Engine.EditorFrame();
        // Halfway along the path from x=2 to x=6 is x=4.
        Assert.Equal(4, Find("platform").transform.position.x);
        Assert.Contains("path: gizmo line RGBA(0, 1, 0, 1) from (2, 0, 0) to (6, 0, 0)", log.ToString());
    }

    [Fact] public void SecondJumpInMidAirNeedsAJumpLeft() {
        string[] jumps = { "touch ground", "jump", "leave ground", "jump" };
        // A split gives one more part than matches: 2 parts means one jump sound.
        Assert.Equal(2, Do(jumps).Split("jump: sound").Length);
        Play.Begin();
        Player.max_jumps = 2;
        // The log keeps the first half's single sound, so 4 parts means two more jumps here.
        Assert.Equal(4, Do(jumps).Split("jump: sound").Length);
    }

    [Fact] public void LevelnumFrom1000LeadsBackToIntro() {
        LevelLogic.Instance().levelnum = 1001;
        // Index 1 is the text after the end sound, so the intro text must come after the win.
        Assert.Contains("nivel 0", Do("touch goal", "wait 2.5").Split("end: sound")[1]);
    }

    [Fact] public void NoRespawnSpawnsNoPlayerAndInstancesAreNullWithoutTheirObjects() {
        SceneManager.LoadScene("1_uno");
        UnityEngine.Object.Destroy(Find("respawn"));
        // The scene loaded at t=0.10, so one wait reaches 0.20; the camera still sits at x=0.
        Assert.Matches("No respawn object\n(.*\n)*t=0.20 scene=1_uno player=none camera_x=0", Do("wait 0.1"));
        UnityEngine.Object.Destroy(Find("audio"));
        UnityEngine.Object.Destroy(Find("level"));
        Assert.Null(GameAudio.Instance());
        Assert.Null(LevelLogic.Instance());
    }

    [Fact] public void WanderWrapsAndTakesZeroSpeedAsSlowest() {
        Find("platform").GetComponent<Wander>().goandback = false;
        Assert.InRange(PlatformX("wait 5"), 3.05f, 3.1f);
        // Loads directly, with no frames played, for a fresh platform.
        SceneManager.LoadScene("1_uno");
        Find("platform").GetComponent<Wander>().dalfapersec = 0;
        // With zero speed the platform still moves a little in 1 s.
        Assert.InRange(PlatformX("wait 1"), 2, 2.05f);
    }

    [Fact] public void GetPosClampsAlfa() {
        LinearMovePath path = Find("path").GetComponent<LinearMovePath>();
        Assert.Equal(new Vector2(2, 0), path.GetPos(-1));
        Assert.Equal(new Vector2(6, 0), path.GetPos(2));
    }
}
