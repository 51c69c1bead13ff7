/*
 * Plays the COSENZ stage on the controller and checks the run: the start boost and HUD, jumping
 * and diving, dots, the sonic boom and gold above 600, the fall tally with its saved prefs, the
 * finish, and pausing. Every test begins with Stage, which starts from the main menu with a given
 * Controls pref. With Controls 0, holding O runs and letting go jumps; with Controls 1, Y starts
 * the run and holding O jumps, so helpers branch on it. Player, Speed and AtStart look up PLAYER1
 * on each read, so they keep working after restarts.
 */
using System.Threading;
using Launcher;
using UnityEngine;
using Xunit;

// A stage played from the main menu (MAIN_MENU -> MENU_PLAY -> COSENZ) on the controller.
public class LevelTests
{
    // Opens COSENZ from the main menu at difficulty 1 (time scale 1, keys ending in -2).
    static void Stage(int controls)
    {
        // GlobalUrl points at a closed local port, so online calls fail with a refused connection,
        // which the fall test waits for in the log.
        Play.Start("MAIN_MENU", "Controls=" + controls, "SingleDifficulty=1", "GlobalUrl=http://127.0.0.1:1/");
        // Two O presses a second apart: the main menu opens MENU_PLAY, whose focused first row
        // opens COSENZ.
        Play.Do("frames 3", "tap P1 O", "seconds 1", "tap P1 O", "seconds 1");
        Assert.Equal("COSENZ", Play.Scene);
    }

    static GameObject Player { get { return GameObject.Find("PLAYER1"); } }
    static float Speed { get { return Player.GetComponent<CharacterController>().velocity.z; } }
    /// <summary>
    /// Exact equality holds only where a restart puts the player: at the origin, half the player's
    /// height above the floor.
    /// </summary>
    static bool AtStart { get { return Player.transform.position == new Vector3(0, Scenes.PlayerHeight / 2, 0); } }

    // Clicks the centre of the button drawn with this text.
    static void Click(string text)
    {
        // GUIHost.Lines and GUIHost.Rects run in parallel, so the index of the drawn line gives
        // that button's rectangle.
        int i = GUIHost.Lines.FindIndex(l => l.Contains("\"" + text + "\""));
        Assert.True(i >= 0, text + " not drawn");
        Rect r = GUIHost.Rects[i];
        Play.Do("click " + (r.x + r.width / 2) + " " + (r.y + r.height / 2), "frames 1");
    }

