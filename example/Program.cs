// The start: plays the host's part. It builds the scene that the Unity scene file would hold, wires
// the public fields as the editor would, runs frames, and turns typed lines into clicks and touches.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the host with one scene at a time. Build fills the static fields again on every scene
/// load, so Do, State and the tests always reach the running scene's objects.
/// </summary>
public static class Game
{
    public static GameObject ball, cam;
    public static ButtonFunc buttons;
    public static Collide collide;
    /// <summary>
    /// The first ground block's GroundFollow, which holds the coin, gem and obstacle prefabs for
    /// tests to copy.
    /// </summary>
    public static GroundFollow firstBlock;
    public static Transform spike1, spike2;

    /// <summary>
    /// Boot clears storage, seeds Random with 0, builds through LoadScene and runs one frame. Input
    /// is then read until end of stream.
    /// </summary>
    public static void Main()
    {
        Engine.Boot(Build);
        Console.WriteLine(State());
        for (string line; (line = Console.ReadLine()) != null;)
            Console.WriteLine("> " + line + "\n" + Do(line));
    }

    /// <summary>
    /// Only objects in Engine.objects get Start, FixedUpdate and Update, take part in physics and
    /// raycasts, and are counted by State, so a prefab left out does nothing.
    /// </summary>
    static GameObject Obj(string name, string tag = "Untagged", bool inScene = true)
    {
        var o = new GameObject(name) { tag = tag };
        if (inScene)
            Engine.objects.Add(o);
        return o;
    }

    /// <summary>
    /// The box has the default size of 1, centred on position. A trigger gets OnTriggerEnter
    /// instead of OnCollisionEnter, and the ball never comes to rest on it.
    /// </summary>
    static GameObject Solid(string name, string tag, bool inScene, Vector3 position, bool trigger = false)
    {
        var o = Obj(name, tag, inScene);
        o.transform.position = position;
        o.AddComponent<Collider>().isTrigger = trigger;
        return o;
    }

    /// <summary>
    /// Screens start hidden unless asked. An inactive object's scripts get no messages, and State
    /// lists only active ones.
    /// </summary>
    static GameObject Screen(string name, bool on = false)
    {
        var o = Obj(name);
        o.SetActive(on);
        return o;
    }

    static Text Label(string name, string text = "", bool on = true)
    {
        var t = Screen(name, on).AddComponent<Text>();
        t.text = text;
        return t;
    }

    /// <summary>
    /// Four materials per kind, numbered 0 to 3, such as "Ball skin 2".
    /// </summary>
    static Material[] Skins(string kind) => Enumerable.Range(0, 4).Select(i => new Material(kind + " skin " + i)).ToArray();

