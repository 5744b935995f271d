// The start: what Unity's player would do, and no more. It registers the scenes, loads
// InitScene and runs frames, reading a person's commands from standard input.
using System;
using System.Globalization;
using UnityEngine;

static class Program
{
    const string Help = "commands: wait S | point X Y|NAME | click X Y|NAME | key NAME | press NAME | look | quit";

    static int Main(string[] args)
    {
        // Options come in pairs, so a trailing option with no value is ignored: "--seed 5 --news"
        // sets the seed and skips "--news".
        for (var i = 0; i + 1 < args.Length; i += 2)
        {
            try
            {
                switch (args[i])
                {
                    case "--seed": UnityEngine.Random.InitState(int.Parse(args[i + 1])); break;
                    case "--news": ObtavelPushService.News = args[i + 1]; break;
                    // Enum.Parse ignores case here; an unknown language name throws
                    // ArgumentException, which ends the run with code 2.
                    case "--language": Application.systemLanguage = Enum.Parse<SystemLanguage>(args[i + 1], true); break;
                    // Any unknown option name falls through to the same usage message and exit
                    // code 2.
                    default: throw new ArgumentException();
                }
            }
            catch (Exception e) when (e is ArgumentException || e is FormatException || e is OverflowException)
            {
                Console.Error.WriteLine("options: --seed N, --news TEXT, --language NAME");
                return 2;
            }
        }
        // The scene builders, including InitScene, are added before the first load asks for one by
        // name.
        Scenes.Register();
        Host.LoadFirst("InitScene");
        Console.WriteLine(Help);
        // The loop ends when standard input ends, and then Quit runs below.
        for (string line; (line = Console.ReadLine()) != null;)
        {
            // RemoveEmptyEntries drops repeated spaces, so a blank line gives no words and is
            // skipped.
            var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // A missing argument throws IndexOutOfRangeException on w[1], and a bad number throws
            // FormatException. An unknown object or key name throws ArgumentException. Each prints
            // its message, and the next command is read.
            try
            {
                if (w.Length == 0) continue;
                switch (w[0])
                {
                    case "wait": Scenes.Run(Number(w[1])); break;
                    case "point": Host.Pointer(Where(w)); Host.Frame(Scenes.Frame); break;
                    case "click": Scenes.Click(Where(w)); break;
                    case "key": Host.Key(Enum.Parse<KeyCode>(w[1], true)); Host.Frame(Scenes.Frame); break;
                    case "press":
                        if (!Scenes.Press(w[1])) Console.WriteLine(w[1] + " is disabled");
                        break;
                    case "look": Console.Write(Scenes.Look()); break;
                    case "quit": Host.Quit(); return 0;
                    default: Console.WriteLine(Help); break;
                }
            }
            catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
            {
                Console.WriteLine(e.Message);
            }
        }
        Host.Quit();
        return 0;
    }

    /// <summary>
    /// InvariantCulture makes "0.5" parse the same on any system locale.
    /// </summary>
    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>
    /// "click 100 200" gives the screen point (100, 200, 0). "click Ball" gives the screen point of
    /// the active object named Ball.
    /// </summary>
    static Vector3 Where(string[] w) => w.Length > 2 ? new Vector3(Number(w[1]), Number(w[2])) : Scenes.ScreenOf(w[1]);
}
