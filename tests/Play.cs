using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh start of the program with empty preferences, played with the example's typed commands.</summary>
public abstract class Play
{
    protected Play()
    {
        Engine.Reset(Path.Combine(Path.GetTempPath(), "swat-tests-prefs.txt"));
        Scenes.Register();
        Engine.LoadLevel("levels");
    }

    protected static string Do(params string[] commands)
    {
        StringWriter output = new StringWriter();
        foreach (string c in commands) Program.Run(c, output);
        return output.ToString();
    }

    protected static T Of<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
}
