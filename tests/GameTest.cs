using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the program from nothing with a clean save, as the start (host/) does, and
/// drives it with the start's own commands.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string save = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid() + ".save");

    protected GameTest() => Restart();

    /// <summary>A new program start on the same save: the game's static state as a fresh process has it.</summary>
    protected void Restart()
    {
        foreach (var f in typeof(_gameplayData).GetFields(BindingFlags.Public | BindingFlags.Static))
            f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
        _gameplayData._curSpiritArray = new int[5];
        Host.Boot(save);
    }

    protected static void Cmd(params string[] lines)
    {
        foreach (var l in lines) Host.Run(l);
    }

    /// <summary>The intro's clicks and the start button, then the opening panels' time.</summary>
    protected static readonly string[] Intro = { "mouse", "mouse", "mouse", "mouse", "wait 1.2", "click Canvas/startbtn", "wait 3.5" };

    protected static void EnterMainScene() => Cmd(Intro);

    protected static GameObject Go(string path) => Host.Lookup(path);
    protected static T Get<T>(string path) => Go(path).GetComponent<T>();
    protected static MainStatsCulculate Stats => Get<MainStatsCulculate>("GlobalController");
    protected static MainSceneUIControl UI => Get<MainSceneUIControl>("EventSystem");

    public void Dispose()
    {
        File.Delete(save);
        Assert.Empty(Engine.errors);
    }
}
