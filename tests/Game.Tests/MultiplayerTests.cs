using Launcher;
using UnityEngine;
using Xunit;

// The versus match (MENU_MULTI -> VERSUS_PLAYERS -> a stage) and the two-player duel (MENU_2PLAYER -> 2PLAYER).
public class MultiplayerTests
{
    static Transform Player(int n) { return GameObject.Find("PLAYER" + n).transform; }

    // Both join with O, then hold O until ready; the stage loads through LOADING.
    static void Join()
    {
        Play.Do("frames 3", "tap P1 O", "tap P2 O", "press P1 O", "press P2 O", "frames 30");
        Assert.Contains("label \"hold  \"", Play.Screen());
        // Let go as soon as the match starts, so neither runs into the stage.
        for (int i = 0; i < 60 && Play.Scene == "VERSUS_PLAYERS"; i++) Play.Do("frames 1");
        Play.Do("release P1 O", "release P2 O", "frames 3");
    }

    // The player holds O from the start, jumps the gap and holds again to land, past the finish.
    static void RunToFinish(string p)
    {
        Play.Do("press " + p + " O", "seconds 4.7", "release " + p + " O", "seconds 2.4", "press " + p + " O", "seconds 3", "release " + p + " O");
    }

    [Fact]
    public void MatchFromTheMenuToTheFinalRanking()
    {
        Play.Start("MENU_MULTI", "MultiDifficulty=1");
        Play.Do("frames 3", "tap P1 DD", "frames 20", "tap P1 DD", "frames 20", "tap P1 DD", "frames 20", "tap P1 O", "frames 30");
        Assert.Equal("VERSUS_PLAYERS", Play.Scene);
        Assert.Contains("label \"  to join\"", Play.Screen());
        // A one-round match (the menu's victories choice is kept in its statics, shared with other tests).
        PlayerPrefs.SetInt("MultiVictories", 1);
        Join();
        Assert.Equal("COSENZ", Play.Scene);
        Assert.Equal(1, PlayerPrefs.GetInt("Multiplayer"));
        Assert.Equal(2, PlayerPrefs.GetInt("MultiPlayerNum"));
        Assert.Equal(new[] { true, true, false, false }, PlayerPrefsX.GetBoolArray("ActivePlayers"));
        Assert.Equal(new[] { 0, 1, 2, 3 }, PlayerPrefsX.GetIntArray("PlayersColor"));
        Assert.Equal(new[] { 0, 0, 0, 0 }, PlayerPrefsX.GetIntArray("PlayersVictories"));
        Assert.Equal("COSENZ", PlayerPrefs.GetString("CurrentLevel"));

        // P1 runs into the gap and comes back on the floor past it; P2 has not moved.
        Play.Do("press P1 O", "seconds 6");
        Assert.True(Player(1).position.z > Scenes.GapEnd && Player(1).position.y > 0);
        Play.Do("seconds 6");
        Assert.Equal(new[] { 1, 0, 0, 0 }, PlayerPrefsX.GetIntArray("PlayersVictories"));
        Assert.Contains("\"YOU WIN\"", Play.Screen());

        Play.Do("seconds 6");
        string final = Play.Screen();
        Assert.Contains("\"P1 WINNER!\"", final);
        Assert.Contains("\"P2 2nd PLACE\"", final);
        Assert.Contains("\"BUY NOW!\"", final);
        Play.Do("tap P1 O", "tap P1 A");
        Assert.Contains("OuyaSDK.requestPurchase!", Engine.LogLines);
        Assert.False(OuyaGetInfo.GameUnlocked());
        Assert.DoesNotContain("REMATCH", Play.Screen());
        Play.Do("seconds 15", "tap P1 A", "frames 2");
        Assert.Contains("\"REMATCH\"", Play.Screen());
        Play.Do("tap P1 O", "frames 2");
        Assert.Equal(new[] { 0, 0, 0, 0 }, PlayerPrefsX.GetIntArray("PlayersVictories"));
        Assert.Equal(0f, Player(1).position.z, 1);
        Assert.Equal("COSENZ", Play.Scene);
    }

    [Fact]
    public void AfterARoundAFixedLevelReplaysAndAllGoesToTheNextStage()
    {
        Play.Start("VERSUS_PLAYERS", "MultiLevel=COSENZ", "MultiVictories=2", "Difficulty=1");
        Join();
        RunToFinish("P1");
        Play.Do("seconds 6");
        Assert.Equal("COSENZ", Play.Scene);
        Assert.Equal(0f, Player(1).position.z, 1);
        Assert.Equal(new[] { 1, 0, 0, 0 }, PlayerPrefsX.GetIntArray("PlayersVictories"));

        Play.Start("VERSUS_PLAYERS", "MultiLevel=ALL", "MultiVictories=2", "Difficulty=1");
        Join();
        Assert.Equal("COSENZ", Play.Scene);
        RunToFinish("P2");
        Play.Do("seconds 6");
        Assert.Equal("CAVOUR", Play.Scene);
        Assert.Equal(new[] { 0, 1, 0, 0 }, PlayerPrefsX.GetIntArray("PlayersVictories"));
    }

    [Fact]
    public void DuelGoesToTheFirstPastTheFinishOrToTheOneLeftWhenTheOtherFalls()
    {
        TRAGUARDO.p1nwins = TRAGUARDO.p2nwins = 0;
        Play.Start("MENU_2PLAYER", "Difficulty=1");
        Play.Do("frames 3", "tap P1 O", "seconds 1");
        Assert.Equal("2PLAYER", Play.Scene);
        RunToFinish("P2");
        string screen = Play.Screen();
        Assert.Contains("\"P2 WINS!\"", screen);
        Assert.Contains("\"P1 LOSES\"", screen);
        Assert.Equal(0f, Player(1).position.z, 1);

        Play.Do("release P2 O", "seconds 6");
        Assert.Equal("2PLAYER", Play.Scene);
        Assert.DoesNotContain("WINS!", Play.Screen());
        // P2 runs into the gap: P1, still at the start, takes the round.
        Play.Do("press P2 O", "seconds 9");
        screen = Play.Screen();
        Assert.Contains("\"P1 WINS!\"", screen);
        Assert.Contains("\"SCORE: [1]\" [menutitle]", screen);
        Assert.Contains("\"SCORE: [1]\" [newscore]", screen);
    }
}
