using System;
using System.IO;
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

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("GAME_DATA", data);
        Engine.Reset();
        foreach (var type in typeof(UISetting).Assembly.GetTypes()) type.TypeInitializer?.Invoke(null, null);
        Engine.log = log;
        Console.SetOut(output);
    }

    protected Host Host => host ??= new Host();

    protected void Run(params string[] commands)
    {
        foreach (string command in commands) Assert.Equal("", Host.Run(command));
    }

    /// <summary>An active object by path from an active root, e.g. "Canvas/LevelFail/Survive".</summary>
    protected static GameObject Find(string path)
    {
        string[] parts = path.Split('/', 2);
        foreach (var root in Engine.Roots)
            if (root.activeInHierarchy && root.name == parts[0])
                return parts.Length == 1 ? root : root.transform.Find(parts[1])?.gameObject;
        return null;
    }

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
