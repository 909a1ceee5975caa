/*
 * Loads SelectLevel directly and checks that the tiles reflect the saved star and score lists. It
 * also checks that a tile's popup and Go start that level, and that the wheel and Back buttons
 * work. Open runs one frame so the tiles exist before show is read.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SelectLevelTests : GameTest
{
    void Open()
    {
        Engine.Load("SelectLevel");
        Do("wait 0.02");
    }

    [Fact]
    public void FirstRunOpensLevelOneOnlyAndSavedListsReadBack()
    {
        // With empty PlayerPrefs, level 1 opens with 0 stars, the other five levels are locked as
        // -1, and every score defaults to 0.
        Assert.Equal(new List<int> { 0, -1, -1, -1, -1, -1 }, LevelControl.GetStar());
        Assert.Equal(new List<int> { 0, 0, 0, 0, 0, 0 }, LevelControl.GetListScore());
        LevelControl.SetListScore(new List<int> { 900, 40, 0, 0, 0, 0 });
        Assert.Equal(new List<int> { 900, 40, 0, 0, 0, 0 }, LevelControl.GetListScore());
        Open();
        string screen = Show();
        // Open tiles show as LevelN with LevelOn. Locked tiles keep the name ItemLevel(Clone) with
        // LevelOff, and exactly four lines start that way.
        Assert.Contains("button Level1 [LevelOn]\nLevelNumber: 1\nbutton ItemLevel(Clone) [LevelOff]", screen.Replace("\r", ""));
        Assert.Equal(4, screen.Split('\n').Count(l => l.StartsWith("button ItemLevel(Clone) [LevelOff]")));
    }

    [Fact]
    public void TilesShowSavedStarsAndLockedTilesTakeNoClicks()
    {
        LevelControl.SetListStar(new List<int> { 2, 1, -1, -1, -1, -1 });
        Open();
        string screen = Show().Replace("\r", "");
        Assert.Contains("button Level1 [LevelOn]\nLevelNumber: 1\nimage LevelStar1 [StarOn]\nimage LevelStar2 [StarOn]\nimage LevelStar3 [StarOff]", screen);
        Assert.Contains("button Level2 [LevelOn]\nLevelNumber: 2\nimage LevelStar1 [StarOn]\nimage LevelStar2 [StarOff]", screen);
        // Clicking a locked tile opens no popup and leaves LevelGame unset.
        Do("click ItemLevel(Clone)");
        Assert.DoesNotContain("BtnGo", Show());
        Assert.False(PlayerPrefs.HasKey("LevelGame"));
    }

    [Fact]
    public void ATileOpensThePopupAndGoPlaysThatLevelAfterEightTenths()
    {
        LevelControl.SetListStar(new List<int> { 3, 1, -1, -1, -1, -1 });
        Open();
        Do("click Level1");
        Assert.Contains("LevelGame: 1", Show());
        Assert.Contains("image Star3 [StarOn]", Show());
        Do("click PopupBtnExit");
        Assert.DoesNotContain("BtnGo", Show());
        Do("click Level2");
        string screen = Show();
        Assert.Contains("LevelGame: 2", screen);
        Assert.Contains("image Star1 [StarOn]", screen);
        Assert.Contains("image Star2 [StarOff]", screen);
        // Choosing a tile stores LevelGame before Go is pressed, and GamePlay then starts at that
        // level.
        Assert.Equal(2, PlayerPrefs.GetInt("LevelGame"));
        // Go waits 0.8 s: the scene is still SelectLevel at 0.76 s and becomes GamePlay one frame
        // later.
        Do("click BtnGo", "wait 0.76");
        Assert.Equal("SelectLevel", Engine.Scene);
        Do("wait 0.02");
        Assert.Equal("GamePlay", Engine.Scene);
        Do("wait 0.02");
        Assert.Equal(2, ManagerController.Instance.GameLevel);
    }

    [Fact]
    public void SpinAndPreShowTheWheelItsExitHidesItAndBackGoesHome()
    {
        Open();
        // Spin and Pre both open the wheel panel, and its exit button hides it.
        Do("click BtnSpin");
        Assert.Contains("WheelBtnExit", Show());
        Do("click WheelBtnExit");
        Assert.DoesNotContain("WheelBtnExit", Show());
        Do("click BtnPre");
        Assert.Contains("WheelBtnExit", Show());
        Do("click BtnBack", "wait 0.76");
        Assert.Equal("SelectLevel", Engine.Scene);
        Do("wait 0.02");
        Assert.Equal("Home", Engine.Scene);
    }
}