    /// <summary>
    /// LoadScene calls this again after clearing the scene, so every object and field wired here is
    /// made afresh each time.
    /// </summary>
    public static void Build()
    {
        // A height-1 box centred at y 0.5 has its bottom at 0, the ground's top, so the ball
        // starts resting.
        ball = Solid("Ball", "Ball", true, new Vector3(0, 0.5f, 0.5f));
        var sound1 = Obj("Coin sound").AddComponent<AudioSource>();
        var sound2 = Obj("Crash sound").AddComponent<AudioSource>();
        Text coins = Label("Coins", "0"), lives = Label("Lives", "0"), highCoin = Label("Coin high score");

        // Prefabs, out of the scene.
        var effect = Obj("Particle effect", inScene: false);
        var dot = Obj("Ink dot", inScene: false);
        // Instantiate remaps only references to the prefab and its own components. Copies
        // therefore keep the scene's Coins label and coin sound, the same ones Collide holds.
        var coin = Solid("Coin", "Untagged", false, default, true);
        var coinCollect = coin.AddComponent<CoinCollect>();
        coinCollect.CoinCount = coins;
        coinCollect.ParticleEffect = effect;
        coinCollect.sound1 = sound1;
        coin.AddComponent<CoinDestroy>().ball = ball.transform;
        var gem = Solid("Gem", "Untagged", false, default, true);
        var gemCollect = gem.AddComponent<GemCollect>();
        gemCollect.GemCount = lives;
        gemCollect.ParticleEffect = effect;
        gemCollect.sound1 = sound1;
        var obstacle = Solid("Obstacle", "Obstacle", false, default);

        ball.AddComponent<Rigidbody>();
        var run = ball.AddComponent<InfiniteRun>();
        run.particle = effect;
        run.inkob = dot;
        run.ink = dot.transform;
        var follow = dot.AddComponent<FollowPencil>();
        follow.ball = ball.transform;
        follow.move = run;
        ball.AddComponent<Bound>().Ball = ball.transform;

        cam = Obj("Main Camera");
        cam.AddComponent<Camera>();
        var camFollow = cam.AddComponent<CamFollow>();
        camFollow.player = ball.transform;
        camFollow.offset = new Vector3(-6, 4, 0);

        // Size 100 by 1 by 10 around (10, -0.5, 0.5) spans x -40 to 60 and z -4.5 to 5.5, with its
        // top at y 0.
        var block = Solid("Ground", "Untagged", true, new Vector3(10, -0.5f, 0.5f));
        block.GetComponent<Collider>().size = new Vector3(100, 1, 10);
        var ground = firstBlock = block.AddComponent<GroundFollow>();
        ground.ground = ball.transform;
        ground.coinp = coin.transform;
        ground.obstrot = obstacle.transform;
        ground.Gemt = gem.transform;
        ground.groundobj = block;
        ground.coin = coin;
        ground.obstacle = obstacle;
        ground.gemstone = gem;

        var spikes = Obj("Spike trap").AddComponent<SpikeCode>();
        spikes.s1 = spike1 = Solid("Spike", "Obstacle", true, new Vector3(20, 0.5f, -0.25f)).transform;
        spikes.s2 = spike2 = Solid("Spike", "Obstacle", true, new Vector3(20, 0.5f, 1.75f)).transform;
        var timer = Obj("Timer").AddComponent<TimeControl>();
        timer.TimerText = Label("Time");
        timer.HighTime = Label("Highest time");
        timer.s1 = spike1;
        timer.s2 = spike2;

        var b = buttons = Obj("Canvas").AddComponent<ButtonFunc>();
        b.StartScreen = Screen("Start screen", true);
        b.RestartScreen = Screen("Restart screen");
        b.TransformScreen = Screen("Skin screen");
        b.PlayScreen = Screen("Play screen");
        b.SettingsScreen = Screen("Settings screen");
        b.Userscrn = Screen("Profile screen");
        b.TutorialScrn = Screen("Tutorial screen");
        b.tback = Screen("Tutorial back button");
        b.tenter = Screen("Tutorial enter button");
        b.purchscrn = Screen("Purchase screen");
        b.namebutton = Screen("Save name button");
        b.cross = Screen("Sound cross");
        b.user = Label("User", on: false);
        b.UserText = b.user.gameObject;
        b.coincnt = Label("Profile coins");
        b.gemtxt = Label("Profile lives");
        b.nameinput = Screen("Name field").AddComponent<InputField>();
        b.InputFld = b.nameinput.gameObject;
        b.t2 = Label("Ball locked", on: false);
        b.denied = b.t2.gameObject;
        b.t1 = Label("Wall locked", on: false);
        b.deniedw = b.t1.gameObject;
        // The ball's own renderer, so ball skins show on the ball itself.
        b.Ball = ball.AddComponent<Renderer>();
        b.Wall = Obj("Wall").AddComponent<Renderer>();
        b.L = Obj("L").AddComponent<Renderer>();
        b.R = Obj("R").AddComponent<Renderer>();
        b.bmat = Skins("Ball");
        b.wmat = Skins("Wall");
        // Both counts are 4, one per Skins material.
        b.n = b.bmat.Length;
        b.wn = b.wmat.Length;
        b.sound1 = sound1;
        b.sound2 = sound2;
        b.sphere = ball.transform;
        b.move = run;
        b.Gem = lives;

        // Restartscrn is the same object as ButtonFunc's RestartScreen; State's Distinct lists it
        // once.
        var c = collide = ball.AddComponent<Collide>();
        c.move = run;
        c.Restartscrn = b.RestartScreen;
        c.live = Screen("Life button");
        c.VidAdShow = Screen("Video button");
        c.CoinCount = coins;
        c.HighCoin = highCoin;
        c.Gem = lives;
        c.sound2 = sound2;
    }

