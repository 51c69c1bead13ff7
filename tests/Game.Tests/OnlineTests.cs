/*
 * Runs the game's online features against an in-process ScoreServer. Each test seeds the server
 * with logins and runs over plain HTTP, then boots the game with GlobalUrl pointing at the server
 * and checks screens, log lines and stored rows. The game's requests finish on background tasks,
 * so Until steps engine frames with short sleeps until a condition holds. Asked then checks that
 * no further line gets logged. xUnit builds a new class instance for each test, so each test
 * starts and stops its own server, while the HttpClient is shared.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Http;
using System.Threading;
using UnityEngine;
using Xunit;

// The online jobs against the server stand-in, in-process on a free loopback port.
public class OnlineTests : IDisposable
{
    /// <summary>
    /// Port 0 gives this test's server a free port of its own.
    /// </summary>
    readonly ScoreServer server = new ScoreServer(0);
    static readonly HttpClient http = new HttpClient();

    public OnlineTests() { server.Start(); }

    public void Dispose() { server.Stop(); }

    // The requests run on background tasks: step frames, giving them time, until done (bounded).
    static void Until(Func<bool> done)
    {
        // The loop stops after at most 500 rounds of one frame plus 10 ms. The final assert makes
        // a condition that never holds fail the test instead of passing silently.
        for (int i = 0; i < 500 && !done(); i++) { Engine.Step(1); Thread.Sleep(10); }
        Assert.True(done());
    }

    // A player logs in and stores one scored run, as the game's calls would.
    int Seed(string name, int level, int difficulty, int score)
    {
        // The login reply is the user id as text. The server numbers users in login order: in the
        // first test bob is 1, so anna becomes 2.
        string id = http.GetStringAsync(server.Url + "login.php?name=" + name + "&password=pw&hash=" + Md5.Md5Sum(name + "pwYOUR_SECRET_KEY")).Result;
        // Wait() makes sure the run is stored before Seed returns, so the game sees it on its
        // first request.
        http.GetStringAsync(server.Url + "addsession.php?user_id=" + id + "&level_id=" + level + "&difficulty_id=" + difficulty + "&score=" + score + "&hash=" + Md5.Md5Sum(id + "YOUR_SECRET_KEY")).Wait();
        return int.Parse(id);
    }

    // No more is logged, so no more is asked, while the requests have time to come back.
    static void Asked(int logged)
    {
        // This waits 50 frames of 10 ms each, after which the log must still hold exactly the
        // given count.
        for (int i = 0; i < 50; i++) { Engine.Step(1); Thread.Sleep(10); }
        Assert.Equal(logged, Engine.LogLines.Count);
    }

    string Board(int level, int difficulty)
    {
        // The board comes back as rows of "rank::score". A single run with 98 points reads
        // "1::98", and an empty board reads "".
        return http.GetStringAsync(server.Url + "get_sumero.php?user_id=0&level=" + level + "&difficulty=" + difficulty + "&timewindow=0&page=0&hash=" + Md5.Md5Sum("0SECRET_KEY_PLACEHOLDER")).Result;
    }

    [Fact]
    public void LoginKeepsTheServersIdAndOpensTheMainMenuEvenWithNoServer()
    {
        Seed("bob", 2, 3, 10);
        // Zeroing the id first means the later assert proves that login set it.
        LoginManager.user_id_volatile = 0;
        Play.Start("LOGIN", "GlobalUrl=" + server.Url, "name=anna", "password=pw");
        Until(() => Play.Scene == "MAIN_MENU");
        Assert.Equal(2, LoginManager.user_id_volatile);

        // This server is never started, so requests to its Url fail. Login must still reach the
        // main menu and log the error.
        ScoreServer none = new ScoreServer(0);
        Play.Start("LOGIN", "GlobalUrl=" + none.Url);
        Until(() => Play.Scene == "MAIN_MENU");
        Assert.Contains(Engine.LogLines, l => l.StartsWith("There was an error getting the user ID: "));
    }

    [Fact]
    public void RankingsShowTheChosenBoardTenAPageAndCycleOnO()
    {
        // Twelve runs on level 2, difficulty 3 fill two pages of ten. The runs for "easy" and
        // "zed" sit on other boards and must not show up here.
        for (int i = 1; i <= 12; i++) Seed("p" + i, 2, 3, i * 100);
        Seed("easy", 2, 2, 5000);
        Seed("zed", 3, 3, 555);
        Play.Start("MENU_RANKINGS", "GlobalUrl=" + server.Url);
        Until(() => Play.Screen().Contains("label \"p12\\np11\\np10\\np9\\np8\\np7\\np6\\np5\\np4\\np3\\n\" [rankings]"));
        Assert.Contains("label \"1200\\n1100\\n1000\\n900\\n800\\n700\\n600\\n500\\n400\\n300\\n\" [rankings]", Play.Screen());
        Assert.Contains("button \"COSENZ\" [button] *focus*", Play.Screen());

        // DPad right turns to page 2, which shows ranks 11 and 12.
        Play.Do("stick P1 DPad 1 0", "frames 1", "stick P1 DPad 0 0");
        Until(() => Play.Screen().Contains("label \"p2\\np1\\n\" [rankings]"));
        Assert.Contains("label \"11\\n12\\n\" [rankings]", Play.Screen());
        Assert.Contains("label \"PAGE: 2\" [rankings]", Play.Screen());
        Play.Do("stick P1 DPad -1 0", "frames 1", "stick P1 DPad 0 0");
        Until(() => Play.Screen().Contains("label \"PAGE: 1\" [rankings]") && Play.Screen().Contains("p12"));

        // Each O press moves the board to the next level: COSENZ, then CAVOUR, then CAIROLI.
        Play.Do("tap P1 O");
        Until(() => Play.Screen().Contains("label \"zed\\n\" [rankings]"));
        Assert.Contains("button \"CAVOUR\" [button] *focus*", Play.Screen());
        // A board with no scores shows empty, with one request.
        Play.Do("tap P1 O");
        Until(() => Play.Screen().Contains("button \"CAIROLI\" [button] *focus*") && !Play.Screen().Contains("zed"));
        // Passing the current count asserts that the empty board triggers no further request.
        Asked(Engine.LogLines.Count);
        Play.Do("tap P1 A", "frames 1");
        Assert.Equal("MENU_RECORDS", Play.Scene);
    }

    [Fact]
    public void OlderBoardFetchesAndLogsTheSameRows()
    {
        Seed("ann", 4, 4, 300);
        Seed("ben", 4, 4, 900);
        Play.Start("MAIN_MENU", "GlobalUrl=" + server.Url);
        GUIscoreOnline board = new GameObject("scores").AddComponent<GUIscoreOnline>();
        board.level = GUIScoreOnline.Level.l4_Cairoli;
        board.difficulty = GUIScoreOnline.Difficulty.d4_Furioso;
        board.timewindow = GUIScoreOnline.TimeFrame.t0_Total;
        // Each logged row reads "rank name score", highest score first.
        Until(() => Engine.LogLines.Contains("1 ben 900\n2 ann 300\n"));
        Assert.Equal("ben\nann\n", board.results_name);
        // A board with no scores logs its four empty lines once.
        new GameObject("none").AddComponent<GUIscoreOnline>().level = GUIScoreOnline.Level.l5_Cadorna;
        Until(() => Engine.LogLines.FindAll(l => l == "").Count == 4);
        Asked(Engine.LogLines.Count);
    }

    [Fact]
    public void StartsessionOpensASessionAndItsButtonClosesIt()
    {
        Play.Start("MAIN_MENU", "GlobalUrl=" + server.Url);
        // Resetting the id lets the wait below detect the new session.
        Startsession.current_sessionid = 0;
        new GameObject("session").AddComponent<Startsession>();
        Until(() => Startsession.current_sessionid != 0);
        // An open session has no score yet, so the board is empty.
        Assert.Equal("", Board(1, 1));
        // After this click the session is closed and its score lands on the level 1, difficulty 1
        // board.
        Play.Do("click 30 85");
        Until(() => Board(1, 1) == "1::98");
    }

    [Fact]
    public void AFinishedStagePushesTheRun()
    {
        // The stored run must carry this preset user id.
        LoginManager.user_id_volatile = 7;
        Play.Start("MAIN_MENU", "SingleDifficulty=1", "GlobalUrl=" + server.Url);
        Play.Do("frames 3", "tap P1 O", "seconds 1", "tap P1 O", "seconds 1");
        Assert.Equal("COSENZ", Play.Scene);
        Play.Do("press P1 O", "seconds 6", "release P1 O");
        // The tally is captured right after the stage ends.
        string tally = Play.Screen();
        Until(() => Board(2, 3).StartsWith("1::"));
        Dictionary<string, string> run = server.Stored(1);
        Assert.Equal(new[] { "7", "2", "3" }, new[] { run["user_id"], run["level_id"], run["difficulty_id"] });
        Assert.Equal("1::" + run["score"], Board(2, 3));
        // The run stored is the one the end-of-run tally shows.
        string speed = float.Parse(run["max_speed"], CultureInfo.InvariantCulture).ToString("0.0", CultureInfo.InvariantCulture);
        foreach (string shown in new[] { run["score"] + " pts", speed + " m/s", run["run_distance"] + ".0 m", run["gold"] + " gold", run["dots"] + " dots" })
            Assert.Contains("button \"" + shown + "\"", tally);
        Assert.True(int.Parse(run["score"]) > 0 && int.Parse(run["gold"]) > 0 && int.Parse(run["dots"]) > 0);
    }
}
