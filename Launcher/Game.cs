using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace Launcher
{
    /// <summary>
    /// The host's part: registers the scenes in build order, creates the objects a Unity project keeps
    /// from its first scene, applies prefs, opens the first scene and runs driver commands.
    /// </summary>
    public static class Boot
    {
        /// <summary>Build order: the index is what LoadLevel(int) and loadedLevel use.</summary>
        public static readonly string[] BuildOrder = {
            "SPLASH", "COSENZ", "CAVOUR", "CAIROLI", "CADORNA", "RANDOM", "BONUS",
            "MAIN_MENU", "MENU_PLAY", "MENU_MULTI", "VERSUS_PLAYERS", "MENU_OPTIONS", "MENU_CREDITS",
            "MENU_RECORDS", "MENU_RANKINGS", "ACHIEVEMENTS", "LOADING", "TUTORIAL",
            "2PLAYER", "2PLAYER2", "2PLAYER3", "2PLAYER4", "LOGIN", "MENU_ENDLESS", "MENU_2PLAYER"
        };

        public const string DefaultPrefsFile = "prefs.txt";

        /// <summary>
        /// Fresh world: scenes registered (a scene without a builder yet is registered empty: loading it logs
        /// "Scene 'X' is not built yet"; the build indexes hold), prefs applied (a value that parses as an
        /// int is set as an int, else as a float, else as a string), the persistent InputManager and
        /// Music_Script objects created, then the named scene (or index 0) loaded.
        /// </summary>
        public static void Start(string scene, IDictionary<string, string> prefs, string prefsFile)
        {
            Engine.Reset();
            PlayerPrefs.FilePath = prefsFile ?? DefaultPrefsFile;
            Dictionary<string, Action> builders = Scenes.Builders();
            foreach (string name in BuildOrder)
            {
                Action build;
                builders.TryGetValue(name, out build);
                Engine.RegisterScene(name, build);
            }
            if (prefs != null)
                foreach (KeyValuePair<string, string> p in prefs) SetPref(p.Key, p.Value);
            bool splash = string.IsNullOrEmpty(scene) || scene == BuildOrder[0];
            Scenes.Persistent(splash);
            if (string.IsNullOrEmpty(scene)) Engine.LoadScene(0);
            else Engine.LoadScene(scene);
        }

        public static void SetPref(string key, string value)
        {
            int i;
            float f;
            if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) PlayerPrefs.SetInt(key, i);
            else if (float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) PlayerPrefs.SetFloat(key, f);
            else PlayerPrefs.SetString(key, value);
        }

        public const string Help =
            "frames N | seconds S | press P O | release P O | tap P O (P1..P4; O U Y A LB RB LT RT START SELECT DU DD DL DR ...)\n" +
            "system (OUYA menu button, then 1 frame) | stick P STICK X Y (LeftStick RightStick DPad)\n" +
            "keydown K | keyup K | key K (KeyCode names, e.g. Space Escape R) | click X Y (then 1 frame)\n" +
            "screen | prefs | help | quit";

        /// <summary>
        /// Runs one driver command and returns what it prints (empty when nothing). Scene loads and
        /// log lines are not part of the result: they come through Engine.SceneLoaded / Engine.Logged.
        /// </summary>
        public static string Run(string commandLine)
        {
            string[] a = (commandLine ?? "").Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (a.Length == 0) return "";
            try
            {
                switch (a[0])
                {
                    case "frames": Engine.Step(int.Parse(a[1])); return "";
                    case "seconds": Engine.StepSeconds(float.Parse(a[1], CultureInfo.InvariantCulture)); return "";
                    case "press": Engine.Press(a[1] + "." + a[2]); return "";
                    case "release": Engine.Release(a[1] + "." + a[2]); return "";
                    case "tap": Tap(a[1] + "." + a[2]); return "";
                    case "system": OuyaSDK.InvokeMenuButtonUp(); Engine.Step(1); return "";
                    case "stick":
                        Engine.SetAxis(a[1] + "." + a[2] + ".x", float.Parse(a[3], CultureInfo.InvariantCulture));
                        Engine.SetAxis(a[1] + "." + a[2] + ".y", float.Parse(a[4], CultureInfo.InvariantCulture));
                        return "";
                    case "keydown": Engine.Press(Input.KeyOf(a[1])); return "";
                    case "keyup": Engine.Release(Input.KeyOf(a[1])); return "";
                    case "key": Tap(Input.KeyOf(a[1])); return "";
                    case "click":
                        Engine.Click(float.Parse(a[1], CultureInfo.InvariantCulture), float.Parse(a[2], CultureInfo.InvariantCulture));
                        Engine.Step(1);
                        return "";
                    case "screen": return string.Join("\n", Engine.Screen());
                    case "prefs": return Prefs();
                    case "help": return Help;
                    case "quit": return "";
                }
            }
            catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
            {
                return "error: bad arguments for '" + a[0] + "' (try help)";
            }
            return "error: unknown command '" + a[0] + "' (try help)";
        }

        static void Tap(string id)
        {
            Engine.Press(id);
            Engine.Step(1);
            Engine.Release(id);
            Engine.Step(1);
        }

        /// <summary>The prefs, one KEY=VALUE a line, sorted by key.</summary>
        static string Prefs()
        {
            return string.Join("\n", PlayerPrefs.All.OrderBy(p => p.Key, StringComparer.Ordinal)
                .Select(p => p.Key + "=" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
        }
    }
}