    // Runs the stage to the finish (jumping the gap) and off the end of the floor.
    static void FinishRun(int controls)
    {
        // Y first puts the run at the start; with Controls 1 it also starts running.
        Play.Do("tap P1 Y");
        // Controls 0 holds O for 4.7 s, lets go for 2.4 s to jump the gap, then holds again to
        // land. Controls 1 runs on its own and holds O for 2 s to jump.
        if (controls == 0) Play.Do("press P1 O", "seconds 4.7", "release P1 O", "seconds 2.4", "press P1 O", "seconds 5");
        else Play.Do("seconds 4.5", "press P1 O", "seconds 2", "release P1 O", "seconds 5");
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    public void RunJumpDiveAndLandWithTheHud(int controls)
    {
        Stage(controls);
        CharacterMotor motor = Player.GetComponent<CharacterMotor>();
        if (controls == 0) Play.Do("press P1 O");
        else Play.Do("tap P1 Y");
        Play.Do("frames 6");
        // Six frames in, the speed is already above 20 from the boost; three seconds later it is
        // above 400.
        Assert.True(Speed > 20, "the start boost");
        Play.Do("seconds 3");
        Assert.True(Speed > 400);
        string hud = Play.Screen();
        Assert.Contains("m/s", hud);
        Assert.Contains("secs", hud);
        Assert.Contains("pts", hud);
        Assert.Contains("[|", hud);

        // The floor height, kept so the landing can be checked against it to two decimals.
        float ground = Player.transform.position.y;
        // The jump input is the opposite of the run input: releasing O for Controls 0, pressing O
        // for Controls 1.
        Play.Do(controls == 0 ? "release P1 O" : "press P1 O", "frames 20");
        Assert.True(motor.jumping.jumping);
        Assert.True(Player.transform.position.y > ground + 20);
        // Reversing the input in mid-air dives: gravity1 jumps to 30000, and after landing it is
        // back at 150.
        Play.Do(controls == 0 ? "press P1 O" : "release P1 O", "frames 3");
        Assert.Equal(30000f, motor.gravity1);
        Play.Do("frames 10");
        Assert.True(Player.GetComponent<CharacterController>().isGrounded);
        Assert.Equal(ground, Player.transform.position.y, 2);
        Assert.Equal(150f, motor.gravity1);
    }

    [Fact]
    public void EachDotPassedCountsOnceWithItsSoundAndParticles()
    {
        Stage(0);
        // After 3.7 s of running, dots whose z lies more than 15 units behind the player count as
        // passed; last keeps the farthest one seen in the loop.
        Play.Do("press P1 O", "seconds 3.7");
        float z = Player.transform.position.z;
        int passed = 0;
        TriggerExplode last = null;
        foreach (Transform dot in GameObject.Find("BONUSES").transform)
            if (dot.position.z + 15 < z) { passed++; last = dot.GetComponent<TriggerExplode>(); }
        Assert.True(passed >= 5);
        // bonusPoints is one per dot plus 0.1, so five dots give 5.1, compared to three decimals.
        Assert.Equal(passed + 0.1f, Valori.bonusPoints, 3);
        // The last dot passed is still sounding and emitting; a second later its emitter has
        // stopped.
        Assert.True(last.audio.isPlaying);
        Assert.True(last.particleEmitter.emit);
        Play.Do("seconds 1");
        Assert.False(last.particleEmitter.emit);
    }

    [Fact]
    public void OverSixHundredTheBoomPlaysOnceGoldCountsAndTheCameraTurnsGold()
    {
        Stage(0);
        SonicBoom boom = GameObject.Find("HUD").GetComponent<SonicBoom>();
        FotonicaEffect effect = GameObject.Find("CAMERABNP1").GetComponent<FotonicaEffect>();
        // At 3.5 s the speed is still under 600: no gold, no boom, and the camera effect is in
        // Aberration mode.
        Play.Do("press P1 O", "seconds 3.5");
        Assert.Equal(0, SonicBoom.gold);
        Assert.False(boom.boomSound.isPlaying);
        Assert.Equal(FotonicaEffect.enMode.Aberration, effect.mode);
        Play.Do("seconds 0.6");
        // 0.6 s later the speed is above 600, and the boom, the gold count and the Color mode with
        // warp have all started.
        Assert.True(Speed > 600);
        Assert.True(boom.boomSound.isPlaying);
        Assert.True(SonicBoom.gold > 0);
        Assert.Equal(FotonicaEffect.enMode.Color, effect.mode);
        Assert.True(effect.warpIntensity > 0);
        // The sound is stopped by hand. That it is still silent half a second later shows the boom
        // plays once, while gold keeps counting.
        boom.boomSound.Stop();
        int gold = SonicBoom.gold;
        Play.Do("seconds 0.5");
        Assert.False(boom.boomSound.isPlaying);
        Assert.True(SonicBoom.gold > gold);
    }

    [Fact]
    public void AFallShowsTheTallySavesBestsAndRestartsInPlace()
    {
        Stage(0);
        // Six seconds of holding O carries the player into the gap, below y 0.
        Play.Do("press P1 O", "seconds 6", "release P1 O");
        Assert.True(Player.transform.position.y < 0);
        string screen = Play.Screen();
        Assert.Contains("dots", screen);
        Assert.Contains("gold", screen);
        Assert.Contains("best!", screen);
        Assert.Equal(LoadAndScore_mysql.punteggio, PlayerPrefs.GetInt("score1-2"));
        Assert.True(LoadAndScore_mysql.punteggio > 0);
        Assert.Equal(SonicBoom.gold, PlayerPrefs.GetInt("totalGold"));
        Assert.Equal(SonicBoom.gold, PlayerPrefs.GetInt("bestGold"));
        // totalDistance is an int pref while the tally text is a float, hence the appended ".0".
        Assert.Equal(GameObject.Find("testodistanza").GetComponent<TextMesh>().text, PlayerPrefs.GetInt("totalDistance") + ".0");
        Assert.Equal(LoadAndScore_mysql.bonus, PlayerPrefs.GetInt("totalDots"));
        Assert.True(PlayerPrefs.GetFloat("topSpeed") > 60);
        // The session goes out and, with no server, its failure is logged.
        int waited = 0;
        // Polls for the refused log for up to 100 frames, sleeping 10 ms between frames, since the
        // failed request is not tied to a fixed frame; waited counts the frames spent.
        for (; waited < 100 && !Engine.LogLines.Exists(l => l.Contains("refused")); waited++) { Play.Do("frames 1"); Thread.Sleep(10); }
        Assert.Contains(Engine.LogLines, l => l.Contains("refused"));

        // Tops the wait up to 210 frames. fallen is still 0 at that point and is 1 two seconds
        // later, when the player is back at the start with the tally gone.
        Play.Do("frames " + (210 - waited));
        Assert.Equal(0, PlayerPrefs.GetInt("fallen"));
        Play.Do("seconds 2");
        Assert.Equal(1, PlayerPrefs.GetInt("fallen"));
        Assert.True(AtStart);
        Assert.DoesNotContain("gold", Play.Screen());

        // Y restarts at once, during the run or after a fall.
        Play.Do("press P1 O", "seconds 2", "tap P1 Y");
        Assert.True(AtStart);
        // After a second fall, Y restarts before the counter is written, so fallen stays at 1.
        Play.Do("press P1 O", "seconds 6", "release P1 O", "tap P1 Y");
        Assert.True(AtStart);
        Assert.Equal(1, PlayerPrefs.GetInt("fallen"));
    }

    [Fact]
    public void PassingTheFinishCompletesTheStageAndTheEndMenuWorks()
    {
        Stage(1);
        FinishRun(1);
        // complete1-2 is set by passing the finish. The player then drops off the floor's end
        // below DeathHeight, and the end menu appears.
        Assert.Equal(1, PlayerPrefs.GetInt("complete1-2"));
        Assert.True(Player.transform.position.y < Scenes.DeathHeight);
        Assert.Contains("BACK TO MENU", Play.Screen());
        Click("RESTART");
        Assert.True(AtStart);
        Assert.DoesNotContain("BACK TO MENU", Play.Screen());

        Play.Do("frames 2");
        FinishRun(1);
        // After the second finish and six more seconds, O on the end menu leads back to MENU_PLAY.
        Play.Do("seconds 6");
        Assert.Contains("RESTART", Play.Screen());
        Play.Do("tap P1 O", "frames 2");
        Assert.Equal("MENU_PLAY", Play.Scene);
    }

    [Fact]
    public void PauseFromStartSelectOrSystemThenContinueRetryOrExit()
    {
        Stage(0);
        // START pauses: timeScale and the listener volume both go to 0, and a second of play
        // leaves z unchanged.
        Play.Do("press P1 O", "seconds 1", "tap P1 START", "frames 1");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(0f, AudioListener.volume);
        Assert.Contains("RETURN TO GAME", Play.Screen());
        float z = Player.transform.position.z;
        Play.Do("seconds 1");
        Assert.Equal(z, Player.transform.position.z);
        Play.Do("tap P1 O", "frames 1");
        Assert.Equal(1f, Time.timeScale);
        Assert.DoesNotContain("RETURN TO GAME", Play.Screen());

        // SELECT toggles the pause the same way, and the system pause also stops time.
        Play.Do("tap P1 SELECT", "frames 1");
        Assert.Equal(0f, Time.timeScale);
        Play.Do("tap P1 SELECT", "frames 1");
        Assert.Equal(1f, Time.timeScale);
        Play.Do("system", "frames 1");
        Assert.Equal(0f, Time.timeScale);
        // Two steps down on the pause menu, then O restarts the stage in place and unpauses it.
        Play.Do("tap P1 DD", "frames 1", "tap P1 DD", "frames 1", "tap P1 O", "frames 1");
        Assert.True(AtStart);
        Assert.Equal(1f, Time.timeScale);

        // M toggles the Volume pref between 0 and 1.
        Play.Do("key M");
        Assert.Equal(0f, PlayerPrefs.GetFloat("Volume"));
        Play.Do("key M");
        Assert.Equal(1f, PlayerPrefs.GetFloat("Volume"));
        // START, one step up, then O leaves the stage for MENU_PLAY with the listener volume back
        // at 1.
        Play.Do("tap P1 START", "frames 1", "tap P1 DU", "frames 1", "tap P1 O", "frames 1");
        Assert.Equal("MENU_PLAY", Play.Scene);
        Assert.Equal(1f, AudioListener.volume);

        Stage(0);
        // Escape during the stage goes straight to MAIN_MENU.
        Play.Do("key Escape", "frames 1");
        Assert.Equal("MAIN_MENU", Play.Scene);
    }
}
