/*
 * Checks game rules directly, without stepping frames. xUnit builds a new instance for each test,
 * so every test gets a reset engine and an empty prefs file.
 */
using System.IO;
using UnityEngine;
using Xunit;

// Rules the jobs rest on that need no frame loop.
public class RulesTests
{
    public RulesTests()
    {
        Engine.Reset();
        PlayerPrefs.FilePath = Path.GetTempFileName();
    }

    [Fact]
    public void GetStringReadsTheMappedMemberAndFallsBackToTheName()
    {
        Assert.Equal("BACK TO MENU", GUI_Service.getString(GUI_Service.StringEnum.BACK_TO_MENU));
        Assert.Equal("CAMERA DISTANCE", GUI_Service.getString(GUI_Service.StringEnum.CAMERA_DISTANCE));
        // An unmapped enum value falls back to its number as text.
        Assert.Equal("9999", GUI_Service.getString((GUI_Service.StringEnum)9999));
    }

    [Fact]
    public void InputManagerReadsEachPlayersOwnController()
    {
        // Player 2 is index 1, and the no-argument IsUp reads player 1.
        Engine.Press("P2.O");
        Assert.True(InputManager.GetConfirm(1));
        Assert.False(InputManager.GetConfirm(0));
        Engine.SetAxis("P1.LeftStick.y", 1f);
        Assert.True(InputManager.IsUp());
        Assert.False(InputManager.IsUp(1));
    }

    [Fact]
    public void BonusLevelUnlocksOnlyWhenAllFourHardStagesAreComplete()
    {
        // With only stages 1 to 3 complete on difficulty 3, the bonus stays locked.
        for (int i = 1; i <= 3; i++) PlayerPrefs.SetInt("complete" + i + "-3", 1);
        Assert.False(GUI_Service.isBonusLevelUnlocked());
        PlayerPrefs.SetInt("complete4-3", 1);
        Assert.True(GUI_Service.isBonusLevelUnlocked());
    }

    [Fact]
    public void PurchaseRequestLeavesTheGameLocked()
    {
        OuyaGetInfo.RequestPurchase();
        Assert.False(OuyaGetInfo.GameUnlocked());
    }
}