    // A typed line: a button's name clicks it, `type TEXT` fills the name field, `tap X Y` and
    // `draw X Y` run one frame with the screen touched (a tap is a new touch), `run N` runs N frames.
    public static string Do(string line)
    {
        // Splits on single spaces, so an empty line gives one empty word, matches nothing and is
        // reported as unknown.
        var words = line.Trim().Split(' ');
        // DeclaredOnly keeps inherited members such as GetComponent from being clicked. The fixed
        // commands are tested first, so they win over a method of the same name.
        var click = typeof(ButtonFunc).GetMethod(words[0], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
        try
        {
            if (words[0] == "run")
                for (int i = int.Parse(words[1]); i > 0; i--)
                    Engine.Frame();
            else if (words[0] == "tap" || words[0] == "draw")
            {
                // The camera maps screen X to distance ahead of it and Y to lane z. With the
                // camera 6 behind the ball, `tap 6 0.5` aims straight down at x = ball x, z 0.5.
                Input.mousePosition = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0);
                Input.held = true;
                // Only a tap makes GetMouseButtonDown true; a draw is a held touch.
                Input.pressed = words[0] == "tap";
                Engine.Frame();
                // Cleared so that later `run` frames see no touch.
                Input.held = Input.pressed = false;
            }
            else if (words[0] == "type")
                buttons.nameinput.text = line.TrimStart().Length > 5 ? line.TrimStart().Substring(5) : "";
            else if (words[0] == "reward")
                collide.reward();
            else if (click != null)
                click.Invoke(buttons, null);
            else
                return "unknown command: " + line;
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
        {
            return "can't read: " + line;
        }
        return State();
    }

    // What a player would see.
    public static string State()
    {
        // Gathers the GameObject-valued public fields of ButtonFunc and Collide, so Text and
        // Renderer fields are left out. Only active objects are named.
        var shown = new Component[] { buttons, collide }.SelectMany(c => c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Select(f => f.GetValue(c)))
            .OfType<GameObject>().Distinct().Where(o => o.activeSelf).Select(o => o.name);
        // Lists every scene label, hidden ones included.
        var texts = Engine.objects.Select(o => o.GetComponent<Text>()).Where(t => t != null).Select(t => t.gameObject.name + ": " + t.text);
        // Objects passed to Destroy stay counted until the end of the next frame.
        int Count(string name) => Engine.objects.Count(o => o.name == name);
        return "screens: " + string.Join(", ", shown) + "\ntexts: " + string.Join(" | ", texts) +
            $"\nball {ball.transform.position} velocity {ball.GetComponent<Rigidbody>().velocity}, camera x {cam.transform.position.x:0.00}, timeScale {Time.timeScale}" +
            $"\nball skin: {buttons.Ball.material?.name}, wall skin: {buttons.Wall.material?.name}, muted: {buttons.sound1.mute} {buttons.sound2.mute}" +
            $", pencil: {ButtonFunc.pencil}, eraser: {ButtonFunc.eraser}, spikes z: {spike1.position.z} {spike2.position.z}" +
            $"\nground {Count("Ground")}, coins {Count("Coin")}, gems {Count("Gem")}, obstacles {Count("Obstacle")}, ink dots {Count("Ink dot")}";
    }
}
