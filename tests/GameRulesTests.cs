/*
 * Checks the board rules in isolation. Balls are put straight into cells with Place or removed
 * with Clear. Then ManagerController's CheckEat, CheckBall4 or CheckBallEatBonus is called, or a
 * single shot is sent with Launch. Odd rows sit half a ball to the right, so which cells touch
 * differs between odd and even rows.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameRulesTests : GameTest
{
    [Fact]
    public void MatchFollowsHexNeighboursAcrossOddAndEvenRows()
    {
        ManagerController mc = Level(1);
        Clear(mc);
        // Row 0 is colour 5 except for colour 0 at column 3, which is the only link upward.
        for (int c = 0; c < 11; c++) Place(c == 3 ? 0 : 5, 0, c);
        // In row 1, shifted half a ball right, (1, 2) touches both (0, 3) and (2, 3), while (1, 4)
        // touches neither. So the chain is three balls: 3 × 50 = 150.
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
        // (3, 8) and (4, 8) touch only each other and have no path to row 0.
        BallScript island = Place(4, 3, 8);
        BallScript island2 = Place(4, 4, 8);
        // Unanchored balls leave the grid and start falling: they become non-kinematic, move to
        // layer Ball2 and are renamed Down.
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
        // With one shot left, play goes on even though row 0 is full.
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
        // Emptying row 0 counts as a win even with no shots left, and every lower ball loses its
        // anchor.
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
        // Under 85% of 310 × 7, the win earns fewer than three stars, yet the saved three must
        // remain.
        Assert.True(mc.ScoreGame < 0.85f * 310 * 7);
        Assert.Equal(new List<int> { 3, 0, -1, -1, -1, -1 }, LevelControl.GetStar());
    }

    [Fact]
    public void ATakenCellSendsTheShotToAFreeCellInsideTheGrid()
    {
        ManagerController mc = Level(1);
        Clear(mc);
        // A taken cell holds a ball with no collider, so the shot reaches the cell and finds it taken.
        void Taken(int row, int col) => Place(0, row, col).GetComponent<CircleCollider2D>().enabled = false;
        Taken(0, 0);
        // Fired straight up from below the taken (0, 0), the shot ends in the free neighbour (0,
        // 1).
        BallScript shot = Launch(Cell(2, 0), new Vector2(0, 10));
        Assert.Same(shot, mc.Balls[0, 1]);
        Taken(0, 9);
        Taken(0, 10);
        // Fired up column 10 with (0, 9) and (0, 10) taken, the shot is stored in column 10 and
        // not outside the grid.
        shot = Launch(Cell(2, 10), new Vector2(0, 10));
        Assert.Same(shot, mc.Balls[0, 10]);
        // Beside a taken cell in column 0 or 10, the shot goes to the row below.
        Place(0, 1, 1);
        Place(0, 2, 1);
        Taken(2, 0);
        shot = Launch(Cell(2, 0), new Vector2(5, 0));
        Assert.Same(shot, mc.Balls[3, 0]);
        Place(0, 1, 8);
        Place(0, 2, 9);
        Taken(2, 10);
        shot = Launch(Cell(2, 10), new Vector2(-5, 0));
        Assert.Same(shot, mc.Balls[3, 10]);
        // With the left cell free, the shot sits in it.
        Place(0, 0, 5);
        Place(0, 1, 5);
        Place(0, 2, 5);
        Taken(2, 4);
        shot = Launch(Cell(2, 3), new Vector2(5, 0));
        Assert.Same(shot, mc.Balls[2, 3]);
        Assert.True((Cell(2, 3) - (Vector2)shot.transform.position).magnitude < 0.05f);
    }

    [Fact]
    public void StarsFollowTheScoreBandsOnTheBarAndAtTheWin()
    {
        ManagerController mc = Level(4);
        // The star bands are fractions of this full score: 7 × 10 per shot and per ball at the
        // start. For example, 10 shots and 30 balls give 2800.
        int full = 7 * 10 * (mc.NumberCountFire + Count(mc));
        string Stars() => string.Join(" ", new[] { "Star1", "Star2", "Star3" }.Select(s => Named(s).GetComponent<Image>().sprite.name));
        mc.ScoreGame = full * 35 / 100;
        Do("wait 0.02");
        Assert.Equal("StarOn StarOff StarOff", Stars());
        mc.ScoreGame = full * 3 / 4;
        Do("wait 0.02");
        Assert.Equal("StarOn StarOn StarOff", Stars());
        // An empty board wins at once, and a fifth of full still saves one star at index 3, which
        // is level 4.
        Clear(mc);
        mc.ScoreGame = full / 5;
        mc.NumberCountFire = 0;
        mc.CheckBallEatBonus();
        Do("wait 0.02");
        Assert.Equal(1, LevelControl.GetStar()[3]);
    }
}
