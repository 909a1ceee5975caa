using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh engine and empty PlayerPrefs, and drives play's commands.</summary>
public abstract class GameTest : IDisposable
{
    protected readonly StringWriter Out = new StringWriter();

    protected GameTest()
    {
        // No test reaches outside this machine: the game's WWW goes to a closed loopback port.
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:9");
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.InitState(1);
        AdMobAndroid.banner = AdMobAndroid.interstitial = null;
        Console.SetOut(Out);
        Console.SetError(Out);
        Scenes.Register();
    }

    /// <summary>An exception the game printed is a fault in every test.</summary>
    public void Dispose()
    {
        Assert.DoesNotContain("Exception", Out.ToString());
    }

    protected void Do(params string[] commands)
    {
        foreach (string c in commands) Host.Run(c, Out);
    }

    protected string Show()
    {
        var w = new StringWriter();
        Host.Run("show", w);
        return w.ToString();
    }

    protected static GameObject Named(string name) => Engine.Objects.First(g => g.name == name);

    /// <summary>Opens GamePlay on the level, as Go on the select screen does, and lets the board fall into place.</summary>
    protected ManagerController Level(int level)
    {
        PlayerPrefs.SetInt("LevelGame", level);
        Engine.Load("GamePlay");
        Do("wait 2");
        return ManagerController.Instance;
    }

    /// <summary>Gives the launcher ball the colour, then taps at (x, y) and waits for it to land.</summary>
    protected void Shoot(int id, float x, float y)
    {
        ManagerController.Instance._firstBall.SetId(id);
        Do($"tap {x} {y}", "wait 1");
    }

    /// <summary>Taps at (x, y) and runs frames until the shot has landed.</summary>
    protected void Fire(float x, float y)
    {
        Do($"tap {x} {y}");
        while (ManagerController.Instance.IsMoving) Do("wait 0.02");
    }

    /// <summary>Sends a ball of colour 5 from the point at the velocity as the flying shot, and runs 0.2 s.</summary>
    protected BallScript Launch(Vector2 from, Vector2 velocity)
    {
        BallScript shot = ManagerController.Instance.BallPrefab.Spawn(from, Quaternion.identity).GetComponent<BallScript>();
        shot.SetId(5);
        shot.GetComponent<CircleCollider2D>().enabled = true;
        shot.GetComponent<Rigidbody2D>().isKinematic = false;
        shot.GetComponent<Rigidbody2D>().velocity = velocity;
        ManagerController.Instance.FlyingBall = shot;
        Do("wait 0.2");
        return shot;
    }

    /// <summary>Takes every ball off the board.</summary>
    protected static void Clear(ManagerController mc)
    {
        foreach (BallScript b in mc.Balls.Cast<BallScript>().Where(b => b != null).ToList()) { mc.Balls[b.ROW, b.COLL] = null; b.gameObject.Recycle(); }
    }

    protected static int Count(ManagerController mc) => mc.Balls.Cast<BallScript>().Count(b => b != null);

    /// <summary>Where Read puts the cell: odd rows half a ball to the right.</summary>
    protected static Vector2 Cell(int row, int col)
    {
        ManagerController mc = ManagerController.Instance;
        return mc.InitPos + new Vector2(col * mc.BallWidth + (row % 2) * mc.BallWidth / 2, -row * mc.BallHeight);
    }

    /// <summary>Puts a ball of the colour into the grid cell, as Read would.</summary>
    protected static BallScript Place(int id, int row, int col)
    {
        ManagerController mc = ManagerController.Instance;
        BallScript b = mc.BallPrefab.Spawn(Cell(row, col), Quaternion.identity).GetComponent<BallScript>();
        b.IsOddRow = row % 2 == 1;
        b.SetId(id, row, col);
        b.GetComponent<CircleCollider2D>().enabled = true;
        mc.Balls[row, col] = b;
        return b;
    }
}
