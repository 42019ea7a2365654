using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads a scene as the example does, with a fixed seed and saved preferences of its own, and
/// plays it through the example's commands; the output is kept for the assertions.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly StringWriter Output = new StringWriter();
    readonly string prefs = Path.GetTempFileName();
    readonly TextWriter console = Console.Out;

    protected GameTest()
    {
        Host.Shutdown();
        Host.Errors.Clear();
        Console.SetOut(Output);
        PlayerPrefs.FilePath = prefs;
        Scenes.Register();
    }

    public void Dispose()
    {
        Host.Shutdown();
        Console.SetOut(console);
        File.Delete(prefs);
        Screen.height = 1920;
        UnityEngine.Purchasing.UnityPurchasing.SetPaidForTest(false);
    }

    /// <summary>Starts the game scene at the title, after its first frame.</summary>
    protected void StartGame(int seed = 1)
    {
        UnityEngine.Random.InitState(seed);
        Host.Start("Game");
        Host.Frame();
    }

    /// <summary>Quits and starts again, as a player does; the saved preferences stay.</summary>
    protected void Restart()
    {
        Host.Shutdown();
        PlayerPrefs.FilePath = prefs;
        StartGame();
    }

    protected void Do(params string[] commands)
    {
        foreach (string c in commands) Program.Do(c);
    }

    protected static GameObject Seen(string name)
    {
        return Host.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    /// <summary>The visible text of that name, on the panel of that name.</summary>
    protected static string Text(string panel, string name)
    {
        return Host.Objects.Where(o => o.name == name && o.activeInHierarchy && Under(o.transform, panel))
            .Select(o => o.GetComponent<Text>().text).Single();
    }

    static bool Under(Transform t, string panel)
    {
        return t != null && (t.gameObject.name == panel || Under(t.parent, panel));
    }

    protected static Data_Manager Data { get { return Data_Manager._Inst; } }

    protected static MonsterBall[] Balls
    {
        get { return Host.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<MonsterBall>()).Where(b => b != null).ToArray(); }
    }

    /// <summary>Stops the monster balls as a stage clear does, and keeps them in a corner, so circles can grow.</summary>
    protected static void PinBalls()
    {
        Game_Manager._Inst.Monster_Ctr.GetComponent<MonsterBall_Ctr>().StopAllBalls();
        foreach (MonsterBall b in Balls) b.transform.position = new Vector3(2.3f, -3.8f, 0);
    }

    protected void Grow(float x, float y, float seconds)
    {
        Do(FormattableString.Invariant($"down {x} {y}"), FormattableString.Invariant($"wait {seconds}"), "up", "wait 1");
    }

    /// <summary>Full-size circles, 21.45% each, each let fall before the next: the fourth reaches the 66% goal.</summary>
    protected void ClearStage()
    {
        PinBalls();
        for (int i = 0; i < 4; i++) Grow(0, 1.5f, 4.3f);
    }

    /// <summary>Fills a little over half the field, then grows a circle into a monster ball.</summary>
    protected void GameOverAtHalf()
    {
        PinBalls();
        Grow(0, 1.5f, 4.3f);
        Grow(0, 1.5f, 4.3f);
        Grow(0, 1.5f, 3f);
        Do("down 1.9 -3.8", "wait 0.5", "up", "wait 0.8");
    }
}
