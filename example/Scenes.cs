// The engine's part, as a Unity build would do it: the build's scenes, made in code from the
// game's own scripts and the stand-ins, with every inspector value that the scripts read. Art is
// blank placeholder sprites; sounds are silent clips.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Percent.Advertising;
using Percent.Event;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Holds the builders that Register gives Host by scene name; each builder makes its scene's
/// objects, adds the game's scripts and fills the fields those scripts read.
/// </summary>
public static class Scenes
{
    /// <summary>The layers and popups of the loaded scene, for the screen print.</summary>
    public static readonly List<GameObject> Panels = new List<GameObject>();
    /// <summary>
    /// A 1 by 1 sprite, so the size of a body that uses it is set by its scale alone.
    /// </summary>
    static readonly Sprite Blank = new Sprite("Blank", 1f, 1f);
    static bool registered;

    public static void Register()
    {
        // Guards against a second call adding every scene again.
        if (registered) return;
        registered = true;
        Host.AddScene("Logo", () =>
        {
            // Starts the panel list afresh, so the screen print names only this scene's layers.
            Panels.Clear();
            Label("Logo", Panel("Layer_Logo", null), "STUDIO");
            Make("InitScene").AddComponent<InitScene>();
        });
        Host.AddScene("Game", BuildGame);
        Host.AddScene("DemoScene", BuildDemo);
        Host.AddScene("GoToDemo", () => Make("GoToDemeScene").AddComponent<GoToDemeScene>());
    }

