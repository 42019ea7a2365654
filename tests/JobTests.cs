/*
 * Each test plays one feature end to end. It loads a scene through the GameTest helpers and drives
 * it with the text commands passed to Do ("click", "down x y", "move x y", "up", "wait s", "swipe
 * n", "key escape"). It then checks active objects, visible texts, saved PlayerPrefs values and
 * console lines caught in Output. Each test gets its own preferences file, so values set with
 * PlayerPrefs.SetInt before StartGame or Restart are what the loaded scene reads. Later steps in a
 * test start from the screen, coins and saved flags that earlier steps left.
 */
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
        // The logo is still up after 1.9 seconds and the game is up after 2.1, so the scene switch
        // falls in between.
        Host.Start("Logo");
        Host.Run(1.9f);
        Assert.Equal("Logo", Host.ActiveScene);
        Host.Run(0.2f);
        Host.Frame();
        Assert.Equal("Game", Host.ActiveScene);
        Assert.NotNull(Seen("Layer_Title"));
        // With nothing saved, the title shows "01", "0" coins and the Ball0 skin.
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
        // Touch is off while the tutorial is open and on once it is closed.
        Assert.False(Game_Manager._Inst._bTouch);
        Do("click Tutorial_Complate");
        Assert.Null(Seen("Tutorial_Pop"));
        Assert.True(Game_Manager._Inst._bTouch);

        // The tutorial was closed in the first game and the preferences file survives the restart,
        // so the tutorial does not show again.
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
        // The balls are pinned in the lower corner so none meets the circle pressed at (0, 1).
        PinBalls();
        Do("down 0 1", "wait 0.5");
        GameObject circle = Game_Manager._Inst.Area_Ctr.GetComponent<Area_Ctr>().Circle_List[0];
        float size = circle.transform.localScale.x;
        string fill = Text("Layer_InGame", "Fill");
        Assert.NotEqual("0.00%", fill);
        // The circle follows the drag: its centre ends at the new touch point to two decimals, and
        // it keeps growing.
        Do("move -0.5 1.5", "wait 0.5");
        Assert.True(circle.transform.localScale.x > size);
        Assert.Equal(-0.5f, circle.transform.position.x, 2);
        Assert.Equal(1.5f, circle.transform.position.y, 2);
        Assert.NotEqual(fill, Text("Layer_InGame", "Fill"));
        // A life is spent on release, not on press: "20" while held, "19" after.
        Assert.Equal("20", Text("Layer_InGame", "Lives"));
        Do("up", "wait 0.5");
        Assert.Equal("19", Text("Layer_InGame", "Lives"));
        // The circle was released at y 1.5 and has dropped below 1.4 half a second later.
        Assert.True(circle.transform.position.y < 1.4f);
        Assert.Equal(Data.FillingArea, float.Parse(Text("Layer_InGame", "Fill").TrimEnd('%')), 1);
        // This press is held 4.5 seconds, longer than the 4.3 that ClearStage uses for a full-size
        // circle, and it is still held. By then growth and its sound have already stopped.
        Do("down 0 1.5", "wait 4.5");
        Assert.False(Game_Manager._Inst.Area_Ctr.GetComponent<Area_Ctr>()._bCreate);
        Assert.False(SoundManager._Inst.Create_Audio.isPlaying);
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
        // The level-up particles play with the popup and stop once Next is pressed.
        Assert.Contains(Game_Manager._Inst.LevelUp_Effect, p => p.isPlaying);
        Assert.Null(Seen("RateUs_Pop"));

        Do("click Next");
        Assert.Null(Seen("LevelUp_Pop"));
        Assert.DoesNotContain(Game_Manager._Inst.LevelUp_Effect, p => p.isPlaying);
        Assert.Equal("02", Text("Layer_InGame", "Stage"));
        Assert.Equal(3, Balls.Length);
        // The best record is saved when Next is pressed: 1 here, 2 after the second clear.
        Assert.Equal(1, PlayerPrefs.GetInt("BestRecord"));
        Assert.Contains("Leaderboard report: True", Output.ToString());

        ClearStage();
        Do("click Next");
        Assert.Equal(2, PlayerPrefs.GetInt("BestRecord"));
        // The third clear is checked before Next; unlike the first clear, it brings the rate-us
        // popup.
        ClearStage();
        Assert.Equal("LEVEL 03 CLEAR", Text("LevelUp_Pop", "StageClear"));
        Assert.NotNull(Seen("RateUs_Pop"));
    }

    [Fact]
    public void GameOver_ContinueScreenCountsDownToTheResult_OrTheResultAtOnce()
    {
        StartGame();
        Do("click Play", "click Tutorial_Complate");
        // The field ends at least 50% full, and the continue screen opens.
        GameOverAtHalf();
        Assert.True(Data.FillingArea >= 50);
        Assert.NotNull(Seen("Layer_continue"));
        Assert.Equal("LEVEL 1", Text("Layer_continue", "Level"));
        // The count reads 3 or 4 after 2 seconds; the range allows for frame timing. After 5.1
        // seconds in all, the result is showing.
        Do("wait 2");
        Assert.InRange(int.Parse(Text("Layer_continue", "Count")), 3, 4);
        Do("wait 3.1");
        Assert.NotNull(Seen("Layer_Result"));
        // The fill is floored to two decimals: 52.678 gives Floor(5267.8) = 5267, times 0.01,
        // shown as "52.67%".
        Assert.Equal(string.Format("{0:f2}%", Mathf.Floor(Data.FillingArea * 100) * 0.01f), Text("Layer_Result", "Fill"));

        Do("click ReStartGame", "wait 0.1");
        PinBalls();
        // Twenty taps, each a press and release with no wait, run from x = -2 to 1.8 in steps of
        // 0.2. They use up the 20 lives, and 0.9 seconds later the result is showing.
        for (int i = 0; i < 20; i++) Do(FormattableString.Invariant($"down {i * 0.2f - 2} 2"), "up");
        Do("wait 0.9");
        Assert.NotNull(Seen("Layer_Result"));
        Assert.Equal("LEVEL 1", Text("Layer_Result", "Level"));
        // Level 1 was never cleared, so the best record still reads "01".
        Assert.Equal("01", Text("Layer_Result", "BestRecord"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void Continue_ByRewardedVideo_ResumesWithTheLargerLifeCount_NoAdsNeedsNoVideo()
    {
        StartGame();
        Do("click Play", "click Tutorial_Complate");
        GameOverAtHalf();
        // The continue plays the video and resumes play with touch on. Lives become 25 minus the
        // circles used; with four used, that is "21".
        Do("click Ads_Continue_Game", "wait 0.1");
        Assert.Contains("MoPub: rewarded video plays", Output.ToString());
        Assert.NotNull(Seen("Layer_InGame"));
        Assert.Equal((25 - Data.UseCircle_Count).ToString(), Text("Layer_InGame", "Lives"));
        Assert.True(Game_Manager._Inst._bTouch);
        // The balls stopped by PinBalls move again.
        Assert.All(Balls, b => Assert.NotEqual(Vector2.zero, b.GetComponent<Rigidbody2D>().velocity));

        // NoAds is saved before the restart so the new scene reads it. Output is cleared just
        // before the second continue so only that click's lines are searched.
        PlayerPrefs.SetInt("NoAds", 1);
        Restart();
        Do("click Play");
        GameOverAtHalf();
        Output.GetStringBuilder().Clear();
        Do("click Ads_Continue_Game");
        Assert.NotNull(Seen("Layer_InGame"));
        Assert.DoesNotContain("rewarded video", Output.ToString());
    }

    [Fact]
    public void BigBall_ShowsTheBonus_PaidInCoinsAtGameOver()
    {
        StartGame();
        Do("click Play", "click Tutorial_Complate");
        PinBalls();
        // Holding the press 4.3 seconds grows a full-size circle, which shows the "+1" bonus. The
        // effect is gone 1.1 seconds after release.
        Do("down 0 1.5", "wait 4.3");
        Assert.NotNull(Seen("BigBall_Effect"));
        Assert.Equal("+1", Seen("BigBall_Text").GetComponent<Text>().text);
        Do("up", "wait 1.1");
        Assert.Null(Seen("BigBall_Effect"));

        ClearStage();
        Do("click Next");
        PinBalls();
        // The press is 0.4 from the balls pinned at (2.3, -3.8), and the result shows 0.8 seconds
        // after release. The bonus is then paid as 3 saved coins.
        Do("down 1.9 -3.8", "wait 0.5", "up", "wait 0.8");
        Assert.NotNull(Seen("Layer_Result"));
        Assert.Equal(3, PlayerPrefs.GetInt("GameMoney"));
        Do("click Title_Layer");
        Assert.Equal("3", Text("Layer_Title", "Coins"));
    }

    [Fact]
    public void Shop_ShowsAPage_BuysEquipsAndPicksSkins()
    {
        // Coins are saved before the scene loads so the shop opens with 500.
        PlayerPrefs.SetInt("GameMoney", 500);
        StartGame();
        Do("click Shop_Layer");
        Assert.Equal("BASIC", Text("Layer_Shop", "BallName"));
        Assert.NotNull(Seen("EquipBall"));
        // EARTH costs 800, so with 500 coins BuyBall buys nothing.
        Do("swipe 16");
        Assert.Equal("EARTH", Text("Layer_Shop", "BallName"));
        Assert.Equal("UNIQUE", Text("Layer_Shop", "BallGrade"));
        Assert.Equal("800", Text("Layer_Shop", "Price"));
        Do("click BuyBall");
        Assert.Equal("500", Text("Layer_Shop", "Coins"));

        // CHERRY costs 200 (500 to 300). Buying it saves it as owned, selects it and shows it in
        // the pick popup.
        Do("swipe 3", "click BuyBall");
        Assert.Equal("300", Text("Layer_Shop", "Coins"));
        Assert.Equal("CHERRY", Text("RandomPick_Pop", "BallName"));
        Assert.Equal(1, PlayerPrefs.GetInt("GetBall3"));
        Assert.Equal(3, PlayerPrefs.GetInt("SelectBall"));
        Assert.NotNull(Seen("EquipBall"));
        Do("click RandomPick_PopOff", "swipe 1", "click EquipBall");
        Assert.Equal(1, PlayerPrefs.GetInt("SelectBall"));
        Assert.Equal("Ball1", Seen("MainBall").GetComponent<Image>().sprite.name);

        // Each random pick costs 100 and adds one owned skin: 300, 200, 100, 0. A fourth pick at 0
        // coins adds nothing and opens no popup.
        int owned = Data.GetBall_List.Count(b => b);
        Do("click Shop_Layer", "click RandomPick_Bttn");
        Assert.Equal("200", Text("Layer_Shop", "Coins"));
        Assert.Equal(owned + 1, Data.GetBall_List.Count(b => b));
        Assert.NotNull(Seen("RandomPick_Pop"));
        Do("click RandomPick_PopOff", "click RandomPick_Bttn", "click RandomPick_Bttn");
        Assert.Equal("0", Text("Layer_Shop", "Coins"));
        Assert.Equal(owned + 3, Data.GetBall_List.Count(b => b));
        Do("click RandomPick_PopOff", "click RandomPick_Bttn");
        Assert.Equal(owned + 3, Data.GetBall_List.Count(b => b));
        Assert.Null(Seen("RandomPick_Pop"));
    }

    [Fact]
    public void FreeCoins_ByRewardedVideo_FlyTheDiamondsAndPay30_OrTheAdsFailNotice()
    {
        StartGame();
        // The first request shows the ads-fail notice and the retry succeeds; the test relies on
        // that order.
        Do("click Shop_Layer", "click AdsGetDia");
        Assert.NotNull(Seen("AdsFail"));
        Do("click AdsFail_Off", "wait 0.1", "click AdsGetDia", "wait 0.5");
        Assert.NotNull(Seen("GetDia_Pop"));
        Assert.Contains(Game_Manager._Inst.DiaCtr.GetComponent<Diamond_Ctr>().Dia_List, d => d.activeSelf);
        Do("wait 2");
        Assert.Null(Seen("GetDia_Pop"));
        Assert.Equal("30", Text("Layer_Shop", "Coins"));
        Assert.Equal(30, PlayerPrefs.GetInt("GameMoney"));
        Assert.True(Game_Manager._Inst.GetDia_Effect.GetComponent<ParticleSystem>().isPlaying);
    }

    [Fact]
    public void Settings_SoundIsSaved_RestoreLeaderboardAndLinks()
    {
        StartGame();
        // A saved Sound of 1 means muted: the first click saves 1 and mutes music and effects, the
        // second saves 0 and unmutes the music.
        Do("click Setting_Lyaer", "click Sound");
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Assert.True(SoundManager._Inst.BGM_Audio.mute);
        Assert.True(EffectSound._Inst._Audio.mute);
        Do("click Sound");
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
        Assert.False(SoundManager._Inst.BGM_Audio.mute);

        // These buttons are checked only by the console lines they write. Afterwards the loading
        // indicator is hidden and the title is back.
        Do("click ReStoreBttn", "click ShowLeaderBoard", "click LinkFacebook", "click LinkRateUS", "click BackBttn");
        string output = Output.ToString();
        Assert.Contains("RestorePurchases FAIL. Not supported on this platform", output);
        Assert.Contains("Leaderboards:", output);
        Assert.Contains("OpenURL: https://www.facebook.com/examplestudio", output);
        Assert.Contains("OpenURL: market://details?id=com.example.filling", output);
        Assert.Null(Seen("InappLoding"));
        Assert.NotNull(Seen("Layer_Title"));
    }

    [Fact]
    public void NoAds_IsRefusedByTheStore_AndWhenPaidSavedWithTheButtonAndBannerHidden()
    {
        StartGame();
        Do("click Setting_Lyaer", "wait 0.1", "click BackBttn");
        Assert.True(MoPubAndroid.BannerShown);
        // The first purchase is refused, so NoAds stays off and the button remains.
        // SetPaidForTest(true) lets the next purchase succeed, and Dispose resets it.
        Do("click RequastINAP");
        Assert.Contains("refused", Output.ToString());
        Assert.False(Data.NoAds);
        Assert.NotNull(Seen("RequastINAP"));
        Assert.Null(Seen("InappLoding"));

        UnityEngine.Purchasing.UnityPurchasing.SetPaidForTest(true);
        Do("click RequastINAP", "wait 0.1");
        // A paid NoAds is saved as 1 and hides both the buy button and the banner.
        Assert.True(Data.NoAds);
        Assert.Equal(1, PlayerPrefs.GetInt("NoAds"));
        Assert.Null(Seen("RequastINAP"));
        Assert.False(MoPubAndroid.BannerShown);
        Assert.Contains("FB: purchase 2.99 USD", Output.ToString());
    }

    [Fact]
    public void SavedGame_IsReadBackWhenTheSceneLoads()
    {
        // The file is written directly. FilePath is then set to itself because its setter clears
        // the values and rereads the file; without that step, the new lines stay unseen.
        File.WriteAllText(PlayerPrefs.FilePath, "BestRecord=7\nGameMoney=450\nGetBall5=1\nSelectBall=5\nSound=1\nTutorial=1\nRateUs=1\nNoAds=1\n");
        PlayerPrefs.FilePath = PlayerPrefs.FilePath;
        StartGame();
        Assert.Equal("07", Text("Layer_Title", "BestRecord"));
        Assert.Equal("450", Text("Layer_Title", "Coins"));
        Assert.Equal("Ball5", Seen("MainBall").GetComponent<Image>().sprite.name);
        Assert.True(Data.GetBall_List[5]);
        // Only GetBall5 is saved, so skin 5 is owned and skin 4 is not.
        Assert.False(Data.GetBall_List[4]);
        // Sound=1 loads as Data.Sound false with the music muted.
        Assert.False(Data.Sound);
        Assert.True(SoundManager._Inst.BGM_Audio.mute);
        Assert.True(Data.Tutorial && Data.RateUs && Data.NoAds);
        // NoAds=1 keeps the buy button hidden, and Tutorial=1 means Play skips the tutorial.
        Assert.Null(Seen("RequastINAP"));
        Do("click Play");
        Assert.Null(Seen("Tutorial_Pop"));
    }

    [Fact]
    public void BackKey_OpensTheQuitPopup_AndQuitEndsTheGame()
    {
        StartGame();
        // Escape opens the quit popup, Quit_PopOff hides it, and Quit_Game sets
        // Host.QuitRequested.
        Do("key escape");
        Assert.NotNull(Seen("Quit_Pop"));
        Do("click Quit_PopOff");
        Assert.Null(Seen("Quit_Pop"));
        Do("key escape", "click Quit_Game");
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void DemoScene_LocalePrivacyCrossPromotionTrackerAndScrollbar()
    {
        Host.Start("DemoScene");
        Host.Frame();
        Assert.StartsWith("LANGUAGE ID:", Seen("Locale").GetComponent<Text>().text);
        // Privacy is active exactly when isNOTEURegion() returns false.
        Assert.Equal(!Percent.CrossPromotion.isNOTEURegion(), Seen("Privacy") != null);
        Do("click GDPR", "click ScrollToTop");
        string output = Output.ToString();
        Assert.Contains("CrossPromotion: show ads True", output);
        Assert.Contains("CrossPromotion: privacy window (first time only: False)", output);
        Assert.Contains("PercentTracker: event", output);
        // ScrollToTop leaves the value at 1; the size is compared exactly, with no tolerance.
        Scrollbar bar = Seen("Scrollbar").GetComponent<Scrollbar>();
        Assert.Equal(1f, bar.value);
        Assert.Equal(0.08560523f, bar.size);
    }
}
