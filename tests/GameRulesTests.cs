using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameRulesTests : GameTest
{
    [Fact]
    public void MatchFollowsHexNeighboursAcrossOddAndEvenRows()
    {
        ManagerController mc = Level(1);
        foreach (BallScript b in mc.Balls.Cast<BallScript>().Where(b => b != null).ToList()) { mc.Balls[b.ROW, b.COLL] = null; b.gameObject.Recycle(); }
        for (int c = 0; c < 11; c++) Place(c == 3 ? 0 : 5, 0, c);
        Place(0, 1, 2);
        Place(0, 1, 4);
        BallScript shot = Place(0, 2, 3);
        mc.CheckEat(shot);
        Assert.Null(mc.Balls[0, 3]);
        Assert.Null(mc.Balls[1, 2]);
        Assert.Null(mc.Balls[2, 3]);
        Assert.NotNull(mc.Balls[1, 4]);
        Assert.Equal(150, mc.ScoreGame);
    }

    [Fact]
    public void OnlyBallsJoinedToRowZeroStayAnchored()
    {
        ManagerController mc = Level(1);
        BallScript diagonal = Place(2, 2, 3);
        BallScript island = Place(4, 3, 8);
        BallScript island2 = Place(4, 4, 8);
        mc.CheckBall4();
        Assert.Same(diagonal, mc.Balls[2, 3]);
        Assert.Null(mc.Balls[3, 8]);
        Assert.Null(mc.Balls[4, 8]);
        Assert.False(island.GetComponent<Rigidbody2D>().isKinematic);
        Assert.Equal(LayerMask.NameToLayer("Ball2"), island2.gameObject.layer);
        Assert.Equal("Down", island.name);
        Do("wait 2");
        Assert.False(island.gameObject.activeSelf);
        Assert.True(mc.ScoreGame >= 200);
    }

    [Fact]
    public void GameOverNeedsNoShotsLeftAndABallInRowZero()
    {
        ManagerController mc = Level(1);
        mc.NumberCountFire = 1;
        mc.CheckBallEatBonus();
        Assert.True(mc._isPlaying);
        mc.NumberCountFire = 0;
        mc.CheckBallEatBonus();
        Assert.False(mc._isPlaying);
        Assert.Contains("BtnGameOver_Home", Show());
    }

    [Fact]
    public void AnEmptyRowZeroWinsEvenWithNoShotsLeft()
    {
        ManagerController mc = Level(1);
        for (int c = 0; c < 11; c++) { mc.Balls[0, c].gameObject.Recycle(); mc.Balls[0, c] = null; }
        mc.NumberCountFire = 0;
        mc.CheckBallEatBonus();
        Assert.True(mc.isWin);
        Assert.Equal(0, Count(mc));
        Do("wait 2");
        string screen = Show();
        Assert.Contains("BtnWin_Next", screen);
        Assert.DoesNotContain("BtnGameOver_Home", screen);
    }

    [Fact]
    public void SavedStarsAreOnlyRaised()
    {
        PlayerPrefs.SetString("ListStar", "3,-1,-1,-1,-1,-1");
        ManagerController mc = Level(1);
        Shoot(1, -0.46f, 5.38f);
        Shoot(0, -2f, 5.38f);
        Shoot(2, 2f, 5.38f);
        Assert.True(mc.isWin);
        Assert.True(mc.ScoreGame < 0.85f * 310 * 7);
        Assert.Equal(new List<int> { 3, 0, -1, -1, -1, -1 }, LevelControl.GetStar());
    }
}
