/*
 * Drives whole levels through scripted input and checks what each special ball and bonus button
 * does to the ball grid, the shot queue and the scene. Most tests load a level, fire or tap, then
 * assert on `ManagerController` state: grid cells, IDs, score and `NumberCountFire`. They also
 * assert on named clones in `Engine.Objects`, often before and after a wait, to show a transient
 * effect appears and is later removed. The last tests call the grid-clearing methods directly, so
 * neighbour and column rules are checked without aiming.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SpecialsTests : GameTest
{
    /// <summary>Clicks a bonus button, checks it loaded the ID into the next shot, and fires that shot.</summary>
    BallScript FireBonus(string button, int id, float x, float y)
    {
        // The reference is taken before the click so that the ball returned is the one the button
        // loaded, even though the queue moves on once it is fired.
        BallScript shot = ManagerController.Instance._firstBall;
        Do("click " + button);
        Assert.Equal(id, shot.ID);
        Fire(x, y);
        return shot;
    }

    [Fact]
    public void AShotPassesThroughSixAndEightGoesAtTheFirstHit()
    {
        ManagerController mc = Level(2);
        // The balls are held by reference because their grid slots are cleared when they go, so
        // only the objects can still be checked.
        BallScript six = mc.Balls[2, 1], eight = mc.Balls[2, 5];
        Shoot(5, -2.59f, 4.84f);
        Assert.False(six.gameObject.activeSelf);
        Shoot(5, -0.15f, 4.84f);
        Assert.False(eight.gameObject.activeSelf);
        Assert.Null(mc.Balls[2, 5]);
        Assert.Contains(Engine.Objects, g => g.name == "EffecBall(Clone)");
    }

    [Fact]
    public void TenTakesTheColourOfTheShotAndAShotTenTakesTheColourItHits()
    {
        ManagerController mc = Level(2);
        BallScript ten = mc.Balls[2, 7];
        // The ten takes the shot's ID 4 and leaves the grid, and the score reaches 300.
        Shoot(4, 1.07f, 4.84f);
        Assert.Equal(4, ten.ID);
        Assert.Null(mc.Balls[2, 7]);
        Assert.Equal(300, mc.ScoreGame);
        BallScript shot = mc._firstBall;
        Do("click BtnRainbow");
        Assert.Equal(10, shot.ID);
        // Tapping toward a colour-2 ball makes the loaded ID-10 shot take ID 2.
        Do("tap -3.2 4.84", "wait 1");
        Assert.Equal(2, shot.ID);
    }

    [Fact]
    public void BoomBurstsTheBallsAroundWhereItLands()
    {
        ManagerController mc = Level(2);
        FireBonus("BtnBoom", 9, -0.76f, 4.84f);
        Assert.Equal(33 - 2, Count(mc));
        Assert.Null(mc.Balls[2, 4]);
        Assert.Contains(Engine.Objects, g => g.name == "BrustFile(Clone)");
        Do("wait 0.5");
        Assert.DoesNotContain(Engine.Objects, g => g.name == "BrustFile(Clone)");
    }

    [Fact]
    public void SetClearsTheRowWithTheThunderLine()
    {
        ManagerController mc = Level(1);
        Shoot(2, 2.3f, 5.4f);
        FireBonus("BtnSet", 11, 2.3f, 6);
        // The set shot spawns 12 thunder lines at once; the wait then shows they all expire.
        Assert.Equal(12, Engine.Objects.Count(g => g.name == "ThunderLine(Clone)"));
        Assert.Equal(0, Count(mc));
        Assert.True(mc.isWin);
        Do("wait 0.7");
        Assert.DoesNotContain(Engine.Objects, g => g.name == "ThunderLine(Clone)");
    }

    [Fact]
    public void LuaClearsTheColumnWhereItLands()
    {
        ManagerController mc = Level(2);
        BallScript shot = FireBonus("BtnLua", 12, -0.76f, 4.84f);
        // Rows 0 to 3 of the column where the shot landed must all be empty.
        for (int row = 0; row < 4; row++) Assert.Null(mc.Balls[row, shot.COLL]);
        Assert.Equal(33 - 3, Count(mc));
    }

    [Fact]
    public void TappingTheSecondBallSwapsTheQueuedColours()
    {
        ManagerController mc = Level(1);
        // Fixed IDs make the swap observable.
        mc._firstBall.SetId(0);
        mc._secondBall.SetId(1);
        Do("tap -1.5 -5.2", "wait 0.5");
        Assert.Equal((1, 0), (mc._firstBall.ID, mc._secondBall.ID));
        // The swap leaves the shot count at 10, while the later `Fire` drops it to 9.
        Assert.Equal(10, mc.NumberCountFire);
        // A bonus loaded into the first ball moves with the swap and becomes first again once a
        // shot is fired.
        Do("click BtnLua", "tap -1.5 -5.2", "wait 0.5");
        Assert.Equal(12, mc._secondBall.ID);
        Fire(0, 3);
        Assert.Equal(9, mc.NumberCountFire);
        Assert.Equal(12, mc._firstBall.ID);
    }

    [Fact]
    public void HammerRemovesATappedBallDropsLooseOnesAndComesBack()
    {
        ManagerController mc = Level(1);
        BallScript hanging = Place(4, 2, 6);
        Do("click BtnBua");
        Assert.Contains("button BtnBua [BtnBua] (not interactable)", Show());
        // The second ball's collider is switched on here so the tap at its position registers.
        mc._secondBall.GetComponent<CircleCollider2D>().enabled = true;
        Do("tap -1.5 -5.2");
        Assert.True(mc._firstBall.gameObject.activeSelf && mc._secondBall.gameObject.activeSelf && mc.IsBua);
        // Tapping the ball at [1, 5] removes it, and the ball placed at [2, 6] leaves the grid and
        // is renamed "Down".
        Do("tap 0.15 5.38");
        Assert.Null(mc.Balls[1, 5]);
        Assert.Null(mc.Balls[2, 6]);
        Assert.Equal("Down", hanging.name);
        Assert.Contains(Engine.Objects, g => g.name == "Bua(Clone)");
        // Carriage returns are stripped so the line ends right after the button name, showing it
        // is interactable again.
        Assert.Contains("button BtnBua [BtnBua]\n", Show().Replace("\r", ""));
        Do("wait 1");
        Assert.Equal(10, mc.NumberCountFire);
        Assert.DoesNotContain(Engine.Objects, g => g.name == "Bua(Clone)");
    }

    [Fact]
    public void SevenGoesOnItsThirdHit()
    {
        ManagerController mc = Level(2);
        BallScript seven = mc.Balls[2, 3];
        for (int hit = 1; hit <= 3; hit++)
        {
            Assert.True(seven.gameObject.activeSelf);
            BallScript shot = Launch(seven.transform.position - new Vector3(0, 0.7f), new Vector2(0, 5));
            // Clearing and recycling each shot lets the next launch strike the seven rather than
            // the shot that landed below it.
            mc.Balls[shot.ROW, shot.COLL] = null;
            shot.gameObject.Recycle();
        }
        Assert.False(seven.gameObject.activeSelf);
        Assert.Null(mc.Balls[2, 3]);
    }

    [Fact]
    public void BoomTakesTheSixHexNeighboursOnEvenAndOddRows()
    {
        ManagerController mc = Level(3);
        mc.CheckBonusBallBoom(mc.Balls[2, 3]);
        mc.CheckBonusBallBoom(mc.Balls[3, 8]);
        // The centre plus six neighbours: from even row 2 the rows above and below use columns 2
        // and 3, from odd row 3 they use 8 and 9.
        var gone = new[] { (2, 3), (2, 2), (2, 4), (1, 3), (3, 3), (1, 2), (3, 2), (3, 8), (3, 7), (3, 9), (2, 8), (4, 8), (2, 9), (4, 9) };
        // Every cell of the 5-by-11 area must be empty exactly when it is listed.
        for (int row = 0; row < 5; row++)
            for (int col = 0; col < 11; col++)
                Assert.Equal(gone.Contains((row, col)), mc.Balls[row, col] == null);
    }

    [Fact]
    public void LuaTakesTheNextColumnWhileFewerThanTwoWent()
    {
        ManagerController mc = Level(1);
        // Eating at column 6 clears column 5 in rows 0 and 1 but leaves columns 4 and 7.
        mc.CheckEatBonusBallLua(mc.Balls[0, 6]);
        Assert.Null(mc.Balls[0, 5]);
        Assert.Null(mc.Balls[1, 5]);
        Assert.NotNull(mc.Balls[0, 7]);
        Assert.NotNull(mc.Balls[0, 4]);
    }
}