    /// <summary>
    /// The parent is set before the active flag; Ball templates pass false so they stay inactive,
    /// as prefabs do outside a scene.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform);
        go.SetActive(active);
        return go;
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        Text t = Make(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static Image Picture(string name, GameObject parent)
    {
        return Make(name, parent).AddComponent<Image>();
    }

    /// <summary>
    /// Each press gets a Button with onClick wired and an Image; its GameObject name is what the
    /// click command matches, and callers such as PlayBttn take the Image.
    /// </summary>
    static GameObject Press(string name, GameObject parent, UnityAction onClick)
    {
        GameObject go = Make(name, parent);
        go.AddComponent<Button>().onClick.AddListener(onClick);
        go.AddComponent<Image>();
        return go;
    }

    /// <summary>
    /// Every panel goes into Panels, which the screen print uses to name the active layers and
    /// popups.
    /// </summary>
    static GameObject Panel(string name, GameObject parent)
    {
        GameObject go = Make(name, parent);
        Panels.Add(go);
        return go;
    }

    /// <summary>
    /// Sets the world position after parenting, so the parent's place doesn't shift it; with the 1
    /// by 1 Blank sprite, the scale is the body's size.
    /// </summary>
    static SpriteRenderer Body(string name, GameObject parent, float x, float y, float width, float height)
    {
        GameObject go = Make(name, parent);
        go.transform.position = new Vector3(x, y, 0);
        go.transform.localScale = new Vector3(width, height, 1);
        SpriteRenderer r = go.AddComponent<SpriteRenderer>();
        r.sprite = Blank;
        return r;
    }

    /// <summary>
    /// Walls have no parent, a layer of their own (12 to 15, one per side), the tag Wall and a box
    /// collider that is not a trigger.
    /// </summary>
    static SpriteRenderer Wall(string name, int layer, float x, float y, float width, float height)
    {
        SpriteRenderer r = Body(name, null, x, y, width, height);
        r.gameObject.layer = layer;
        r.gameObject.tag = "Wall";
        r.gameObject.AddComponent<BoxCollider2D>();
        return r;
    }

    /// <summary>
    /// A template: inactive, with a gravity scale of 0 so it doesn't fall, and a collider radius of
    /// half the sprite's width, 3.2 / 2 = 1.6, before the object's scale.
    /// </summary>
    static GameObject Ball(string name, int layer, Sprite sprite, float scale)
    {
        GameObject go = Make(name, null, false);
        go.layer = layer;
        go.transform.localScale = Vector3.one * scale;
        go.AddComponent<SpriteRenderer>().sprite = sprite;
        go.AddComponent<CircleCollider2D>().radius = sprite.size.x / 2;
        go.AddComponent<Rigidbody2D>().gravityScale = 0f;
        return go;
    }

    static void BuildGame()
    {
        Panels.Clear();
        GameObject cam = Make("Main Camera");
        cam.tag = "MainCamera";
        // Ten units behind the z=0 plane where every body lies, so the camera faces them.
        cam.transform.position = new Vector3(0, 0, -10);
        cam.AddComponent<Camera>();
        // 26 skins, Ball0 to Ball25, each 3.2 wide like the circle sprite; the ball template
        // starts with Ball0.
        List<Sprite> skins = Enumerable.Range(0, 26).Select(i => new Sprite("Ball" + i, 3.2f, 3.2f)).ToList();

        // The field: the game panel that touches start circles on, inside four walls.
        GameObject field = Make("InGame_Layer");
        SpriteRenderer touchArea = Body("GamePanel", field, 0, 0, 5.4f, 8.4f);
        // Layer 8 marks the touch area, and the screen print checks for it before listing the
        // field; the collider is a trigger, so it reports overlaps without stopping bodies.
        touchArea.gameObject.layer = 8;
        touchArea.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
        // Each wall is 1 thick, with its inner edge on the field's edge: the top, at y 4.7,
        // reaches down to 4.2; the sides, at x ±3.2, reach in to ±2.7, half the 5.4 width; the
        // lengths of 6.4 and 10.4 close the corners.
        Wall("Wall_Top", 12, 0, 4.7f, 6.4f, 1);
        SpriteRenderer rightWall = Wall("Wall_Right", 13, 3.2f, 0, 1, 10.4f);
        Wall("Wall_Bottom", 14, 0, -4.7f, 6.4f, 1);
        SpriteRenderer leftWall = Wall("Wall_Left", 15, -3.2f, 0, 1, 10.4f);
        GameObject playLine = Make("PlayLine");
        // The two play lines lie along the inner edges of the top and bottom walls, at y ±4.2, and
        // are 0.02 thick.
        SpriteRenderer[] lines = { Body("Line_Top", playLine, 0, 4.2f, 5.4f, 0.02f), Body("Line_Bottom", playLine, 0, -4.2f, 5.4f, 0.02f) };

        // Templates that the pools copy, as prefabs are.
        GameObject circlePre = Ball("Circle", 10, new Sprite("Circle", 3.2f, 3.2f), 0.05f);
        // Area_Circle rides on the circle template, so every copy carries it; the template's scale
        // of 0.05 gives a world radius of 1.6 x 0.05 = 0.08.
        circlePre.AddComponent<Area_Circle>();
        // Layer 11 marks monster balls; at a scale of 0.15, a ball's world radius is 1.6 x 0.15 =
        // 0.24.
        GameObject ballPre = Ball("MonsterBall", 11, skins[0], 0.15f);
        ballPre.AddComponent<MonsterBall>();
        // The diamond template is inactive too, with the blank sprite and GetDia.
        GameObject diaPre = Make("Dia", null, false);
        diaPre.AddComponent<SpriteRenderer>().sprite = Blank;
        diaPre.AddComponent<GetDia>();

        // The managers are made first and wired below, once every object they refer to exists.
        Area_Ctr areaCtr = Make("Area_Ctr").AddComponent<Area_Ctr>();
        MonsterBall_Ctr monsterCtr = Make("Monster_Ctr").AddComponent<MonsterBall_Ctr>();
        GameObject goal = Make("Goal");
        // The goal sits near the top right, at (1.8, 4.6); the coin effect further down is placed
        // on it.
        goal.transform.position = new Vector3(1.8f, 4.6f, 0);
        Diamond_Ctr diaCtr = Make("DiaCtr").AddComponent<Diamond_Ctr>();
        Data_Manager data = Make("Data_Manager").AddComponent<Data_Manager>();
        Game_Manager game = Make("Game_Manager").AddComponent<Game_Manager>();
        GameObject effectSound = Make("EffectSound");
        effectSound.AddComponent<AudioSource>();
        EffectSound effects = effectSound.AddComponent<EffectSound>();
        GameObject soundObject = Make("SoundManager");
        SoundManager sound = soundObject.AddComponent<SoundManager>();
        ServiesManager services = Make("ServiesManager").AddComponent<ServiesManager>();
        GameObject iap = Make("IapManager");
        iap.AddComponent<PercentTracker>();
        iap.AddComponent<IapManager>();

        areaCtr.Circle_Pre = circlePre;
        GameObject bigBall = Make("BigBall_Effect", areaCtr.gameObject);
        // At time 1 of the BigBall_Effect clip the animator calls EndAnimation, as an animation
        // event on that clip does.
        bigBall.AddComponent<Animator>().AddClipEvent("BigBall_Effect", 1f, "EndAnimation");
        bigBall.AddComponent<BigBall_Effect>();
        areaCtr.BigBall_Effect = bigBall;
        areaCtr.BigBall_Text = Label("BigBall_Text", bigBall);
        monsterCtr.Pre_MonsterBall = ballPre;
        diaCtr.Diaprefeb = diaPre;
        diaCtr.Goal = goal.transform;

        data.Ball_Image = skins;
        data.Touch_Area = touchArea;
        // The data files are read from a Data folder beside the program, not from the working
        // directory; ReadAllText throws if either file is missing, and the rest of this build then
        // never runs.
        string dataFolder = Path.Combine(AppContext.BaseDirectory, "Data");
        data.BallName = new TextAsset(File.ReadAllText(Path.Combine(dataFolder, "BallName.txt")));
        data.BallPrice = new TextAsset(File.ReadAllText(Path.Combine(dataFolder, "BallPrice.txt")));

        effects._EffectSound = new[] { new AudioClip("StageClear", 1.5f), new AudioClip("BigBall", 1f), new AudioClip("Landing", 0.3f) };
        // Three sources on one object, so the rising pitch of the growing sound leaves the music
        // and the interface sounds untouched, and all three can play at once.
        sound.BGM_Audio = soundObject.AddComponent<AudioSource>();
        sound.UI_Audio = soundObject.AddComponent<AudioSource>();
        sound.Create_Audio = soundObject.AddComponent<AudioSource>();
        sound.Intro_Clip = new AudioClip("Intro", 30f);
        sound.UIClick_Clip = new AudioClip("UIClick", 0.2f);
        sound.Create_Clip = new AudioClip("Create", 1f);
        sound.GameOver_Clip = new AudioClip("GameOver", 1.5f);
        sound.Firework_Clip = new AudioClip("Firework", 1f);
        sound.Ads_Clip = new AudioClip("Ads", 1f);
        // The id under which ServiesManager reports the best record.
        services.Leaderboard_ID = "best_record";

        // The interface, on a canvas: the layers in Layer_State order, then the popups.
        GameObject canvas = Make("Canvas");
        game.UI_Canvas = canvas.AddComponent<Canvas>();
        canvas.AddComponent<CanvasScaler>();
        GameObject topUI = Make("TopUI", canvas);
        // TopUI sits at y 4.6, the goal's height.
        topUI.transform.position = new Vector3(0, 4.6f, 0);

        // The Game scene builds its own logo layer, the first entry of UILayer_List.
        GameObject logo = Panel("Layer_Logo", canvas);
        Label("Logo", logo, "STUDIO");

        GameObject title = Panel("Layer_Title", canvas);
        game.Title_Text = Label("Title", title, "CIRCLES");
        game.BestRecord_Text = Label("BestRecord", title);
        game.MainBallImage = Picture("MainBall", title);
        game.TitleDiaImage = Picture("CoinIcon", title);
        game.CenterBall_Image = Picture("CenterBall", title);
        game.Wave = new[] { Picture("Wave1", title), Picture("Wave2", title) };
        // PlayBttn keeps the Image of the Play press, not its Button.
        game.PlayBttn = Press("Play", title, game.StartInGame).GetComponent<Image>();
        // Press names are what the click command matches, so Shop_Layer and Setting_Lyaer are
        // clicked by those exact names.
        Press("Shop_Layer", title, game.Shop_Layer);
        Press("Setting_Lyaer", title, game.Setting_Lyaer);
        game.NoAdsBttn = Press("RequastINAP", title, game.RequastINAP);
        // Each money screen gets its own Coins label; all three are gathered into GameMoney_Text
        // below.
        Text titleCoins = Label("Coins", title);

        GameObject inGame = Panel("Layer_InGame", canvas);
        game.Best_Text = Label("Level", inGame, "LEVEL");
        game.Stage_Text = Label("Stage", inGame);
        game.Filling_Text = Label("Fill", inGame);
        game.LifeCount_Text = Label("Lives", inGame);
        game.LifeBall = Picture("LifeBall", inGame);

        GameObject shopLayer = Panel("Layer_Shop", canvas);
        BallShop shop = shopLayer.AddComponent<BallShop>();
        shop.Ball_Name = Label("BallName", shopLayer);
        shop.Ball_Grade = Label("BallGrade", shopLayer);
        shop.Buy_Bttn = Press("BuyBall", shopLayer, shop.BuyBall);
        // The price label is a child of the buy press, so it can be seen only while that press is
        // active.
        shop.Price_Text = Label("Price", shop.Buy_Bttn);
        shop.Equip_Bttn = Press("EquipBall", shopLayer, shop.EquipBall);
        // SelectBttn is the Button on the equip press, the same object as Equip_Bttn.
        shop.SelectBttn = shop.Equip_Bttn.GetComponent<Button>();
        Press("BackBttn", shopLayer, shop.BackBttn);
        Press("RandomPick_Bttn", shopLayer, shop.RandomPick_Bttn);
        Press("AdsGetDia", shopLayer, shop.AdsGetDia);
        Text shopCoins = Label("Coins", shopLayer);
        shop.Scroll = Make("Scroll", shopLayer);
        // Page changes call UpdateBallInfo; the swipe command finds this ScrollSnapRect and sets
        // its page.
        shop.Scroll.AddComponent<ScrollSnapRect>().onPageChange = shop.UpdateBallInfo;

        GameObject setting = Panel("Layer_Setting", canvas);
        Press("Sound", setting, sound.Sound_Bttn);
        Press("ReStoreBttn", setting, game.ReStoreBttn);
        Press("ShowLeaderBoard", setting, game.ShowLeaderBoard);
        Press("LinkFacebook", setting, game.LinkFacebook);
        Press("LinkRateUS", setting, game.LinkRateUS);
        Press("BackBttn", setting, shop.BackBttn);

        GameObject resultLayer = Panel("Layer_Result", canvas);
        Result_Layer result = resultLayer.AddComponent<Result_Layer>();
        result.Stage_Text = Label("Level", resultLayer);
        result.FillArea_Text = Label("Fill", resultLayer);
        result.BestRecord_Text = Label("BestRecord", resultLayer);
        result.MainBall_Image = Picture("MainBall", resultLayer);
        Text resultCoins = Label("Coins", resultLayer);
        Press("ReStartGame", resultLayer, game.ReStartGame);
        Press("Title_Layer", resultLayer, game.Title_Layer);

        GameObject continueLayer = Panel("Layer_continue", canvas);
        Continue_Layer cont = continueLayer.AddComponent<Continue_Layer>();
        cont.Stage_Text = Label("Level", continueLayer);
        cont.FillArea_Text = Label("Fill", continueLayer);
        cont.Count_Text = Label("Count", continueLayer);
        cont.CountRound = Picture("CountRound", continueLayer);
        cont.AdsBalls = Picture("AdsBalls", continueLayer);
        Press("Ads_Continue_Game", continueLayer, cont.Ads_Continue_Game);
        Press("Move_ResultLayer", continueLayer, cont.Move_ResultLayer);

        // The order must match Layer_State, whose values index this list: Logo 0, Title 1, InGame
        // 2, Shop 3, Setting 4, Result 5, continue 6; swapping two entries would show the wrong
        // layer.
        game.UILayer_List = new List<GameObject> { logo, title, inGame, shopLayer, setting, resultLayer, continueLayer };
        game.GameMoney_Text = new[] { titleCoins, shopCoins, resultCoins };
        game.TopUI = new[] { topUI };

        // Popups go into Panels for the screen print but not into UILayer_List.
        game.LevelUp_Pop = Panel("LevelUp_Pop", canvas);
        game.StageClear_Text = Label("StageClear", game.LevelUp_Pop);
        Press("Next", game.LevelUp_Pop, game.StartNextStage);
        game.RandomPick_Pop = Panel("RandomPick_Pop", canvas);
        RandomPick pick = game.RandomPick_Pop.AddComponent<RandomPick>();
        pick.Ball_Image = Picture("Ball", game.RandomPick_Pop);
        pick.Ball_Name = Label("BallName", game.RandomPick_Pop);
        Press("RandomPick_PopOff", game.RandomPick_Pop, game.RandomPick_PopOff);
        game.GetDia_Pop = Panel("GetDia_Pop", canvas);
        Label("Reward", game.GetDia_Pop, "FREE COINS");
        game.Tutorial_Pop = Panel("Tutorial_Pop", canvas);
        Label("Tutorial", game.Tutorial_Pop, "TOUCH AND HOLD TO GROW A CIRCLE. FILL 66% WITHOUT TOUCHING A BALL.");
        Press("Tutorial_Complate", game.Tutorial_Pop, game.Tutorial_Complate);
        game.Quit_Pop = Panel("Quit_Pop", canvas);
        Label("Quit", game.Quit_Pop, "QUIT THE GAME?");
        Press("Quit_Game", game.Quit_Pop, game.Quit_Game);
        Press("Quit_PopOff", game.Quit_Pop, game.Quit_PopOff);
        game.RateUs_Pop = Panel("RateUs_Pop", canvas);
        Label("RateUs", game.RateUs_Pop, "ENJOYING THE GAME? RATE US!");
        Press("LinkRateUS_Pop", game.RateUs_Pop, game.LinkRateUS_Pop);
        Press("RateUS_PopOff", game.RateUs_Pop, game.RateUS_PopOff);
        game.InappLoding = Panel("InappLoding", canvas);
        // Only this panel starts inactive; every other panel and popup is made active.
        game.InappLoding.SetActive(false);
        Label("Loading", game.InappLoding, "LOADING");
        game.AdsFail = Panel("AdsFail", canvas);
        Label("AdsFail_Text", game.AdsFail, "NO VIDEO TO SHOW. TRY AGAIN LATER.");
        Press("AdsFail_Off", game.AdsFail, game.AdsFail_Off);

        game.InGame_Layer = field;
        game.PlayLine = playLine;
        game.Lines = lines;
        game.R_Wall = rightWall;
        game.L_Wall = leftWall;
        game.Area_Ctr = areaCtr.gameObject;
        game.Monster_Ctr = monsterCtr.gameObject;
        game.DiaCtr = diaCtr.gameObject;
        // Three particle systems, Firework1 to Firework3, make up the level-up effect.
        game.LevelUp_Effect = Enumerable.Range(1, 3).Select(i => Make("Firework" + i).AddComponent<ParticleSystem>()).ToArray();
        game.GetDia_Effect = Make("GetDia_Effect");
        // The coin effect starts at the goal's position, (1.8, 4.6).
        game.GetDia_Effect.transform.position = goal.transform.position;
        game.GetDia_Effect.AddComponent<ParticleSystem>();
        game.Back_Stage = Make("Back_Stage").AddComponent<Animator>();
    }

    static void BuildDemo()
    {
        // Clears Panels; none of the demo's objects is a panel, so the screen print names no
        // layers here.
        Panels.Clear();
        GameObject locale = Make("Locale");
        locale.AddComponent<Text>();
        locale.AddComponent<PreciseLocaleText>();
        GameObject privacy = Make("Privacy");
        PrivacyButton privacyButton = privacy.AddComponent<PrivacyButton>();
        privacy.AddComponent<Button>().onClick.AddListener(privacyButton.showPrivacy);
        TestCaller caller = Make("TestCaller").AddComponent<TestCaller>();
        Press("GDPR", null, caller.showGDPRWindow);
        // The event caller's tracker is a PercentTracker on an object of its own.
        Make("TestEventCaller").AddComponent<TestEventCaller>().tracker = Make("Tracker").AddComponent<PercentTracker>();
        GameObject bar = Make("Scrollbar");
        Scrollbar scrollbar = bar.AddComponent<Scrollbar>();
        // Starting values, which the screen print shows for the bar.
        scrollbar.value = 0.4f;
        scrollbar.size = 0.5f;
        // ScrollToTop sits on the scrollbar's own object, and its repositionScrollbar is what the
        // press calls on click.
        Press("ScrollToTop", null, bar.AddComponent<ScrollToTop>().repositionScrollbar);
    }
}
