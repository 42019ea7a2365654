using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job, played through the example's scenes and commands.</summary>
public class JobTests : GameTest
{
    [Fact]
    public void Start_LogoLoadsTheTitle_AndGoToDemoLoadsDemoScene()
    {
        Host.Start("Logo");
        Host.Run(1.9f);
        Assert.Equal("Logo", Host.ActiveScene);
        Host.Run(0.2f);
        Host.Frame();
        Assert.Equal("Game", Host.ActiveScene);
        Assert.NotNull(Seen("Layer_Title"));
        Assert.Equal("01", Text("Layer_Title", "BestRecord"));
        Assert.Equal("0", Text("Layer_Title", "Coins"));
        Assert.Equal("Ball0", Seen("MainBall").GetComponent<Image>().sprite.name);

        Host.Start("GoToDemo");
        Host.Frame();
        Assert.Equal("DemoScene", Host.ActiveScene);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void Play_ShowsTheTutorialOnTheFirstPlayOnly()
    {
        StartGame();
        Do("click Play");
        Assert.NotNull(Seen("Layer_InGame"));
        Assert.NotNull(Seen("Tutorial_Pop"));
        Assert.False(Game_Manager._Inst._bTouch);
        Do("click Tutorial_Complate");
        Assert.Null(Seen("Tutorial_Pop"));
        Assert.True(Game_Manager._Inst._bTouch);

        Restart();
        Do("click Play");
        Assert.NotNull(Seen("Layer_InGame"));
        Assert.Null(Seen("Tutorial_Pop"));
    }

    [Fact]
    public void Touch_GrowsACircleThatFollowsTheDrag_AndReleaseCompletesIt()
    {
        StartGame();
        Do("click Play", "click Tutorial_Complate");
        PinBalls();
        Do("down 0 1", "wait 0.5");
        GameObject circle = Game_Manager._Inst.Area_Ctr.GetComponent<Area_Ctr>().Circle_List[0];
        float size = circle.transform.localScale.x;
        string fill = Text("Layer_InGame", "Fill");
        Assert.NotEqual("0.00%", fill);
        Do("move -0.5 1.5", "wait 0.5");
        Assert.True(circle.transform.localScale.x > size);
        Assert.Equal(-0.5f, circle.transform.position.x, 2);
        Assert.Equal(1.5f, circle.transform.position.y, 2);
        Assert.NotEqual(fill, Text("Layer_InGame", "Fill"));
        Assert.Equal("20", Text("Layer_InGame", "Lives"));
        Do("up", "wait 0.5");
        Assert.Equal("19", Text("Layer_InGame", "Lives"));
        Assert.True(circle.transform.position.y < 1.4f);
        Assert.Equal(Data.FillingArea, float.Parse(Text("Layer_InGame", "Fill").TrimEnd('%')), 1);
    }

    [Fact]
    public void StageClear_ShowsTheClearPopup_NextStageAddsABall_RateUsAtLevelThree()
    {
        StartGame();
        Do("click Play", "click Tutorial_Complate");
        ClearStage();
        Do("wait 0.1");
        Assert.NotNull(Seen("LevelUp_Pop"));
        Assert.Equal("LEVEL 01 CLEAR", Text("LevelUp_Pop", "StageClear"));
        Assert.Contains(Game_Manager._Inst.LevelUp_Effect, p => p.isPlaying);
        Assert.Null(Seen("RateUs_Pop"));

        Do("click Next");
        Assert.Null(Seen("LevelUp_Pop"));
        Assert.DoesNotContain(Game_Manager._Inst.LevelUp_Effect, p => p.isPlaying);
        Assert.Equal("02", Text("Layer_InGame", "Stage"));
        Assert.Equal(3, Balls.Length);
        Assert.Equal(1, PlayerPrefs.GetInt("BestRecord"));
        Assert.Contains("Leaderboard report: True", Output.ToString());

        ClearStage();
        Do("click Next");
        Assert.Equal(2, PlayerPrefs.GetInt("BestRecord"));
        ClearStage();
        Assert.Equal("LEVEL 03 CLEAR", Text("LevelUp_Pop", "StageClear"));
        Assert.NotNull(Seen("RateUs_Pop"));
    }

    [Fact]
    public void GameOver_ContinueScreenCountsDownToTheResult_OrTheResultAtOnce()
    {
        StartGame();
        Do("click Play", "click Tutorial_Complate");
        PinBalls();
        Grow(0, 1.5f, 4.3f);
        Grow(0, 1.5f, 4.3f);
        Grow(0, 1.5f, 3f);
        Assert.True(Data.FillingArea >= 50);
        Do("down 1.9 -3.8", "wait 0.5");
        Assert.True(Game_Manager._Inst._bGameOver);
        Do("up", "wait 0.8");
        Assert.NotNull(Seen("Layer_continue"));
        Assert.Equal("LEVEL 1", Text("Layer_continue", "Level"));
        Do("wait 2");
        Assert.InRange(int.Parse(Text("Layer_continue", "Count")), 3, 4);
        Do("wait 3.1");
        Assert.NotNull(Seen("Layer_Result"));
        Assert.Equal(string.Format("{0:f2}%", Mathf.Floor(Data.FillingArea * 100) * 0.01f), Text("Layer_Result", "Fill"));

        Do("click ReStartGame", "wait 0.1");
        PinBalls();
        for (int i = 0; i < 20; i++) Do(FormattableString.Invariant($"down {i * 0.2f - 2} 2"), "up");
        Do("wait 0.9");
        Assert.NotNull(Seen("Layer_Result"));
        Assert.Equal("LEVEL 1", Text("Layer_Result", "Level"));
        Assert.Equal("01", Text("Layer_Result", "BestRecord"));
        Assert.Empty(Host.Errors);
    }
}
