/*
 * Xunit tests that pin down the game rules through the GameTest helpers: StartGame boots a game,
 * Data exposes its state, Do runs scripted clicks, holds and waits, and Seen looks up a shown
 * object by name. Each test sets a few fields directly, calls one game method or plays input, then
 * checks the resulting state, text or visible layer.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Percent.Advertising;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules that the jobs rest on.</summary>
public class RuleTests : GameTest
{
    [Fact]
    public void Fill_AreaIsFlooredToHundredths_AndTheTextTruncates()
    {
        StartGame();
        Data.AllArea = 50f;
        Data.UpdataArea(1.3f);
        // With AllArea at 50 and a step of 1.3, Extend must come out at 10.6 within three
        // decimals.
        Assert.Equal(10.6f, Data.Extend, 3);
        Data.UpdateFillArea = 37.456f;
        Game_Manager._Inst.UpdateFillingText();
        // 37.456 shows as 37.45 rather than 37.46, so the label truncates to two decimals instead
        // of rounding.
        Assert.Equal("37.45%", Game_Manager._Inst.Filling_Text.text);
    }

    [Fact]
    public void Fill_TheLiveFillIsCappedAt66_AndEndsTheCircle()
    {
        StartGame();
        // Passing the play and tutorial buttons is needed before the circle and the balls are
        // live.
        Do("click Play", "click Tutorial_Complate");
        PinBalls();
        Data.FillingArea = 60f;
        // Starting at 60, holding down for 1.5 seconds and waiting 4.3 would push past 66 if the
        // fill were not capped.
        Do("down 0 1.5", "wait 4.3");
        Assert.Equal(66f, Data.FillingArea);
        // The circle's scale stays under 1.1, so it stopped growing once the cap was reached.
        Assert.True(Game_Manager._Inst.Area_Ctr.GetComponent<Area_Ctr>().Circle_List[0].transform.localScale.x < 1.1f);
        Assert.NotNull(Seen("LevelUp_Pop"));
    }

    [Fact]
    public void CheckCircleCount_UsesTheGeneralCountOrAfterAContinueTheMaximum()
    {
        StartGame();
        Area_Ctr area = Game_Manager._Inst.Area_Ctr.GetComponent<Area_Ctr>();
        // Twenty used circles is not enough to trigger the check without a continue.
        Data.UseCircle_Count = 20;
        Assert.False(area.CheckCircleCount());
        Game_Manager._Inst.AddLifeCount = true;
        // After a continue the same 20 circles pass the check, while 25 still fails it.
        Assert.True(area.CheckCircleCount());
        Data.UseCircle_Count = 25;
        Assert.False(area.CheckCircleCount());
    }

    /// <summary>
    /// The first two rows show the 50 percent threshold is inclusive. The third shows level 3
    /// allows a continue even with nothing filled. The last shows that once a continue is used, the
    /// result layer always follows.
    /// </summary>
    [Theory]
    [InlineData(50f, 1, false, "Layer_continue")]
    [InlineData(49.99f, 2, false, "Layer_Result")]
    [InlineData(0f, 3, false, "Layer_continue")]
    [InlineData(60f, 3, true, "Layer_Result")]
    public void GameOver_OffersOneContinueAtHalfFilledOrFromLevelThree(float fill, int level, bool continued, string layer)
    {
        StartGame();
        Data.FillingArea = fill;
        Data.Game_Level = level;
        Data.Continue = continued;
        Game_Manager._Inst.GameOver();
        Assert.NotNull(Seen(layer));
    }

    [Fact]
    public void LevelUp_AddsAMonsterBallUpToTen_ResetsTheStage_AndColoursFollowTheHue()
    {
        StartGame();
        Data.Game_Level = 9;
        Data.UseCircle_Count = 7;
        Data.FillingArea = 40f;
        Data.LevelUp();
        Assert.Equal(10, Data.Game_Level);
        // Going from level 9 to 10 also raises the monster ball count to 10.
        Assert.Equal(10, Data.UseMonsterBall_Count);
        Assert.Equal(0, Data.UseCircle_Count);
        Assert.Equal(0f, Data.FillingArea);
        // The hue must land on a whole multiple of 0.056.
        Assert.Equal(0f, Data.StageColor_H / 0.056f % 1f, 3);
        // DarkColor uses the same hue at full saturation and value 0.7.
        Assert.Equal(Color.HSVToRGB(Data.StageColor_H, 1f, 0.7f), Data.DarkColor);

        Data.StageColor_H = 0.9f;
        Data.LevelUpColor();
        // A hue of 0.9 wraps back to 0 rather than passing 1.
        Assert.Equal(0f, Data.StageColor_H);
        Assert.Equal(Color.HSVToRGB(0f, 0.8f, 1f), Data.StageColor);
    }

    [Theory]
    [InlineData(0f, -4.2f, 0f, 1f, 0.1f, 0.93f)]
    [InlineData(0f, 4.2f, 0f, -1f, 0.1f, -0.93f)]
    [InlineData(2f, -2f, 0f, 1f, 0.7071f, 0.7071f)]
    public void MonsterBall_ReflectsOffAWall_WithItsDirectionKeptOffTheAxes(float hitX, float hitY, float normalX, float normalY, float x, float y)
    {
        StartGame();
        Do("click Play", "click Tutorial_Complate");
        MonsterBall ball = Balls[0];
        ball.transform.position = Vector3.zero;
        // Each row gives the contact point and the wall normal, so the outgoing direction can be
        // checked for straight hits and for a diagonal one.
        Collision2D wall = new Collision2D { gameObject = Seen("Wall_Top"), contacts = new[] { new ContactPoint2D { point = new Vector2(hitX, hitY), normal = new Vector2(normalX, normalY) } } };
        ball.OnCollisionEnter2D(wall);
        // The same contact is delivered twice before the frame runs, and the expected direction
        // must still hold.
        ball.OnCollisionEnter2D(wall);
        Host.Frame();
        // Dividing by 150 times Addpower times the fixed step leaves only the direction, which is
        // compared to the row's x and y.
        Vector2 v = ball.GetComponent<Rigidbody2D>().velocity / (150f * ball.Addpower * Time.fixedDeltaTime);
        Assert.Equal(x, v.x, 3);
        Assert.Equal(y, v.y, 3);
    }

    [Fact]
    public void AdjustScreenSize_OnATallScreen_WidensTheCameraAndMovesTheTopUI()
    {
        // The height must be set before StartGame so that the layout is computed for the tall
        // screen.
        Screen.height = 2160;
        StartGame();
        Assert.Equal(5.626f, Camera.main.orthographicSize, 3);
        Assert.Equal(4.2f, Seen("TopUI").transform.position.y, 2);
        Assert.Equal(0.287f, Seen("Canvas").GetComponent<CanvasScaler>().matchWidthOrHeight, 3);
    }

    [Fact]
    public void GetBalls_TwoSkinsAreAlwaysOwned_ASaveKeepsTheOthersAsBought()
    {
        StartGame();
        // Only the first two skins are owned on a fresh start.
        Assert.Equal(new[] { true, true, false, false }, Data.GetBall_List.GetRange(0, 4));
        Data.GetBall_List[7] = true;
        Data.SaveGetBalls();
        Restart();
        Assert.Equal(new[] { true, true, false, false }, Data.GetBall_List.GetRange(0, 4));
        Assert.True(Data.GetBall_List[7]);
        // A restart keeps 26 entries, and only the saved purchase at index 7 carries over.
        Assert.Equal(26, Data.GetBall_List.Count);
    }

    [Fact]
    public void IapManager_SendsThePurchaseTokenOfTheReceipt()
    {
        UnityEngine.Purchasing.UnityPurchasing.SetPaidForTest(true);
        StartGame();
        List<bool> answers = new List<bool>();
        IapManager.Instance.BuyProductID("filling_noads", answers.Add);
        Do("wait 0.1");
        // The logged payload must carry this product's id and a 32-character lowercase hex token.
        Assert.Matches("receipt payload : {\"packageName\":\"com.example.filling\",\"productId\":\"filling_noads\",\"token\":\"[0-9a-f]{32}\"}", Output.ToString());
        Assert.Equal(new[] { true }, answers);
    }

    [Fact]
    public void IapManager_AnswersARefusedOrUnknownPurchaseWithFalse_AndLiftsTheLoadingBlock()
    {
        StartGame();
        List<bool> answers = new List<bool>();
        IapManager.Instance.BuyProductID("filling_noads", answers.Add);
        IapManager.Instance.BuyProductID("no_such_product", answers.Add);
        // A failed store start, an unknown product and an unpaid purchase each answer false, and
        // no-ads stays off.
        IapManager.Instance.OnInitializeFailed(UnityEngine.Purchasing.InitializationFailureReason.AppNotKnown);
        Assert.Equal(new[] { false, false }, answers);
        Assert.Null(Seen("InappLoding"));
        Assert.False(Data.NoAds);
    }
}
