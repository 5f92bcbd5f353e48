using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a new world and the host's own scene, and drives it with the host's commands.
/// </summary>
public abstract class GameTest
{
    protected GameManager gm;

    protected GameTest()
    {
        Engine.Reset();
        gm = Scene.Build();
    }

    protected static void Do(params string[] lines)
    {
        foreach (string line in lines)
        {
            Host.Do(line);
        }
    }

    protected static List<string> Calls
    {
        get { return AndroidJavaObject.Calls; }
    }

    protected static string Text(string path)
    {
        return GameObject.Find(path).GetComponent<UnityEngine.UI.Text>().text;
    }

    protected static bool Shown(string path)
    {
        return GameObject.Find(path) != null;
    }
}
