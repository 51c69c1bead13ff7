using System;
using System.Collections.Generic;
using UnityEngine;

namespace Launcher
{
    /// <summary>
    /// dotnet run --project Launcher [-- SCENE] [--pref KEY=VALUE ...]: starts the game, then reads
    /// driver commands from stdin until EOF, "quit" or Application.Quit.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Exit code 2 means a malformed --pref; the game is not started in that case.
        /// </summary>
        public static int Main(string[] args)
        {
            string scene = null;
            Dictionary<string, string> prefs = new Dictionary<string, string>();
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--pref" && i + 1 < args.Length)
                {
                    string kv = args[++i];
                    int eq = kv.IndexOf('=');
                    // Splits at the first '=', so "k=a=b" stores "a=b" and "k=" stores an empty
                    // value; a missing '=' or an empty key is rejected.
                    if (eq <= 0) { Console.WriteLine("error: --pref wants KEY=VALUE"); return 2; }
                    // A repeated key keeps its last value.
                    prefs[kv.Substring(0, eq)] = kv.Substring(eq + 1);
                }
                else if (args[i] != "--") scene = args[i];
            }
            Engine.SceneLoaded += name => Console.WriteLine("scene: " + name);
            Engine.Logged += line => Console.WriteLine("log: " + line);
            Boot.Start(scene, prefs, Boot.DefaultPrefsFile);
            string cmd;
            // QuitRequested is checked before each read, so a quit raised by the last command ends
            // the loop without waiting for more input.
            while (!Engine.QuitRequested && (cmd = Console.ReadLine()) != null)
            {
                if (cmd.Trim() == "quit") break;
                string output = Boot.Run(cmd);
                if (output.Length > 0) Console.WriteLine(output);
            }
            if (Engine.QuitRequested) Console.WriteLine("quit requested");
            PlayerPrefs.Save();
            return 0;
        }
    }
}
