// The start: a short host that does the engine's part. It builds scene 0 (menu), 1 (loading) and
// 2 (game) from the scripts of src/, steps the frames of the stand-in in stubs/UnityEngine and
// takes typed commands from standard input, one a line.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps the objects of the loaded scene in statics so that Status and the tests can reach them;
/// BuildMenu and BuildGame set them again at each load of scene 0 or 2, and until then they still
/// point at the objects of the scene built before.
/// </summary>
public static class Host
{
    // What the status line shows of the loaded scene.
    public static GameObject help, backgroundSound;
    public static ControlPlayer player;
    public static GameObject pausePanel, failDialog;
    public static Text meter, currentDistance, bestDistance;

    /// <summary>
    /// Uses a Data folder under the working directory as Application.dataPath, where PlayerPrefs
    /// and screenshots go, and reads commands until standard input ends, printing the status line
    /// after each one.
    /// </summary>
    public static void Main()
    {
        string dataPath = Path.Combine(Directory.GetCurrentDirectory(), "Data");
        Directory.CreateDirectory(dataPath);
        Begin(dataPath);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Trimmed, so that surrounding blanks do not make a handler name unknown.
            Run(line.Trim());
            Console.WriteLine(Status());
        }
    }

    // Builds scene 0 and runs its first frame, so that its scripts have started.
    public static void Begin(string dataPath)
    {
        Engine.Start(dataPath, Build);
        Engine.Step();
    }

    /// <summary>
    /// Picks the command by its words: "wait N" steps time, "key K" presses a key for one frame,
    /// and anything else, such as "wait x" whose number does not parse, is taken whole as a handler
    /// name. The number is parsed with the invariant culture, so "0.5" reads the same in any
    /// locale.
    /// </summary>
    public static void Run(string command)
    {
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 2 && words[0] == "wait"
            && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
            Wait(seconds);
        else if (words.Length == 2 && words[0] == "key" && Enum.TryParse(words[1], out KeyCode key))
        {
            // Engine.Step clears the pressed keys at its end, so a key is seen only by the scripts
            // of this one frame.
            Engine.Press(key);
            Engine.Step();
        }
        else if (!CallHandler(command))
            Console.WriteLine("unknown command: " + command);
    }

    public static void Wait(float seconds)
    {
        // Rounds to the nearest whole step of 0.02 s: 0.52 gives 26 steps, 1 gives 50, and
        // anything under half a step gives none.
        double steps = Math.Round(seconds / Engine.StepSeconds);
        for (int i = 0; i < steps; i++) Engine.Step();
    }

    // Calls a public handler of an active script, as that scene's UI button would.
    private static bool CallHandler(string name)
    {
        // Only components of active objects in the loaded scene are searched, in scene order, and
        // the first script that declares a public parameterless instance method of that name is
        // the one called.
        foreach (MonoBehaviour script in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
        {
            // DeclaredOnly leaves out methods inherited from the base classes, so names such as
            // ToString or GetType do not count as handlers.
            MethodInfo handler = script.GetType().GetMethod(name,
                BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, Type.EmptyTypes);
            if (handler == null) continue;
            // DoNotWrapExceptions lets an exception from the handler reach the caller as itself
            // rather than as a TargetInvocationException.
            handler.Invoke(script, BindingFlags.DoNotWrapExceptions, null, null, null);
            return true;
        }
        return false;
    }

    public static string Status()
    {
        // An "audio" pref that was never set reads as 0 here.
        if (Application.loadedLevel == 0)
            return $"scene 0 menu: help {Shown(help)}, audio {PlayerPrefs.GetInt("audio")}, "
                + $"background sound {(backgroundSound.audio.mute ? "muted" : "on")}";
        if (Application.loadedLevel == 1)
            return "scene 1 loading";
        // Each field read below was set by BuildGame, so this branch expects scene 2 to have been
        // built through Build.
        FlagSword sword = player._isSword.GetComponent<FlagSword>();
        string status = $"scene 2 game: meter \"{meter.text}\", {(player.isRun ? "running" : "not running")}, "
            + $"sword {(sword.gameObject.activeSelf ? sword.count + " charges" : "off")}, pause panel {Shown(pausePanel)}";
        return failDialog.activeSelf
            ? status + $", fail dialog: \"{currentDistance.text}\" best \"{bestDistance.text}\""
            : status;
    }

    private static string Shown(GameObject panel) => panel.activeSelf ? "shown" : "hidden";

    /// <summary>
    /// The object joins the loaded scene as soon as it is constructed; only x and z can be given,
    /// so y is always 0.
    /// </summary>
    private static GameObject Make(string name, string tag = "Untagged", float x = 0, float z = 0, bool active = true)
    {
        GameObject go = new GameObject(name) { tag = tag };
        go.transform.position = new Vector3(x, 0, z);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Engine calls this after each level load. The camera is made in every scene, tagged
    /// MainCamera so that Camera.main finds it, and carries the ScreenShot script in each scene,
    /// which the test taking a screenshot from the menu relies on.
    /// </summary>
    private static void Build(int level)
    {
        GameObject camera = Make("camera", "MainCamera", 0, -6);
        camera.AddComponent<Camera>();
        camera.AddComponent<ScreenShot>();
        // Any level other than 0 and 1 is built as the game.
        if (level == 0) BuildMenu();
        else if (level == 1) BuildLoading();
        else BuildGame(camera);
    }

    private static void BuildMenu()
    {
        // The help panel starts hidden; ShowHelp and HideHelp switch it.
        MenuManager menu = Make("menu").AddComponent<MenuManager>();
        menu._help = help = Make("help panel", active: false);
        menu.eventButton = new AudioClip("click");
        menu.eventBG = new AudioClip("background music");
        menu.BtnSound = Make("sound button");
        menu.backgroundSound = backgroundSound = Make("background sound");
        // Gives the background sound object an AudioSource with the background clip, so Status can
        // read its mute flag.
        backgroundSound.AddComponent<AudioSource>().clip = menu.eventBG;
    }

    // The loading object is kept into scene 2, where the run starts once its timer destroys it.
    private static void BuildLoading()
    {
        // Status and the tests look this object up by its "loading" tag.
        GameObject loading = Make("loading", "loading");
        loading.AddComponent<Loading>()._Loading = loading;
        // The tests expect the run to start about 2 s after scene 2 is built.
        loading.AddComponent<DestroyGameObj>()._timer = 2f;
    }

    private static GameObject Zombie(float x, float z, Quaternion rotation)
    {
        GameObject walker = Make("zombie", "zombie", x, z);
        walker.transform.rotation = rotation;
        // CharacterController is a Collider, so the 1x2x1 box takes part in the trigger checks of
        // the frame step.
        walker.AddComponent<CharacterController>().size = new Vector3(1, 2, 1);
        walker.AddComponent<Animation>();
        walker.AddComponent<zombie>();
        walker.AddComponent<Flag>();
        return walker;
    }

    private static void BuildGame(GameObject camera)
    {
        GameObject body = Make("player", "player");
        body.AddComponent<CharacterController>().size = new Vector3(1, 2, 1);
        body.AddComponent<Animation>();
        player = body.AddComponent<ControlPlayer>();
        // Parented after both are placed, so the camera keeps its offset of z -6 from the player
        // and follows it.
        camera.transform.parent = body.transform;

        // The sword, pause button and clock start hidden; the tests expect the pause button and
        // clock to show once the run starts.
        player._isSword = Make("sword", active: false);
        player._isSword.AddComponent<FlagSword>();
        player._btnPause = Make("pause button", active: false);
        player._clock = Make("clock", active: false);
        // Blood is kept out of the scene as a template, and each clone carries a 1 s
        // DestroyGameObj timer.
        player.blood = Engine.Prefab(Make("blood"));
        player.blood.AddComponent<DestroyGameObj>()._timer = 1f;

        // The fail dialog starts hidden, and HighScore on it fills the two distance texts.
        failDialog = player._PanelDialogFail = Make("fail dialog", "fail", active: false);
        HighScore highScore = failDialog.AddComponent<HighScore>();
        highScore._currentDistance = currentDistance = Make("current distance").AddComponent<Text>();
        highScore._txtBestDistance = bestDistance = Make("best distance").AddComponent<Text>();

        // Behind the player and moving with it, it sends passed zombies and pick-ups back to their pools.
        GameObject back = Make("event destroy", z: -10);
        // A box 60 wide and 1 deep, set 10 units behind the player before parenting so that it
        // keeps that offset.
        back.AddComponent<Collider>().size = new Vector3(60, 10, 1);
        back.AddComponent<EventDestroy>();
        back.transform.parent = body.transform;

        // The zombies face the player: a half turn around the y axis.
        RandomZombie randomZombie = player.rd = Make("zombie pool", z: -100).AddComponent<RandomZombie>();
        // The tests expect this point to stay 60 units ahead of the player while the run goes on.
        randomZombie._PosRandom = Make("zombie point", z: 60).transform;
        randomZombie._ControlPlayer = player;
        // Eight pool zombies at z -100; the tests reach them by index, 0 to 7, in the order built
        // here.
        for (int i = 0; i < 8; i++) Zombie(0, -100, new Quaternion(0, 1, 0, 0));

        SwordEffect swordEffect = Make("sword pool", z: -120).AddComponent<SwordEffect>();
        swordEffect._PosRandomEffect = Make("sword point", x: -20, z: 40).transform;
        swordEffect._ControlPlayer = player;
        for (int i = 0; i < 3; i++)
        {
            // Three pick-ups tagged "effect", waiting at the pool's z of -120.
            GameObject pickUp = Make("sword pick-up", "effect", z: -120);
            pickUp.AddComponent<Collider>();
            pickUp.AddComponent<Flag>();
        }

        for (int i = 0; i < 2; i++)
        {
            // Two road pieces 40 long, at z 0 and 40; a test expects a passed piece to jump to 80.
            GameObject map = Make("map piece", z: 40 * i);
            map.AddComponent<LoopMaps>().Z_lenght = 40;
            map.AddComponent<Renderer>();
            map.AddComponent<RoadLoop>();
        }

        GameObject meterObject = Make("meter");
        meter = meterObject.AddComponent<Text>();
        // The meter reads "0 meter" before DistanceMeters first writes to it.
        meter.text = "0 meter";
        DistanceMeters distance = meterObject.AddComponent<DistanceMeters>();
        distance.control = player;
        // The start point sits at the origin, where the player starts.
        distance.startPoint = Make("start point");
        distance._mester = meter;

        WorldManager world = Make("game canvas").AddComponent<WorldManager>();
        world._panelDialog = pausePanel = Make("pause panel", active: false);
        world.eventButton = new AudioClip("click");
        world.rd = randomZombie;
        // WorldManager gets the zombie pool and the player; the tests expect pausing to stop both.
        world._ctr = player;

        // Off the road, zombies made by Spawning walk forward into the Finish trigger in about a minute.
        Spawning spawning = Make("zombie spawner", x: 500).AddComponent<Spawning>();
        // The template is built at the origin with no turn and then taken out of the scene, so
        // only its clones walk.
        spawning._zombie = Engine.Prefab(Zombie(0, 0, Quaternion.identity));
        spawning.PointRun = spawning.transform;
        // A box 300 wide across x 500 and 1 deep at z 120; a test moves it near the spawned
        // zombies.
        GameObject finish = Make("finish", x: 500, z: 120);
        finish.AddComponent<Collider>().size = new Vector3(300, 10, 1);
        finish.AddComponent<Finish>()._char = player;
    }
}
