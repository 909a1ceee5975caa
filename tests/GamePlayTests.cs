/*
 * Plays level 1, and briefly level 2, through the host's tap, click and wait commands. Each test
 * opens a level with Level, which waits two seconds for the board to settle, then fires with Shoot
 * or raw taps. It checks both the model on ManagerController.Instance (Balls, NumberCountFire,
 * ScoreGame) and the text that show prints, plus the progress saved after a win.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GamePlayTests : GameTest
{
    [Fact]
    public void LevelFillsTheGridShowsItsNumbersAndTheBoardSettles()
    {
        // A saved high score of 500 for level 1 keeps the high-score label apart from the current
        // score, which starts at 0.
        PlayerPrefs.SetString("ListScore", "500,0,0,0,0,0");
        ManagerController mc = Level(1);
        Assert.Equal(21, Count(mc));
        string screen = Show();
        Assert.Contains("countFire: 10", screen);
        Assert.Contains("TextLevelGame: 1", screen);
        Assert.Contains("TxtScore: 0", screen);
        Assert.Contains("TxtHiScore: 500", screen);
        // May must already sit within this range after Level's two seconds and be unchanged a
        // second later, which shows the board has stopped moving.
        float y = mc.May.position.y;
        Assert.InRange(y, 6.4f, 6.94f);
        Do("wait 1");
        Assert.Equal(y, mc.May.position.y);
        // Row 0 hangs two ball heights below May: with May at 6.6 and a ball height of 0.5, row 0
        // sits at 5.6. The comparison is to three decimals.
        Assert.Equal(y - 2 * mc.BallHeight, mc.Balls[0, 0].transform.position.y, 3);
    }

    [Fact]
    public void ShotBouncesOffTheWallAndSnapsBesideTheBallItHits()
    {
        ManagerController mc = Level(1);
        BallScript shot = mc._firstBall;
        Do("tap -3.4 -3.9");
        var xs = new List<float>();
        while (mc.IsMoving) { xs.Add(shot.transform.position.x); Do("wait 0.02"); }
        Do("wait 0.1");
        Assert.InRange(xs.Min(), -3.3f, -3.2f);
        // A bounce is a sample left of -3 with a larger x on both sides. The range skips the first
        // and last samples so that both neighbours exist.
        Assert.Contains(Enumerable.Range(1, xs.Count - 2), i => xs[i] < -3 && xs[i - 1] > xs[i] && xs[i + 1] > xs[i]);
        Assert.Same(shot, mc.Balls[shot.ROW, shot.COLL]);
        Assert.Equal(9, mc.NumberCountFire);
        // Within 0.05 of Cell's centre for its row and column, so the shot snapped to the grid
        // instead of staying where it stopped.
        Assert.True((Cell(shot.ROW, shot.COLL) - (Vector2)shot.transform.position).magnitude < 0.05f);
        Assert.Contains(mc.Balls.Cast<BallScript>(), b => b != null && b != shot && ((Vector2)(b.transform.position - shot.transform.position)).magnitude < mc.BallWidth + 0.02f);
    }

    [Fact]
    public void ShotIntoAnOpenColumnSnapsIntoRowZeroUnderTop()
    {
        ManagerController mc = Level(1);
        // The first shot lands without filling (0, 9), which leaves that column open for the
        // second shot.
        Shoot(2, 2.3f, 5.4f);
        Assert.Null(mc.Balls[0, 9]);
        BallScript shot = mc._firstBall;
        Shoot(4, 2.3f, 6f);
        Assert.Equal(0, shot.ROW);
        Assert.Same(shot, mc.Balls[0, shot.COLL]);
        Assert.Equal(mc.Balls[0, 0].transform.position.y, shot.transform.position.y, 3);
    }

    [Fact]
    public void MatchRemovesAtFiftyEachAndLooseBallsDropIntoTheJars()
    {
        ManagerController mc = Level(1);
        // Taken before the shot, because the match leaves (1, 5) unsupported and it falls.
        BallScript hanging = mc.Balls[1, 5];
        // This colour and aim match six balls: 6 × 50 = 300 points, and 21 − 6 = 15 balls remain.
        Shoot(1, -0.46f, 5.38f);
        Assert.Equal(300, mc.ScoreGame);
        Assert.Equal(15, Count(mc));
        Assert.Equal(9, mc.NumberCountFire);
        Assert.Contains("countFire: 9", Show());
        Do("wait 1");
        Assert.False(hanging.gameObject.activeSelf);
        Assert.InRange(mc.ScoreGame, 400, 900);
        Assert.Contains("TxtHiScore: " + mc.ScoreGame, Show());
        // The bar's x scale is the score over 310 × 7; for example, a score of 434 gives 0.2.
        Assert.Equal(mc.ScoreGame / (310f * 7), Named("DieuHuong").transform.localScale.x, 3);
        Assert.Equal("StarOn", Named("Star1").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void EffectsAndFloatingTextRemoveThemselves()
    {
        ManagerController mc = Level(1);
        Shoot(1, -0.46f, 5.38f);
        GameObject text = null;
        // Polls up to 50 frames (1 s) for the floating bonus text to appear.
        for (int i = 0; i < 50 && text == null; i++)
        {
            Do("wait 0.02");
            text = Engine.Objects.FirstOrDefault(g => g.name == "TextBonus(Clone)");
        }
        Assert.Contains(Engine.Objects, g => g.name == "EffectJar");
        float y = text.transform.position.y;
        Do("wait 0.5");
        Assert.True(text.transform.position.y > y + 0.4f);
        Assert.DoesNotContain(Engine.Objects, g => g.name == "EffectJar" || g.name == "Normal(Clone)");
        Do("wait 0.6");
        Assert.False(text.activeSelf);
    }

    [Fact]
    public void WinThrowsTheLeftShotsSavesStarsAndScoreUnlocksTheNextLevel()
    {
        ManagerController mc = Level(1);
        // Colours 1, 0 and 2 at these aims clear all 21 balls.
        Shoot(1, -0.46f, 5.38f);
        Shoot(0, -2f, 5.38f);
        Shoot(2, 2f, 5.38f);
        Assert.Equal(0, Count(mc));
        Do("wait 6");
        Assert.Equal(0, mc.NumberCountFire);
        Assert.True(mc.ScoreGame > 1150 + 7 * 100);
        string screen = Show();
        Assert.Contains("WinScore: " + mc.ScoreGame, screen);
        Assert.Contains("WinLevel: 1", screen);
        Assert.Contains("ad: interstitial", Out.ToString());
        Assert.Contains("image WinStar3 [StarOn]", screen);
        // Level 1 gets three stars, level 2 opens with 0, and -1 keeps the remaining levels
        // locked.
        Assert.Equal(new List<int> { 3, 0, -1, -1, -1, -1 }, LevelControl.GetStar());
        Assert.Equal(mc.ScoreGame, LevelControl.GetListScore()[0]);
        Do("click BtnWin_Next", "wait 1");
        Assert.Equal(2, ManagerController.Instance.GameLevel);
        Assert.Equal(33, Count(ManagerController.Instance));
    }

    [Fact]
    public void GameOverWhenTheShotsRunOutWithBallsLeftThenReplayAndHome()
    {
        ManagerController mc = Level(1);
        // Cycling colours 3, 4 and 5 at one aim makes no match, so the score stays 0 and balls
        // remain after all ten shots.
        int[] ids = { 3, 4, 5 };
        for (int i = 0; i < 10; i++) Shoot(ids[i % 3], 0.15f, 5f);
        string screen = Show();
        Assert.Contains("txtScore: 0", screen);
        Assert.Contains("txtLevel: 1", screen);
        Assert.False(mc._isPlaying);
        Assert.Contains("ad: interstitial", Out.ToString());
        Do("click BtnGameOver_RePlay", "wait 1");
        Assert.NotSame(mc, ManagerController.Instance);
        Assert.Equal(10, ManagerController.Instance.NumberCountFire);
        Assert.Equal("GamePlay", Engine.Scene);
        for (int i = 0; i < 10; i++) Shoot(ids[i % 3], 0.15f, 5f);
        Do("click BtnGameOver_Home", "wait 1");
        Assert.Equal("Home", Engine.Scene);
    }

    [Fact]
    public void PauseStopsShotsUntilResumeAndOffersReplayAndHome()
    {
        ManagerController mc = Level(1);
        // While paused, a tap fires nothing, so the counter stays at 10.
        Do("click btnPause", "tap 0 3", "wait 1");
        Assert.Equal(10, mc.NumberCountFire);
        Assert.Contains("button btnPause_Resume", Show());
        Do("click btnPause_Resume", "tap 0 3", "wait 1");
        Assert.Equal(9, mc.NumberCountFire);
        Assert.DoesNotContain("btnPause_Resume", Show());
        Do("click btnPause", "click btnPause_Replay", "wait 1");
        Assert.NotSame(mc, ManagerController.Instance);
        Assert.Equal(10, ManagerController.Instance.NumberCountFire);
        Do("wait 1", "click btnPause", "click btnPause_Home", "wait 1");
        Assert.Equal("Home", Engine.Scene);
    }
}
