// The start: does Unity's part and no more. It starts the game's server on 127.0.0.1 at the port
// the game connects to (GAME_SERVER_PORT), registers the scene "Game" (GameScene), loads it,
// steps frames at 60 a simulated second and reads commands from standard input, one a line:
//   wait S                 run S seconds
//   touch X Y | move X Y   a finger down at, or moved to, screen point X Y; release lifts it
//   swipe left|right|up|down
//   key NAME               press and release a key (Escape is the back key)
//   click SOURCE PATH      press the UI button bound to the command at PATH of binding source SOURCE
//   show SOURCE PATH       print what the text bound to PATH of SOURCE shows
//   button OBJECT METHOD   call an inspector [Button] method of a component on the named object
//   quit
// What the code logs goes to standard output, and so do the game's events (goal, crash, river,
// failure, parking), which the screens would show.
using System;
using System.Globalization;
using Gravity.GameEvent;
using Gravity.ShootArrow;
using UnityEngine;

public static class Program
{
    public const float FrameTime = 1f / 60;

    public static void Main()
    {
        // The scene has no screens: the game's events, which they would show, are printed.
        Tell<OnGoalEvent>(e => "goal reached");
        Tell<OnCrashEvent>(e => "crashed");
        Tell<OnInRiverEvent>(e => "in the river");
        Tell<OnDieEvent>(e => "run failed");
        Tell<OnParkingEvent>(e => e.success ? "parked in the bay" : "parked outside the bay");
        // The game's server, on this machine at the port the game connects to.
        var server = new GameServer.Server(NetworkCore.Port);
        server.Start();
        GameScene.Register();
        UnityEngine.SceneManagement.SceneManager.LoadScene(GameScene.Name);
        Engine.Step(FrameTime);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#")) continue;
            if (words[0] == "quit") break;
            try
            {
                if (!Run(words)) Console.WriteLine("? " + line);
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
            {
                Console.WriteLine("? " + line);
            }
        }
        server.Stop();
    }

    /// <summary>Runs one command; false when it is not one.</summary>
    public static bool Run(string[] words)
    {
        switch (words[0])
        {
            case "wait":
                Wait(Number(words[1]));
                return true;
            case "touch":
            case "move":
                Input.SetTouch(new Vector2(Number(words[1]), Number(words[2])));
                Engine.Step(FrameTime);
                return true;
            case "release":
                Input.EndTouch();
                Engine.Step(FrameTime);
                return true;
            case "swipe":
                Swipe(words[1]);
                return true;
            case "key":
                var key = Enum.Parse<KeyCode>(words[1], true);
                Input.SetKey(key, true);
                Engine.Step(FrameTime);
                Input.SetKey(key, false);
                Engine.Step(FrameTime);
                return true;
            case "click":
                var button = GameScene.FindButton(words[1], words[2]);
                if (button == null) Console.WriteLine("no button bound to " + words[1] + " " + words[2]);
                else button.Press();
                Engine.Step(FrameTime);
                return true;
            case "show":
                var text = GameScene.FindText(words[1], words[2]);
                Console.WriteLine(text == null ? "no text bound to " + words[1] + " " + words[2] : words[1] + " " + words[2] + ": " + text.text);
                return true;
            case "button":
                if (!GameScene.PressInspectorButton(words[1], words[2]))
                    Console.WriteLine("no [Button] " + words[2] + " on " + words[1]);
                Engine.Step(FrameTime);
                return true;
        }
        return false;
    }

    public static void Wait(float seconds)
    {
        for (int i = 0, n = (int)Math.Round(seconds / FrameTime); i < n; i++) Engine.Step(FrameTime);
    }

    // A finger drawn over a third of the screen in six frames from its centre, then lifted.
    static void Swipe(string direction)
    {
        var dirs = new[] { "left", "right", "up", "down" };
        var vectors = new[] { new Vector2(-1, 0), new Vector2(1, 0), new Vector2(0, 1), new Vector2(0, -1) };
        var dir = vectors[Array.IndexOf(dirs, direction.ToLowerInvariant())];
        var start = new Vector2(Screen.width / 2f, Screen.height / 2f);
        for (int i = 0; i <= 6; i++)
        {
            Input.SetTouch(start + dir * (Screen.width / 3f * i / 6));
            Engine.Step(FrameTime);
        }
        Input.EndTouch();
        Engine.Step(FrameTime);
    }

    static void Tell<T>(Func<T, string> text)
    {
        EventManager.Instance.AddListener<T>(e => Console.WriteLine(text(e)));
    }

    static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }
}
