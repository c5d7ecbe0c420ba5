using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in keeps static state (time, input, scenes), so the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the example's scenes with its own commands and keeps what they print.
static class Play
{
    static StringWriter output;

    public static void Load(string scene)
    {
        Scenes.Register();
        output = new StringWriter();
        Console.SetOut(output);
        Engine.Start(scene);
    }

    // The Game scene after its fade-in, with the intro skipped.
    public static void StartLevel()
    {
        Load("Game");
        Run("- 1.1", "V 0.1");
    }

    public static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Program.Run(command);
        }
    }

    public static void Until(Func<bool> done, float seconds = 30)
    {
        for (float waited = 0; !done(); waited += Program.FrameTime)
        {
            Assert.True(waited < seconds, "timed out");
            Engine.RunFrame(Program.FrameTime);
        }
    }

    public static int Count(string line) => output.ToString().Split('\n').Count(l => l.TrimEnd() == line);

    public static GameMode.GMode Mode => GameMode.instance.mode;

    public static Camera Cam => Scenes.cam.GetComponent<Camera>();

    // Clicks the screen pixel that shows this world point.
    public static void ClickAt(float x, float y)
    {
        Vector3 viewport = Cam.WorldToViewportPoint(new Vector3(x, y));
        Run($"click {viewport.x * Screen.width} {viewport.y * Screen.height}");
    }

    // Launches the drone and picks three points once it has stopped.
    public static void LaunchAndPick()
    {
        Run("Space 0.1");
        Until(() => UnityEngine.Object.FindObjectOfType<XmitDrone>().GetReachedPoint());
        ClickAt(0, 5);
        ClickAt(15, -5);
        ClickAt(30, 5);
    }
}
