using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one global world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example's mission scene and drives it with the example's commands, keeping what
/// the scripts print.
/// </summary>
public abstract class MissionTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    protected readonly StringWriter output = new StringWriter();

    protected MissionTest()
    {
        Console.SetOut(output);
        PlayerPrefs.DeleteAll();
    }

    public void Dispose()
    {
        Console.SetOut(console);
    }

    protected static Gameplay_Script_Handler gsh
    {
        get { return Gameplay_Script_Handler.gsh; }
    }

    protected static void Start(int level, params string[] commands)
    {
        Mission.Start(level);
        Do(commands);
    }

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands)
            Mission.Execute(command);
    }

    protected static GameObject Obj(string name)
    {
        return Mission.Find(name);
    }

    protected static bool Active(string name)
    {
        return Obj(name).activeInHierarchy;
    }

    protected static T Part<T>(string name)
    {
        return Obj(name).GetComponent<T>();
    }
}
