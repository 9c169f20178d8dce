using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts as a new device would: fresh statics, empty PlayerPrefs and the scene as the
// example builds it, with its first frame run. What the game writes is kept in Console.
public abstract class Scene
{
    protected readonly StringWriter console = new StringWriter();
    protected static ButtonFunc B => Game.buttons;
    protected static Transform Ball => Game.ball.transform;
    protected static Vector3 Velocity => Game.ball.GetComponent<Rigidbody>().velocity;

    protected Scene()
    {
        System.Console.SetOut(console);
        Collide.count = 0;
        ButtonFunc.ball = ButtonFunc.skin = false;
        InfiniteRun.erposx = InfiniteRun.erposy = InfiniteRun.erposz = 0;
        Engine.Boot(Game.Build);
    }

    protected static void Do(params string[] lines)
    {
        foreach (var line in lines)
            Assert.DoesNotContain("unknown", Game.Do(line));
    }

    // The spike trap ends the first run at about 2.2 s.
    protected static void Crash() => Do("play", "TutEnter", "run 120");

    protected static int Count(string name) => Engine.objects.FindAll(o => o.name == name).Count;

    protected static string Text(string name) => Engine.objects.Find(o => o.name == name).GetComponent<UnityEngine.UI.Text>().text;

    protected static void Put(GameObject prefab, Vector3 at) => Object.Instantiate(prefab, at, default);
}
