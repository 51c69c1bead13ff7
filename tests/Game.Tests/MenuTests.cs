/*
 * Checks each menu scene on the controller, one test per screen: which entry has focus, what is
 * drawn, which prefs an entry saves and which scene it asks for. The constructor subscribes to
 * Engine.SceneLoaded so that loaded records every scene opened, and Dispose unsubscribes. StartIn
 * clears that list after the starting scene settles, so it holds only the loads caused by the
 * test's inputs. Stick, Down, O and A send one input and wait for it to take effect; Shows and
 * Focused read Play.Screen, where the focused control's line ends in *focus*.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The menu jobs on the controller, through the Launcher's scenes; the game stays locked throughout.
public class MenuTests : IDisposable
{
    readonly List<string> loaded = new List<string>();
    public MenuTests() { Engine.SceneLoaded += loaded.Add; }
    public void Dispose() { Engine.SceneLoaded -= loaded.Add; }

    void StartIn(string scene, params string[] prefs)
    {
        // The online screens reach no server but this machine's.
        Play.Start(scene, prefs.Append("GlobalUrl=http://127.0.0.1:1/").ToArray());
        // Three frames let the starting scene settle. Clearing afterwards drops the start scene's
        // own load from loaded.
        Play.Do("frames 3");
        loaded.Clear();
    }

    // The left stick held for one frame, then let go (a held stick repeats every 0.3 s).
    static void Stick(string x, string y, int times = 1)
    {
        // Each push returns the stick to 0 and waits a frame, so the next push counts as a new
        // move rather than a held one.
        for (int i = 0; i < times; i++) Play.Do("stick P1 LeftStick " + x + " " + y, "frames 1", "stick P1 LeftStick 0 0", "frames 1");
    }
    /// <summary>
    /// Down(0) sends nothing, which leaves focus on the first row.
    /// </summary>
    static void Down(int times) { Stick("0", "-1", times); }
    // O, then time for the click animation (0.25 s) and the load it ends in.
    static void O() { Play.Do("tap P1 O", "seconds 0.5"); }
    static void A() { Play.Do("tap P1 A", "frames 2"); }
    static void Shows(string text) { Assert.Contains(text, Play.Screen()); }
    static void PromptThenA() { Shows("label \"UNLOCK\" [newscore]"); A(); }
    /// <summary>
    /// Single fails unless exactly one drawn line carries the focus mark.
    /// </summary>
    static string Focused() { return Play.Screen().Split('\n').Single(l => l.EndsWith("*focus*")); }
    /// <summary>
    /// Reads each key as an int; float prefs such as the volumes are checked with GetFloat instead.
    /// </summary>
    static void Saved(int value, params string[] keys) { foreach (string k in keys) Assert.Equal(value, PlayerPrefs.GetInt(k)); }

    // The scene was opened, or asked for while its builder is not there yet.
    bool Requested(string scene) { return loaded.Contains(scene) || Engine.LogLines.Contains("Scene '" + scene + "' is not built yet"); }

    // O on a level row: CurrentLevel names it, LOADING opens and asks for it.
    void OpensThroughLoading(string level)
    {
        O();
        Assert.Equal(level, PlayerPrefs.GetString("CurrentLevel"));
        // LOADING must be the first scene loaded after the O; the level itself only needs to be
        // requested.
        Assert.Equal("LOADING", loaded.FirstOrDefault());
        Assert.True(Requested(level));
    }

    [Fact]
    public void SplashFadesTheLogoThenShowsTheFaceForTheDistanceAndOOpensTheMainMenu()
    {
        StartIn("SPLASH", "totalDistance=250000");
        Play.Do("seconds 2", "tap P1 O", "frames 2");
        Assert.Equal("SPLASH", Play.Scene);
        Assert.Equal("texture \"picture\"", Play.Screen());
        Play.Do("seconds 2.5");
        Assert.StartsWith("texture \"picture\" alpha=0.4", Play.Screen());
        Play.Do("seconds 1.5");
        Assert.Equal("box \"\" [box]\nbox \"face2\" [box]", Play.Screen());
        Play.Do("tap P1 O", "frames 2");
        Assert.Equal("MAIN_MENU", Play.Scene);
    }

    [Fact]
    public void MainMenuSavesDefaultsAndEachButtonOpensItsScreen()
    {
        // labels and opens are parallel by row. TUTORIAL goes through LOADING, and null marks BUY
        // NOW, which opens no scene.
        string[] labels = { "PLAY", "MULTIPLAYER", "RECORDS", "TUTORIAL", "OPTIONS", "BUY NOW!", "CREDITS" };
        string[] opens = { "MENU_PLAY", "MENU_MULTI", "MENU_RECORDS", "LOADING", "MENU_OPTIONS", null, "MENU_CREDITS" };
        for (int i = 0; i < labels.Length; i++)
        {
            // Each row gets a fresh start, so the defaults the main menu saves are checked every
            // time.
            StartIn("MAIN_MENU");
            Saved(40, "CameraDist");
            Saved(1, "SingleDifficulty", "MultiDifficulty");
            Assert.Equal(1f, PlayerPrefs.GetFloat("SfxVolume"));
            // Down(i) moves focus from the first button to row i.
            Down(i);
            Assert.StartsWith("button \"" + labels[i], Focused());
            if (opens[i] == "LOADING") { OpensThroughLoading("TUTORIAL"); continue; }
            O();
            if (opens[i] != null) { Assert.Equal(opens[i], loaded.FirstOrDefault()); continue; }
            // BUY NOW while locked: the unlock prompt, where O asks the store (it answers unpaid) and A closes it;
            // then Escape quits.
            Shows("label \"UNLOCK\" [newscore]");
            // O on the prompt calls the store. The game stays locked, and focus returns to BUY
            // NOW.
            O();
            Assert.Contains("OuyaSDK.requestPurchase!", Engine.LogLines);
            Assert.False(OuyaGetInfo.GameUnlocked());
            Shows("button \"BUY NOW!\\n\" [buyNow] *focus*");
            // O on BUY NOW again reopens the prompt, and A closes it back to the main menu.
            O();
            PromptThenA();
            Shows("label \"MAIN MENU\" [newscore]");
            Play.Do("key Escape");
            Assert.True(Engine.QuitRequested);
        }
    }

    [Fact]
    public void MenuPlayShowsBestsPerDifficultyLocksRowsAndSavesTheToggle()
    {
        // With SingleDifficulty 1, the rows read the -2 keys. Under those keys COSENZ has a score
        // and is complete, CAVOUR is locked, and ENDLESS reads random-2.
        StartIn("MENU_PLAY", "SingleDifficulty=1", "score1-2=12345", "complete1-2=1", "score1-1=777", "complete1-1=1",
            "random-2=15000", "completeRandom-2=1");
        // Opening the screen copies SingleDifficulty into Difficulty.
        Saved(1, "Difficulty");
        Shows("label \"12345\" [label]\ntexture \"bestTexture\"\nbutton \"COSENZ\" [button] *focus*");
        Shows("button \"CAVOUR\" [button]\ntexture \"lockTexture\"");
        Shows("label \"15000\" [label]\ntexture \"completeTexture\"\nbutton \"ENDLESS\"");
        Shows("button \"DIFFICULTY: ENERGICO\"");
        // The toggle: hard is locked, so it opens the prompt and wraps to easy; A closes the prompt.
        Down(6);
        O();
        Shows("label \"UNLOCK\" [newscore]");
        // Both keys are already 0 while the prompt is still open.
        Saved(0, "SingleDifficulty", "Difficulty");
        A();
        Shows("button \"DIFFICULTY: ADAGIO\" [button_transp] *focus*");
        // Easy shows the -1 scores, zero-padded to five digits, so 777 becomes 00777.
        Shows("label \"00777\" [label]\ntexture \"completeTexture\"\nbutton \"COSENZ\"");
        // O again moves the toggle back to ENERGICO and saves 1 to both keys.
        O();
        Saved(1, "SingleDifficulty", "Difficulty");
        // A locked row opens the prompt; A closes it, then A goes back.
        Stick("0", "1", 5);
        Assert.StartsWith("button \"CAVOUR\"", Focused());
        O();
        PromptThenA();
        Assert.Equal("MENU_PLAY", Play.Scene);
        A();
        Assert.Equal("MAIN_MENU", Play.Scene);
        foreach (string level in new[] { "COSENZ", "RANDOM" })
        {
            StartIn("MENU_PLAY");
            // COSENZ is row 0 and the endless row is five below it; each opens its level through
            // LOADING.
            Down(level == "COSENZ" ? 0 : 5);
            OpensThroughLoading(level);
        }
    }

    [Fact]
    public void MenuMultiCyclesItsOptionsAndStartSavesThemForVersusPlayers()
    {
        StartIn("MENU_MULTI");
        // Locked: the level opens the prompt, hard difficulty too (back to easy), victories wrap after FOUR.
        Shows("label \"COSENZ\" [optionsToggle]\nbutton \"LEVEL\" [button] *focus*");
        // O on LEVEL while locked only opens the prompt; the label stays COSENZ.
        O();
        PromptThenA();
        Down(1);
        // Difficulty goes from ADAGIO to ENERGICO, and the next O hits the locked hard level,
        // whose prompt leaves it at ADAGIO.
        O();
        Shows("label \"ENERGICO\" [optionsToggle]");
        O();
        PromptThenA();
        Shows("label \"ADAGIO\" [optionsToggle]");
        // One more O brings the difficulty back to ENERGICO, saved below as 1.
        O();
        Down(1);
        O();
        // One O on victories shows FOUR and the next wraps to ONE, saved as MultiVictories 1.
        Shows("label \"FOUR\" [optionsToggle]");
        O();
        Shows("label \"ONE\" [optionsToggle]");
        // The last row starts the match: it saves the choices and requests VERSUS_PLAYERS.
        Down(1);
        O();
        Assert.Equal("COSENZ", PlayerPrefs.GetString("MultiLevel"));
        Saved(1, "MultiDifficulty", "Difficulty", "MultiVictories");
        Saved(0, "MultiMode");
        Assert.True(Requested("VERSUS_PLAYERS"));
    }

    [Fact]
    public void MenuOptionsRowsCycleAndSaveTheirPrefsAcrossBothPages()
    {
        StartIn("MENU_OPTIONS");
        // keys and after are parallel: each row gets one O, and after holds the value its key must
        // then have.
        string[] keys = { "Difficulty", "Controls", "MusicVolume", "SfxVolume", "Quality", "Skin" };
        float[] after = { 1, 1, 0, 0, 1, 1 };
        for (int row = 0; row < keys.Length; row++)
        {
            if (row > 0) Down(1);
            O();
            // Keys ending in Volume are float prefs; the rest are ints.
            Assert.Equal(after[row], keys[row].EndsWith("Volume") ? PlayerPrefs.GetFloat(keys[row]) : PlayerPrefs.GetInt(keys[row]));
        }
        // Changing Difficulty on this screen also writes SingleDifficulty.
        Saved(1, "SingleDifficulty");
        // The music volume of 0 is applied to the playing music at once, and the toolbar shows the
        // 0 entry selected.
        Assert.Equal(0f, Music_Script.Instance.audio.volume);
        Shows("toolbar \"0|25|50|75|100\" [optionsToggle] selected=0\nbutton \"MUSIC\"");
        // Right moves to page 2, with focus on CAMERA DISTANCE, where O saves 20.
        Stick("1", "0");
        Shows("label \"PAGE 2/2\" [newscore]");
        Assert.StartsWith("button \"CAMERA DISTANCE\"", Focused());
        O();
        Saved(20, "CameraDist");
        // One step up from CAMERA DISTANCE reaches the row that saves Hands.
        Stick("0", "1");
        O();
        Saved(1, "Hands");
        Stick("-1", "0");
        Shows("label \"PAGE 1/2\" [newscore]");
        A();
        Assert.Equal("MAIN_MENU", Play.Scene);
    }

    [Fact]
    public void MenuCreditsScrollsWithTheRightStickAndAnyButtonGoesBack()
    {
        StartIn("MENU_CREDITS");
        // textTop looks up the credits box again on each call, so it always reads the current
        // scroll position.
        Func<float> textTop = () => GUIHost.Rects[GUIHost.Lines.FindIndex(l => l.StartsWith("box \"A GAME BY"))].y;
        float top = textTop();
        Play.Do("stick P1 RightStick 0 -1", "seconds 1", "stick P1 RightStick 0 0", "frames 1");
        // One second of the right stick down moves the text up by 150 to 190 pixels.
        Assert.InRange(top - textTop(), 150f, 190f);
        // Scrolled past the end, the text springs back to the bound and no further.
        Play.Do("stick P1 RightStick 0 -1", "seconds 15", "stick P1 RightStick 0 0", "frames 1");
        top = textTop();
        Play.Do("seconds 3");
        // Three seconds after the long scroll, the text has moved back at most 3 pixels, so it has
        // already settled at the bound.
        Assert.InRange(textTop() - top, 0f, 3f);
        Play.Do("tap P1 U", "frames 2");
        Assert.Equal("MAIN_MENU", Play.Scene);
    }

    [Fact]
    public void MenuRecordsShowsTheSixStatisticsAndOpensRankingsOrAchievements()
    {
        StartIn("MENU_RECORDS", "totalDistance=1234", "topSpeed=7.5", "fallen=3", "totalDots=42", "bestGold=5", "totalGold=77");
        // Counts are zero-padded: distance to seven digits, dots and gold to four (42 becomes
        // 0042), and speed to three digits before the point (7.5 becomes 007.5).
        Assert.Contains("label \"TOTAL DISTANCE: 0001234 METERS\\n\\nMAX SPEED: 007.5 MPS\\n\\nFALLEN 3 TIMES\\n\\n" +
            "TOTAL DOTS: 0042 COLLECTED\\n\\nMAX GOLD: 0005 FOILS\\n\\nTOTAL GOLD: 0077 FOILS\" [statistics]", Play.Screen());
        // The first row requests MENU_RANKINGS; the second row opens ACHIEVEMENTS.
        O();
        Assert.True(Requested("MENU_RANKINGS"));
        StartIn("MENU_RECORDS");
        Down(1);
        O();
        Assert.Equal("ACHIEVEMENTS", Play.Scene);
    }

    [Fact]
    public void AchievementsShowEachTrophyEarnedOrEmptyOverTwoPages()
    {
        StartIn("ACHIEVEMENTS", "totalDistance=1000000", "bestGold=2999", "topSpeed=100.0", "score2-2=10000", "nature=1",
            "random-3=25000", "totalDots=999");
        // Page 1 then page 2: each trophy's picture, or achievEmpty.
        string[][] pages = {
            new[] { "UNSPOKEN RUNNER", "achTextures0", "THE GOLDEN GUN", "achievEmpty", "LIGHTSPEED", "achTextures2",
                "KILLER RUN", "achTextures3", "LAST STATION", "achievEmpty", "SILENT SAGE", "achievEmpty" },
            new[] { "GOLDEN SAGE", "achievEmpty", "THE FARMER", "achTextures7", "RANDOM MIND", "achTextures8", "LOVEPILLS", "achievEmpty" } };
        foreach (string[] page in pages)
        {
            // Pages hold name and image pairs. Single requires each trophy name to be drawn once,
            // and its line must end with the expected image.
            for (int i = 0; i < page.Length; i += 2)
                Assert.EndsWith("[trophynames] image \"" + page[i + 1] + "\"", Play.Screen().Split('\n').Single(l => l.StartsWith("label \"" + page[i])));
            Stick("1", "0");
        }
        // A goes back to MENU_RECORDS.
        A();
        Assert.Equal("MENU_RECORDS", Play.Scene);
    }

    [Fact]
    public void EndlessAndTwoPlayerRowsSetTheLevelAndTheirTogglesCycle()
    {
        // The endless column reads what the endless run saves: random-{d} and completeRandom-{d}.
        StartIn("MENU_ENDLESS", "random-2=4321", "completeRandom-2=1", "random-3=25000", "completeRandom-3=1");
        // The endless screen opens on ENDLESS1, showing random-2 padded to 04321.
        Shows("label \"04321\" [label]\ntexture \"completeTexture\"\nbutton \"ENDLESS1\" [button] *focus*");
        Down(2);
        // Two steps down, O on the difficulty toggle moves it to FURIOSO; the column then reads
        // the -3 keys and shows 25000 with bestTexture.
        O();
        Shows("button \"DIFFICULTY FURIOSO\" [button_transp] *focus*");
        Shows("label \"25000\" [label]\ntexture \"bestTexture\"");
        // Two steps up return to the first row, which opens RANDOM.
        Stick("0", "1", 2);
        OpensThroughLoading("RANDOM");
        StartIn("MENU_2PLAYER");
        // On the two-player screen the toggle is five rows down; rows 0 to 3 open 2PLAYER to
        // 2PLAYER4.
        Down(5);
        O();
        Shows("button \"DIFFICULTY: FURIOSO\" [button_transp]");
        string[] levels = { "2PLAYER", "2PLAYER2", "2PLAYER3", "2PLAYER4" };
        for (int row = 0; row < levels.Length; row++)
        {
            StartIn("MENU_2PLAYER");
            Down(row);
            OpensThroughLoading(levels[row]);
        }
    }

    [Fact]
    public void LoadingShowsLoadingAndOpensTheCurrentLevel()
    {
        // Starts LOADING directly with CurrentLevel set, here to a menu scene.
        Play.Start("LOADING", "CurrentLevel=MENU_CREDITS");
        Play.Do("frames 1");
        Assert.Equal("text: LOADING", Play.Screen());
        // One frame shows the LOADING text; two more load CurrentLevel.
        Play.Do("frames 2");
        Assert.Equal("MENU_CREDITS", Play.Scene);
    }
}
