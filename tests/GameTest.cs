using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test: a fresh engine and data folder, the game's static fields set back, the log and
/// standard output (sounds, vibration) captured, and the game started through example/'s host.</summary>
public abstract class GameTest : IDisposable
{
    protected readonly string data = Directory.CreateTempSubdirectory().FullName;
    protected readonly StringWriter log = new StringWriter(), output = new StringWriter();
    readonly TextWriter stdout = Console.Out;
    Host host;

    /// <summary>The game's static fields as a new play session has them.</summary>
    static readonly (FieldInfo field, object value)[] initial = typeof(UISetting).Assembly.GetTypes()
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, f.GetValue(null))).ToArray();

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("GAME_DATA", data);
        Fresh();
        Engine.log = log;
        Console.SetOut(output);
    }

    static void Fresh()
    {
        Engine.Reset();
        foreach (var (field, value) in initial) field.SetValue(null, value);
    }

    protected Host Host => host ??= new Host();

    /// <summary>Starts the game again on the same data folder.</summary>
    protected void Restart()
    {
        Fresh();
        host = new Host();
    }

    /// <summary>Runs frames, with the given input held, until the condition holds.</summary>
    protected void Until(Func<bool> condition, params string[] held)
    {
        for (int frame = 0; !condition(); frame++)
        {
            Assert.True(frame < 1200, "not within 20 s");
            Host.Frames(Host.Step, held);
        }
    }

    protected void Run(params string[] commands)
    {
        foreach (string command in commands) Assert.Equal("", Host.Run(command));
    }

    /// <summary>Holds through the level to the finish; LevelComplete shows, its buttons not yet.</summary>
    protected void Win() => Run("hold mouse 6", "wait 1.5");

    /// <summary>Holds into the obstacle's sweep and waits there until it hits; LevelFail shows.</summary>
    protected void Die() => Run("hold mouse 3.4", "wait 5");

    protected static GameObject Find(string path) => Host.Find(path);

    protected static string Text(string path) => Find(path).GetComponent<UnityEngine.UI.Text>().text;

    protected static bool Shown(string path) => Find(path) is GameObject go && go.activeInHierarchy;

    /// <summary>Standard output since the last call.</summary>
    protected string Printed()
    {
        string text = output.ToString();
        output.GetStringBuilder().Clear();
        return text;
    }

    public void Dispose()
    {
        Console.SetOut(stdout);
        Engine.log = Console.Error;
        Directory.Delete(data, true);
    }
}
