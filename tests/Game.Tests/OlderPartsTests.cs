/*
 * Tests older components by building their scenes by hand on Engine, outside the Launcher. Scenes
 * registers names in build order, each with a builder that adds the GameObjects and components the
 * test needs; each test then loads a scene and steps time or presses keys. The constructor resets
 * Engine and points PlayerPrefs at a new temp file, so every test begins with no scenes and the
 * prefs test finds only its own three keys. Text and Box make the TextMesh and collider objects
 * the builders need. Checks read static fields, loaded level names, saved prefs, logs and files.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The older parts that sit in no Launcher scene, placed as their scenes held them.
public class OlderPartsTests
{
    public OlderPartsTests()
    {
        Engine.Reset();
        PlayerPrefs.FilePath = Path.GetTempFileName();
    }

    // Registers scenes in build order: a name with a builder, or an empty scene.
    static void Scenes(params object[] nameThenBuilder)
    {
        for (int i = 0; i < nameThenBuilder.Length; i++)
        {
            // An Action right after a name is that scene's builder and is consumed with it. A name
            // followed by another name gets an empty builder, so ("MENU3D", builder, "COSENZ")
            // gives MENU3D index 0 and COSENZ index 1.
            Action build = i + 1 < nameThenBuilder.Length ? nameThenBuilder[i + 1] as Action : null;
            // A builder placed where a name is expected fails the string cast.
            Engine.RegisterScene((string)nameThenBuilder[i], build ?? (() => { }));
            if (build != null) i++;
        }
    }

    static TextMesh Text(string name)
    {
        GameObject go = new GameObject(name);
        go.AddComponent<MeshRenderer>();
        return go.AddComponent<TextMesh>();
    }

    static GameObject Box(string name, Vector3 position, Vector3 size, bool trigger)
    {
        GameObject go = new GameObject(name);
        go.transform.position = position;
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = size;
        // Triggers detect overlap without blocking; solid boxes act as floors.
        box.isTrigger = trigger;
        return go;
    }

    [Fact]
    public void OneButtonMenuGoesFromHoldToLevelAndDifficultyThenOpensTheStage()
    {
        Hold hold = null;
        Transform camera = null;
        Scenes("MENU3D", (Action)(() =>
        {
            new GameObject("CurrentMenu").AddComponent<CurrentMenu>();
            hold = new GameObject("Hold").AddComponent<Hold>();
            // Hold starts at y 10, with position2 at -10 and position3 at 0.
            hold.transform.position = new Vector3(0, 10, 0);
            hold.position2 = -10;
            hold.position3 = 0;
            camera = new GameObject("Camera").AddComponent<CameraMenu>().transform;
            new GameObject("LevelMenu").AddComponent<LevelMenu>().nero = new GameObject("nero").transform;
            new GameObject("DifficultyMenu").AddComponent<DifficultyMenu>().nero = new GameObject("nero").transform;
            new GameObject("Credits").AddComponent<Credits>();
        }), "COSENZ", "CAVOUR", "MAIN_MENU");
        Engine.LoadScene(0);

        // Holding Space for a second marks Hold as held and drops it below 0.
        Engine.Press("Space");
        Engine.StepSeconds(1);
        Assert.True(hold.held && hold.transform.position.y < 0);
        Engine.Release("Space");
        // After release the menu moves to screen 1, then to screen 2 within two more seconds, with
        // the camera at y -45 to the nearest whole unit.
        Engine.StepSeconds(0.9f);
        Assert.Equal(1, CurrentMenu.screen);
        Engine.StepSeconds(2);
        Assert.Equal(2, CurrentMenu.screen);
        Assert.Equal(-45f, camera.position.y, 0);

        CurrentMenu.screen = 4;   // the main screen's entries are not in the code: the test picks the level screen
        Engine.Press("Space");
        // A 1.5 s hold on screen 4 picks level 2 and moves to screen 5.
        Engine.StepSeconds(1.5f);
        Engine.Release("Space");
        Engine.Step(1);
        Assert.Equal(2, SelectedLevel.Level);
        Assert.Equal(5, CurrentMenu.screen);
        Engine.Press("Space");
        // A 2.5 s hold picks difficulty 3 and loads build index 2, CAVOUR, matching the chosen
        // level 2.
        Engine.StepSeconds(2.5f);
        Engine.Release("Space");
        Engine.Step(2);
        Assert.Equal(3, Difficulty.difficulty);
        Assert.Equal("CAVOUR", Application.loadedLevelName);

        // Reloads the menu. A one-frame press on screen 3 opens MAIN_MENU, build index 3.
        Engine.LoadScene(0);
        Engine.Step(1);
        CurrentMenu.screen = 3;
        Engine.Press("Space");
        Engine.Step(1);
        Engine.Release("Space");
        Engine.Step(2);
        Assert.Equal("MAIN_MENU", Application.loadedLevelName);
    }

    [Fact]
    public void OlderEndOfRunTalliesSavesBestAndTotalsThenLoadsLoading()
    {
        PlayerPrefs.SetInt("Difficulty", 2);
        // bonus-3 starts at 10 and totalDistance at 100, so the best check and the totals have
        // earlier values to beat and add to.
        PlayerPrefs.SetInt("bonus-3", 10);
        PlayerPrefs.SetInt("totalDistance", 100);
        PlayerPrefs.SetInt("fallen", 2);
        LoadAndScore_legacy tally = null;
        // Seven names come before the builder, so BONUS is build index 6 and LOADING is 7.
        Scenes("SPLASH", "COSENZ", "CAVOUR", "CAIROLI", "CADORNA", "RANDOM", "BONUS", (Action)(() =>
        {
            // The floor runs from z 0 to 600, so a walker at speed 650 leaves it within a few
            // seconds.
            Box("floor", new Vector3(0, -1, 300), new Vector3(10, 2, 600), false);
            GameObject player = new GameObject("Player");
            player.transform.position = new Vector3(0, 1.1f, 0);
            CharacterController controller = player.AddComponent<CharacterController>();
            player.AddComponent<FPSWalker>().speed = 650;
            new GameObject("CAMERACOLORI1").AddComponent<GlowEffect>();
            GameObject bn = new GameObject("CAMERABNP1");
            bn.AddComponent<Camera>();
            bn.AddComponent<GrayscaleEffect>();
            // The death trigger lies below the floor and well past its ends, catching the player
            // after the drop.
            Box("death", new Vector3(0, -10, 300), new Vector3(100, 2, 2000), true).AddComponent<Death>();
            GameObject hud = new GameObject("HUD");
            SonicBoom_legacy boom = hud.AddComponent<SonicBoom_legacy>();
            boom.player1 = controller;
            boom.boomSound = hud.AddComponent<AudioSource>();
            boom.reverb1 = hud.AddComponent<AudioReverbFilter>();
            boom.vento = new GameObject("vento").AddComponent<AudioSource>();
            SBBU backup = hud.AddComponent<SBBU>();
            backup.player1 = controller;
            backup.boomSound = boom.boomSound;
            backup.reverb1 = boom.reverb1;
            backup.vento = boom.vento;
            Valori hudValues = hud.AddComponent<Valori>();
            hudValues.giocatore = controller;
            hudValues.camera1 = player.transform;
            hudValues.testo1 = Text("speed"); hudValues.testo2 = Text("distance"); hudValues.testo3 = Text("time");
            hudValues.testo4 = Text("score"); hudValues.mappa = Text("map");
            tally = new GameObject("LoadAndScore").AddComponent<LoadAndScore_legacy>();
            // altezzamorte is set far below the death trigger.
            tally.altezzamorte = -100;
            tally.giocatore = player.transform;
            tally.scorecamera = new GameObject("ScoreCamera").AddComponent<Camera>();
            tally.testovelocita = Text("endSpeed"); tally.testodistanza = Text("endDistance"); tally.testobonus = Text("endBonus");
            tally.testogold = Text("endGold"); tally.testopunti = Text("endScore");
        }), "LOADING");
        Engine.LoadScene(0);
        // Loads build index 6, the BONUS scene built above.
        Application.LoadLevel(6);
        Engine.Step(1);
        Engine.Press("W");
        Engine.StepSeconds(0.5f);
        // Half a second into the walk the score camera is still off. Gold is already counting, and
        // SBBU holds the same gold as SonicBoom_legacy.
        Assert.False(tally.scorecamera.enabled);
        Assert.True(SonicBoom_legacy.gold > 0 && SBBU.gold == SonicBoom_legacy.gold);

        Engine.StepSeconds(3);
        // Three seconds later the player has walked off the floor into the death trigger, and the
        // score camera is on.
        Assert.True(Death.dead);
        Assert.True(tally.scorecamera.enabled);
        // The score beats the 10 stored before, so it is marked best and saved under bonus-3.
        Assert.Equal(LoadAndScore_legacy.punteggio + "\n best!", tally.testopunti.text);
        Assert.Equal(LoadAndScore_legacy.punteggio, PlayerPrefs.GetInt("bonus-3"));
        // totalDistance adds this run's shown distance to the 100 stored before.
        Assert.Equal(100 + float.Parse(tally.testodistanza.text), PlayerPrefs.GetInt("totalDistance"));
        // fallen changes only five seconds later, from 2 to 3, together with the load of LOADING.
        Assert.Equal(2, PlayerPrefs.GetInt("fallen"));
        Engine.StepSeconds(5);
        Assert.Equal(3, PlayerPrefs.GetInt("fallen"));
        Assert.Equal("LOADING", Application.loadedLevelName);
    }

    [Fact]
    public void OlderStartsAndFinalScoreOpenTheirBuildIndexOnTime()
    {
        TextMesh final = null;
        // Build order is SPLASH 0, COSENZ 1, LOGO 2, ANYBUTTON 3, FINAL 4; the starts open COSENZ
        // and the final score opens SPLASH.
        Scenes("SPLASH", "COSENZ",
            "LOGO", (Action)(() => new GameObject("Logo").AddComponent<PlayLogoAndLoad>()),
            "ANYBUTTON", (Action)(() =>
            {
                GameObject go = new GameObject("Start");
                go.AddComponent<StartGameAnyButton>().pianofade = go.AddComponent<MeshRenderer>();
            }),
            "FINAL", (Action)(() =>
            {
                new GameObject("TotalScore").AddComponent<TotalScore>();
                FinalScoreText f = new GameObject("FinalScore").AddComponent<FinalScoreText>();
                f.finalscore = final = Text("final");
                f.pianofade = new GameObject("fade");
                f.pianofade.AddComponent<MeshRenderer>();
            }));
        Engine.LoadScene("LOGO");
        // The logo scene is still open at 2.9 s and has opened COSENZ by 3.1 s.
        Engine.StepSeconds(2.9f);
        Assert.Equal("LOGO", Application.loadedLevelName);
        Engine.StepSeconds(0.2f);
        Assert.Equal("COSENZ", Application.loadedLevelName);

        Engine.LoadScene("ANYBUTTON");
        Engine.StepSeconds(1);
        Assert.Equal("ANYBUTTON", Application.loadedLevelName);
        // After a second idle, any key leads to COSENZ within 0.6 s.
        Engine.Press("Q");
        Engine.StepSeconds(0.6f);
        Assert.Equal("COSENZ", Application.loadedLevelName);

        // TotalScore.score is static, so it can be set before FINAL loads; its text shows by 6.9
        // s, and SPLASH opens by 7.1 s.
        TotalScore.score = 4321;
        Engine.LoadScene("FINAL");
        Engine.StepSeconds(6.9f);
        Assert.Equal("4321", final.text);
        Engine.StepSeconds(0.2f);
        Assert.Equal("SPLASH", Application.loadedLevelName);
    }

    [Fact]
    public void PrefsToolLogsWithoutThePasswordAndResetsOnTheSecondClick()
    {
        PlayerPrefs.SetString("name", "ada");
        PlayerPrefs.SetString("password", "secret");
        PlayerPrefs.SetInt("score2-3", 77);
        Scenes("TOOLS", (Action)(() => new GameObject("allPrefs").AddComponent<allPrefs>()));
        Engine.LoadScene(0);
        Engine.Step(1);
        // The log prints each label on one line and its value on the next; the password value
        // comes out as asterisks and never in clear.
        Assert.Equal("ada", Engine.LogLines[Engine.LogLines.IndexOf("Username") + 1]);
        Assert.Equal("********", Engine.LogLines[Engine.LogLines.IndexOf("password") + 1]);
        Assert.DoesNotContain("secret", Engine.LogLines);
        // The FURIOSO score list shows score2-3 two lines after its heading.
        Assert.Equal("77", Engine.LogLines[Engine.LogLines.IndexOf("SCORES FOR LEVELS IN FURIOSO") + 2]);

        // The first click only shows CONFIRM, and all three prefs remain; the second click, lower
        // down, deletes every pref.
        Engine.Click(50, 25);
        Engine.Step(1);
        Assert.Contains("button \"CONFIRM\" [button]", Engine.Screen());
        Assert.Equal(3, PlayerPrefs.All.Count);
        Engine.Click(50, 85);
        Engine.Step(1);
        Assert.Empty(PlayerPrefs.All);
    }

    [Fact]
    public void ScreenshotsAreNumberedAcrossScenesAndMovieCaptureStaysOff()
    {
        // The current directory is moved to an empty temp folder so screenshots land there, and
        // finally restores it even when an assertion fails.
        string dir = Directory.CreateTempSubdirectory().FullName, cwd = Directory.GetCurrentDirectory();
        Directory.SetCurrentDirectory(dir);
        try
        {
            Scenes("SHOTS", (Action)(() =>
            {
                new GameObject("Screenshot").AddComponent<MouseScreenshot>();
                new GameObject("Movie").AddComponent<MovieCapture>();
            }), "NEXT");
            Engine.LoadScene(0);
            // N, C and R are pressed together. The folder ends with only the two screenshots, so C
            // and R left no file.
            foreach (string key in new[] { "N", "C", "R" }) Engine.Press(key);
            Engine.Step(1);
            // N is released before the scene change so the next press counts again. The second
            // file is numbered 2, so the count carries across scene loads.
            Engine.Release("N");
            Engine.LoadScene("NEXT");
            Engine.Press("N");
            Engine.Step(1);
            string[] files = Array.ConvertAll(Directory.GetFileSystemEntries(dir), Path.GetFileName);
            Array.Sort(files);
            Assert.Equal(new[] { "Screenshot-1.png", "Screenshot-2.png" }, files);
        }
        finally { Directory.SetCurrentDirectory(cwd); }
    }

    [Fact]
    public void SetControlsStoresTheKeyTypedOnceOneIsPressed()
    {
        Scenes("CONTROLS", (Action)(() => new GameObject("SetControls").AddComponent<SetControls>()));
        Engine.LoadScene(0);
        SetControls set = (SetControls)UnityEngine.Object.FindObjectOfType(typeof(SetControls));
        // Starts the wait for slot 3 directly. Three frames pass with no key, then K is pressed.
        set.StartCoroutine(set.SetButtonByInput(3));
        Engine.Step(3);
        Engine.Press("K");
        Engine.Step(1);
        // buttonNames is private, so reflection reads it. Only slot 3 of the seven is filled, with
        // the lowercase key name.
        string[] names = (string[])typeof(SetControls).GetField("buttonNames", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(set);
        Assert.Equal(new[] { null, null, null, "k", null, null, null }, names);
    }

    [Fact]
    public void CannonPushesAPlayerWhoseBoxEntersItAlongItsAngle()
    {
        CharacterController player = null;
        Scenes("CANNON", (Action)(() =>
        {
            new GameObject("HUD");
            // The cannon trigger spans z 4 to 6 and is tilted 30 degrees about x.
            GameObject cannon = Box("Cannon", new Vector3(0, 0, 5), new Vector3(10, 10, 2), true);
            cannon.transform.rotation = Quaternion.AngleAxis(-30, Vector3.right);
            cannon.AddComponent<AudioSource>();
            cannon.AddComponent<Cannon>();
            player = new GameObject("Player").AddComponent<CharacterController>();
            player.gameObject.AddComponent<BoxCollider>();
        }));
        Engine.LoadScene(0);
        Engine.Step(1);
        // Moving 4 units brings the player's box to the cannon's near face.
        player.Move(new Vector3(0, 0, 4));
        Engine.StepSeconds(0.25f);
        Assert.True(Cannon.inacannon);
        // The push follows the cannon's 30 degree angle, so rise over run from z 4 is tan 30,
        // about 0.577, to three decimals.
        Assert.Equal(Mathf.Tan(30 * Mathf.Deg2Rad), player.transform.position.y / (player.transform.position.z - 4), 3);
        Engine.StepSeconds(0.5f);
        Vector3 stopped = player.transform.position;
        // After another half second the push has ended, and five more frames leave the position
        // unchanged.
        Engine.Step(5);
        Assert.Equal(stopped, player.transform.position);
    }
}
