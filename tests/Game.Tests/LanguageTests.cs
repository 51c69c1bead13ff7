/*
 * Drives the options screen on the controller to switch the language, then checks that the labels
 * and the saved Language pref change at once. It also checks that the toggle cycles back to
 * Italian and that later main-menu starts read the same prefs file.
 */
using System.Collections.Generic;
using System.IO;
using Launcher;
using UnityEngine;
using Xunit;

public class LanguageTests
{
    [Fact]
    public void LanguageOptionTranslatesNowAndAtTheNextStart()
    {
        // Every Boot.Start below gets this same file, so the main-menu starts see what the options
        // screen saved.
        string prefs = Path.GetTempFileName();
        Boot.Start("MENU_OPTIONS", null, prefs);
        // page 2, down to LANGUAGE, O: ENGLISH -> ITALIAN
        Play.Do("frames 3", "stick P1 LeftStick 1 0", "frames 2", "stick P1 LeftStick 0 0", "frames 2", "stick P1 LeftStick 0 -1", "frames 20",
            "stick P1 LeftStick 0 0", "tap P1 O", "frames 30");
        Assert.Contains("button \"ITALIANO\" [optionsToggle]", Play.Screen());
        Assert.Contains("PAGINA 2/2", Play.Screen());
        Assert.Equal((int)SystemLanguage.Italian, PlayerPrefs.GetInt("Language"));
        Play.Do("tap P1 O", "frames 30");
        Assert.Contains("日本語", Play.Screen());
        // Three taps from ITALIANO bring the label back to it, so the toggle repeats after three
        // entries.
        Play.Do("tap P1 O", "frames 30", "tap P1 O", "frames 30");
        Assert.Contains("button \"ITALIANO\" [optionsToggle]", Play.Screen());

        Boot.Start("MAIN_MENU", null, prefs);
        Play.Do("frames 3");
        Assert.Contains("GIOCA", Play.Screen());
        // A Language pref given at start takes over from the saved one, and the menu then shows
        // PLAY.
        Boot.Start("MAIN_MENU", new Dictionary<string, string> { { "Language", "10" } }, prefs);
        Play.Do("frames 3");
        Assert.Contains("\"PLAY\"", Play.Screen());
    }
}
