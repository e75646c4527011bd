using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the example afresh, with empty PlayerPrefs and a fixed random seed, and
/// fails when a script throws.</summary>
public abstract class GameTest : IDisposable
{
    /// <summary>The way through a mission: a mine opens the wall, a jump pad carries the zombies over the pit.</summary>
    protected static readonly string[] Route = { "wait 1.1", "toggle BuMine", "click -13 3", "toggle BuJumppad", "click -4 3" };

    readonly StringWriter errors = new StringWriter();
    readonly TextWriter standardOut = Console.Out, standardError = Console.Error;

    protected GameTest()
    {
        Console.SetError(errors);
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.InitState(7);
        Time.timeScale = 1f;
        Program.Start();
    }

    protected string Run(params string[] commands)
    {
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            foreach (string command in commands) Program.Execute(command);
        }
        finally
        {
            Console.SetOut(standardOut);
        }
        return output.ToString();
    }

    protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    protected static T[] All<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectsOfType<T>();

    public void Dispose()
    {
        Console.SetError(standardError);
        Assert.Equal("", errors.ToString());
    }
}
