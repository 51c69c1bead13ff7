using System.Collections.Generic;
using System.IO;
using Launcher;
using UnityEngine;

// Runs the game as the Launcher does: a fresh engine and prefs file, then driver commands.
public static class Play
{
    public static void Start(string scene, params string[] prefs)
    {
        Dictionary<string, string> p = new Dictionary<string, string>();
        foreach (string kv in prefs) p[kv.Substring(0, kv.IndexOf('='))] = kv.Substring(kv.IndexOf('=') + 1);
        Boot.Start(scene, p, Path.GetTempFileName());
    }

    // Each argument is one Launcher command ("tap P1 O", "seconds 2"); returns what the last printed.
    public static string Do(params string[] commands)
    {
        string output = "";
        foreach (string c in commands) output = Boot.Run(c);
        return output;
    }

    public static string Screen() { return string.Join("\n", Engine.Screen()); }

    public static string Scene { get { return Application.loadedLevelName; } }
}
