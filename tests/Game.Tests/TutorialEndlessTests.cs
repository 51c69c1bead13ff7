using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The tutorial and the endless run, played on the controller with Controls 0 (hold to run,
// release to jump, hold in the air to land).
public class TutorialEndlessTests
{
    static GameObject Player { get { return GameObject.Find("PLAYER1"); } }

    // A platform ("units" clone) spans z +-20; its top is its y.
    static bool Platform(float z, float minTop, float maxTop)
    {
        foreach (GameObject p in GameObject.FindGameObjectsWithTag("units"))
            if (Mathf.Abs(p.transform.position.z - z) <= 20 && p.transform.position.y >= minTop && p.transform.position.y <= maxTop) return true;
        return false;
    }

    static bool sawGap;

    // One frame of a plain player: runs while the ground ahead is level (at 20 and 60 on), jumps what is not, and
    // once past a gap lands on the first platform below.
    static void Drive()
    {
        Vector3 p = Player.transform.position;
        float feet = p.y - 10;
        bool hold;
        if (Player.GetComponent<CharacterController>().isGrounded)
        {
            sawGap = false;
            hold = Platform(p.z + 20, feet - 1, feet + 1) && Platform(p.z + 60, feet - 1, feet + 1);
        }
        else
        {
            if (!Platform(p.z, feet - 100, feet + 1)) sawGap = true;
            hold = sawGap && Platform(p.z, feet - 100, feet + 1);
        }
        // The tutorial's "jump!": release and stay in the air; "hold to land": hold.
        slug_tutorial tutorial = GameObject.Find("SLUG").GetComponent<slug_tutorial>();
        if (tutorial != null && (tutorial.tutorialStage == 6 || tutorial.tutorialStage == 7)) hold = tutorial.tutorialStage == 7;
        if (hold) Engine.Press("P1.O"); else Engine.Release("P1.O");
        Engine.Step(1);
    }

    static string Text1 { get { return GameObject.Find("text1").GetComponent<TextMesh>().text; } }

    static slug_tutorial Tutorial()
    {
        Play.Start("MAIN_MENU", "Controls=0", "Difficulty=1");
        Play.Do("frames 3", "tap P1 DD", "frames 1", "tap P1 DD", "frames 1", "tap P1 DD", "frames 1", "tap P1 O", "seconds 1");
        Assert.Equal("TUTORIAL", Play.Scene);
        return GameObject.Find("SLUG").GetComponent<slug_tutorial>();
    }

    // Drives (or, with hold, keeps O held) until the condition holds, for at most a minute.
    static void Until(System.Func<bool> done, bool hold = false)
    {
        for (int f = 0; f < 3600 && !done(); f++)
        {
            if (hold) Play.Do("press P1 O", "frames 1"); else Drive();
        }
        Assert.True(done());
    }

    [Fact]
    public void TheTutorialStagesMoveOnUntilWellDoneThenMainMenu()
    {
        slug_tutorial tutorial = Tutorial();
        LoadAndScore_mysql score = tutorial.LS;
        List<string> seen = new List<string> { Text1 };
        for (int f = 0; f < 3600 && seen[seen.Count - 1] != "well done"; f++)
        {
            Drive();
            if (seen[seen.Count - 1] != Text1) seen.Add(Text1);
        }
        string[] steps = { "Hold any button to run", "50 %", "100 %", "release to jump", "1 / 3", "2 / 3", "3 / 3",
            "landing is important", "jump!", "hold to land", "land on each platform", "1 / 3", "3 / 3", "well done" };
        int at = 0;
        foreach (string text in seen) if (at < steps.Length && text == steps[at]) at++;
        Assert.Equal(steps.Length, at);
        Until(() => score.endLevelManaged, true);
        Assert.Equal(1, score.isLevelComplete);
        Play.Do("frames 1");
        Assert.Contains("BACK TO MENU", Play.Screen());
        Play.Do("seconds 3");
        Assert.Equal("MAIN_MENU", Play.Scene);
    }

    [Fact]
    public void AFallSendsTheTutorialStageBack()
    {
        slug_tutorial tutorial = Tutorial();
        // The jump drill: running into a hole drops the floor and restarts the streak, the run goes on.
        Until(() => tutorial.tutorialStage == 2 && Text1 == "");
        Until(() => Player.transform.position.y < -300 && Player.GetComponent<CharacterController>().isGrounded, true);
        Assert.Equal(2, tutorial.tutorialStage);
        Assert.Equal("release to jump", Text1);
        Assert.False(tutorial.LS.endLevelManaged);
        // The landing drill: missing an island means "try again", then the drill again.
        Until(() => tutorial.tutorialStage == 9);
        Until(() => Text1 == "try again", true);
        Until(() => tutorial.tutorialStage == 9, true);
        Play.Do("frames 1");
        Assert.Equal("0 / 3", Text1);
        Assert.Equal("TUTORIAL", Play.Scene);
    }

    [Fact]
    public void EndlessPlatformsFollowTheSegmentsAndAFallRestartsOnFreshOnes()
    {
        Play.Start("MENU_PLAY", "Controls=0", "SingleDifficulty=1");
        Play.Do("frames 3", "tap P1 DD", "frames 1", "tap P1 DD", "frames 1", "tap P1 DD", "frames 1", "tap P1 DD", "frames 1", "tap P1 DD", "frames 1", "tap P1 O", "seconds 1");
        Assert.Equal("RANDOM", Play.Scene);
        LoadAndScore_mysql score = GameObject.Find("LoadAndScore").GetComponent<LoadAndScore_mysql>();
        Transform randomizer = GameObject.Find("RANDOMIZER").transform;
        GameObject[] platforms = GameObject.FindGameObjectsWithTag("units");
        // Each 40-long slot of the course: L level ground, H raised, _ a gap.
        SortedDictionary<int, char> course = new SortedDictionary<int, char>();
        for (int f = 0; f < 60 * 15; f++)
        {
            Drive();
            foreach (GameObject p in platforms)
                if (p.name.EndsWith("(Clone)")) course[(int)(p.transform.position.z / 40)] = !p.activeSelf ? '_' : p.transform.position.y > 0 ? 'H' : 'L';
        }
        Assert.False(score.endLevelManaged);
        string laid = string.Concat(course.Values);
        Assert.Contains("H", laid);
        Assert.True(System.Text.RegularExpressions.Regex.Match(laid, "^L{10}(L{8}|LLL_{3}LL|LLL_{10}H{5})*").Length > laid.Length - 18, laid);
        Assert.Equal(Player.transform.position.z + 900, randomizer.position.z, 1);
        List<GameObject> cubes = new List<GameObject>();
        foreach (MeshRenderer r in Object.FindObjectsOfType(typeof(MeshRenderer)))
            if (r.name == "cubeWithShader(Clone)" && Mathf.Abs(r.transform.position.z - randomizer.position.z) <= 5000) cubes.Add(r.gameObject);
        Assert.NotEmpty(cubes);
        Assert.Null(cubes[0].collider);

        Until(() => score.endLevelManaged, true);
        Play.Do("release P1 O");
        Assert.Equal(LoadAndScore_mysql.punteggio, PlayerPrefs.GetInt("random-2"));
        Play.Do("seconds 5.5");
        Assert.Equal(1, PlayerPrefs.GetInt("fallen"));
        Assert.Equal(10, Player.transform.position.y);
        foreach (GameObject p in platforms)
            if (p.name.EndsWith("(Clone)")) Assert.True(p.activeSelf && p.transform.position.z < 400 && p.transform.position.y == 0);
    }
}
