// The start: plays the host's part. It registers the two scenes in build order, loads MainMenu,
// then reads one command a line from standard input, runs frames and prints what the screen
// shows. Commands: "KEYS SECONDS" (e.g. "D+W 1.5", "- 3"), "click X Y", "METHOD [ARG]".
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Reads commands, turns each into held keys, clicks and frames or a direct method call, then
/// prints one status line built from the objects Scenes keeps.
/// </summary>
public static class Program
{
    /// <summary>
    /// One frame at 60 per second; a held-keys command runs round(seconds × 60) frames, so "D+W
    /// 1.5" runs 90 frames.
    /// </summary>
    public const float FrameTime = 1f / 60f;

    public static void Main()
    {
        Scenes.Register();
        // Engine.Start builds MainMenu at once, so the first command already finds a scene to act
        // on and describe.
        Engine.Start("MainMenu");
        string line;
        // The loop ends at end of input or once Application.Quit has set hasQuit, and a status
        // line follows every non-blank command.
        while (!Application.hasQuit && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length > 0)
            {
                Run(line);
                Console.WriteLine(Describe());
            }
        }
    }

    public static void Run(string command)
    {
        // Blank lines never reach Run, so words always holds at least one entry.
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // The press counts only during the single frame that follows, because Input.EndFrame
        // clears it at that frame's end.
        if (words[0] == "click" && words.Length == 3)
        {
            Input.Click(Number(words[1]), Number(words[2]));
            Frames(1);
        }
        else if (words.Length == 2 && Keys(words[0], out KeyCode[] keys))
        {
            Input.Hold(keys);
            Frames((int)Math.Round(Number(words[1]) * 60));
            // Releasing every key afterwards means each command starts with nothing held, so every
            // listed key goes down again on its first frame.
            Input.Hold();
        }
        else
        {
            // Anything else is a method name: "click" with the wrong word count, or a key list
            // with a name that is not a KeyCode such as "Q 1", also ends up here.
            Call(words[0], words.Length > 1 ? words[1] : null);
        }
    }

    /// <summary>
    /// Invariant culture, so "1.5" parses the same on any locale.
    /// </summary>
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    static bool Keys(string text, out KeyCode[] keys)
    {
        // A name that does not parse to a defined KeyCode, and "None" itself, maps to None, which
        // rejects the whole text; "-" gives an empty set of keys.
        keys = text == "-" ? new KeyCode[0] : text.Split('+').Select(k => Enum.TryParse(k, out KeyCode key) && Enum.IsDefined(key) ? key : KeyCode.None).ToArray();
        return !keys.Contains(KeyCode.None);
    }

    static void Frames(int count)
    {
        // The loop stops early once the game has quit.
        for (int i = 0; i < count && !Application.hasQuit; i++)
        {
            Engine.RunFrame(FrameTime);
        }
    }

    // What a button, slider, toggle or dropdown does: the public method of that name on the
    // first active component of the scene that has it.
    static void Call(string method, string arg)
    {
        foreach (MonoBehaviour behaviour in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
        {
            // DeclaredOnly limits the search to methods of the component's own class, so inherited
            // ones such as StartCoroutine are never reached this way.
            MethodInfo found = behaviour.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            ParameterInfo[] parameters = found?.GetParameters();
            // The argument count must match: no ARG needs a parameterless method and one ARG a
            // one-parameter method; on a mismatch the search moves on to the next component.
            if (found != null && parameters.Length == (arg == null ? 0 : 1))
            {
                // The text is converted to the parameter's type, e.g. "2" becomes an int for an
                // int parameter and "0.5" a float.
                object[] args = parameters.Select(p => Convert.ChangeType(arg, p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
                try
                {
                    found.Invoke(behaviour, args);
                }
                catch (TargetInvocationException e)
                {
                    // An exception thrown inside the called method is printed, and the host keeps
                    // reading commands.
                    Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
                }
                // Only the first matching component is called.
                return;
            }
        }
        Console.WriteLine("unknown command: " + method);
    }

    static string Shown(params GameObject[] panels)
    {
        // activeInHierarchy makes a panel under an inactive parent count as hidden.
        string shown = string.Join(", ", panels.Where(p => p.activeInHierarchy).Select(p => p.name));
        return "shown: " + (shown.Length > 0 ? shown : "none");
    }

    static string At(GameObject go) => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", go.transform.position.x, go.transform.position.y);

    public static string Describe()
    {
        if (SceneManager.GetActiveScene().name == "MainMenu")
        {
            var dropdown = Scenes.resolutionDropdown;
            // The selected option is bracketed; with value 1, the second entry appears as [its
            // text].
            string entries = string.Join(", ", dropdown.options.Select((o, i) => i == dropdown.value ? "[" + o.text + "]" : o.text));
            // Reads 0 if MasterVolume was never set, since the missing key leaves the out value at
            // its default.
            Scenes.audioMixer.GetFloat("MasterVolume", out float volume);
            return string.Format(CultureInfo.InvariantCulture, "[MainMenu] {0} | resolutions: {1} | screen {2} x {3}, full screen {4} | quality {5} | volume {6}",
                Shown(Scenes.menuControls, Scenes.creditsPanel, Scenes.optionsPanel, Scenes.loadingText), entries,
                Screen.width, Screen.height, Screen.fullScreen, QualitySettings.GetQualityLevel(), volume);
        }
        // Asteroids are counted by AsteroidCollision, which sits on each asteroid's child body.
        return string.Format(CultureInfo.InvariantCulture, "[Game] mode {0} | player {1} | camera {2} size {3:F2} | world x {4:F2} | health {5:F2} energy {6:F2} | zones {7}, asteroids {8} | {9}",
            GameMode.instance.mode, At(Scenes.player), At(Scenes.cam), Scenes.cam.GetComponent<Camera>().orthographicSize,
            Scenes.world.transform.position.x, Scenes.healthFill.fillAmount, Scenes.energyFill.fillAmount,
            Scenes.worldZones.transform.childCount, UnityEngine.Object.FindObjectsOfType<AsteroidCollision>().Length,
            Shown(Scenes.storyText, Scenes.pausePanel, Scenes.gameOverPanel, Scenes.endingText, Scenes.loadingText));
    }
}
