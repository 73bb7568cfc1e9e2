using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test: fresh PlayerPrefs file, default device state, seeded Random; helpers drive the host as a player does.
public abstract class Game : IDisposable
{
    readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");

    protected Game()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
        LanguageChooserScript.lang = null;
        Input.mousePosition = Vector3.zero;
        Input.gyro.rotationRateUnbiased = Vector3.zero;
        UnityEngine.Random.InitState(1);
    }

    public void Dispose() => File.Delete(prefs);

    // Runs an action; returns what it printed.
    protected static string Out(Action a)
    {
        TextWriter old = Console.Out;
        StringWriter w = new StringWriter();
        Console.SetOut(w);
        try { a(); }
        finally { Console.SetOut(old); }
        return w.ToString();
    }

    // Runs commands; returns what they return and print.
    protected static string Run(params string[] commands) => Out(() => { foreach (string c in commands) Console.Write(Program.Command(c)); });

    protected static string Start(params string[] args)
    {
        Engine.Reset();
        return Out(() => Program.Start(args));
    }

    // Runs frames until the condition holds, for at most the given seconds.
    protected static bool Until(Func<bool> done, float seconds)
    {
        for (int i = 0; i < seconds * 50 && !done(); i++) Run("wait 0.02");
        return done();
    }

    protected static string Show() => Program.Command("show");

    // The Base scene, past its 0.1 s set-up.
    protected static void Base(params string[] args)
    {
        Start(new[] { "--scene", "Base" }.Concat(args).ToArray());
        Run("wait 0.2");
    }

    // Play pressed and the 3 s countdown over: the waves have started.
    protected static void Play(params string[] args)
    {
        Base(args);
        Run("click Canvas/Main Menu/Play Play", "wait 3.1");
    }

    protected static GameObject[] Roots(string name) => Engine.Roots.Where(r => r.name == name).ToArray();

    protected static TargetHealthScript Castle => TargetHealthScript.instance;

    protected static StatScript Stats => StatScript.instance;

    // Puts the pointer over a world point (nudged by a pixel on odd calls, so the pointer moves).
    protected static void Aim(Vector3 p, int nudge = 0)
    {
        Vector2 s = RectTransformUtility.WorldToScreenPoint(Camera.main, p);
        Run(string.Format(CultureInfo.InvariantCulture, "mouse {0} {1}", s.x + nudge % 2, s.y));
    }

    protected static float Num(string show, string path)
    {
        string line = show.Split('\n').First(l => l.StartsWith(path + ": "));
        return float.Parse(line.Substring(path.Length + 2).Split('/', ' ')[0], CultureInfo.InvariantCulture);
    }
}
