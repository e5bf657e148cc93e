using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh start of the program with empty preferences, played with the example's typed commands.</summary>
public abstract class Play : System.IDisposable
{
    /// <summary>What the program logged: the scripts' prints, sounds and caught exceptions.</summary>
    readonly StringWriter log = new StringWriter();

    protected Play()
    {
        System.Console.SetError(log);
        Engine.Reset(Path.Combine(Path.GetTempPath(), "swat-tests-prefs.txt"));
        Scenes.Register();
        Engine.LoadLevel("levels");
    }

    public void Dispose() { Assert.DoesNotContain("Exception", log.ToString()); }

    protected static string Do(params string[] commands)
    {
        StringWriter output = new StringWriter();
        foreach (string c in commands) Program.Run(c, output);
        return output.ToString();
    }

    /// <summary>Saves the choices as the menu would, then taps Play and lets the level start.</summary>
    protected static void StartMatch(params (string key, int value)[] choices)
    {
        Do("wait 1");
        PlayerPrefs.SetInt("score", 30000);
        foreach (var c in choices) PlayerPrefs.SetInt(c.key, c.value);
        Engine.LoadLevel("levels");
        Do("wait 30", "tap 1000 60", "wait 2");
    }

    /// <summary>Takes the computer's soldiers out of play, so that a test sees one thing at a time.</summary>
    protected static void StillBots()
    {
        foreach (computerController c in Bots())
        {
            c.stopNavigation();
            c.enabled = false;
        }
    }

    protected static System.Collections.Generic.IEnumerable<computerController> Bots()
    {
        foreach (string tag in new[] { "Swat", "Terrorist" })
            foreach (GameObject go in GameObject.FindGameObjectsWithTag(tag))
                if (go.GetComponent<computerController>() != null) yield return go.GetComponent<computerController>();
    }

    protected static Transform Weapon(string soldier)
    {
        Transform t = GameObject.Find(soldier).transform;
        foreach (string bone in new[] { "Hips", "Spine", "Spine1", "Spine2", "RightShoulder", "RightArm", "RightForeArm", "RightHand", "RightInHandThumb", "RightHandThumb1", "RightHandThumb2_End", "weapon" })
            t = t.FindChild(bone);
        return t;
    }

    protected static T Of<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
}
