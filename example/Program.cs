// The engine's host part: starts the menu, then steps frames from typed commands.
//   tap X Y · touch X Y N · key K [N] · wait N · screen · quit
// X and Y are screen pixels from the top-left, N is frames (60 a second), K a KeyCode name.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Register();
        Engine.LoadLevel("levels");
        string line;
        while ((line = Console.ReadLine()) != null && !Engine.QuitRequested)
        {
            if (!Run(line, Console.Out)) break;
        }
    }

    /// <summary>Carries out one typed command; false once the program should end.</summary>
    public static bool Run(string line, System.IO.TextWriter output)
    {
        string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return true;
        try
        {
            switch (w[0])
            {
                case "tap":
                    Vector2 at = ScreenPoint(w[1], w[2]);
                    return Frames(1, new KeyCode[0], true, at, new[] { at });
                case "touch":
                    return Frames(int.Parse(w[3]), new KeyCode[0], false, Vector2.zero, new[] { ScreenPoint(w[1], w[2]) });
                case "key":
                    KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), w[1]);
                    return Frames(w.Length > 2 ? int.Parse(w[2]) : 1, new[] { key }, false, Vector2.zero, new Vector2[0]);
                case "wait":
                    return Frames(int.Parse(w[1]), new KeyCode[0], false, Vector2.zero, new Vector2[0]);
                case "screen":
                    foreach (Drawing d in GUI.drawn) output.WriteLine(d);
                    return true;
                case "quit":
                    return false;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
        {
        }
        output.WriteLine("commands: tap X Y | touch X Y N | key K [N] | wait N | screen | quit");
        return true;
    }

    // Typed positions count from the top-left; the engine's input counts from the bottom-left.
    static Vector2 ScreenPoint(string x, string y) { return new Vector2(float.Parse(x), Screen.height - float.Parse(y)); }

    static bool Frames(int n, IEnumerable<KeyCode> keys, bool mouse, Vector2 at, Vector2[] fingers)
    {
        for (int i = 0; i < n && !Engine.QuitRequested; i++)
        {
            Input.Feed(keys, mouse, at, fingers);
            Engine.Step();
        }
        Input.Feed(new KeyCode[0], false, Vector2.zero, new Vector2[0]);
        return !Engine.QuitRequested;
    }
}
