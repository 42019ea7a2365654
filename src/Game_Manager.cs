/*
 * Runs the scene's game flow: it keeps one static instance, switches the visible UI layer, and
 * drives play from title to playing, stage clear, continue or result. Every layer change goes
 * through SetLayerState, which records the previous layer and calls ApplyLayerState to activate
 * the matching UILayer_List entry and set touch, banner and per-layer refresh. Play data lives in
 * Data_Manager; this class reads fill, lives, level and colors from it and calls the Area_Ctr and
 * MonsterBall_Ctr components to reset, stop or resume play. _bTouch is turned off by popups and
 * non-play layers and on by the play layer. Ads, purchases and tracking go through the MoPub and
 * Percent managers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Percent.Advertising;
using UnityEngine;
using UnityEngine.SceneManagement;

using UnityEngine.UI;
using Facebook.Unity;
using UnityEngine.Events;
using UnityEngine.Purchasing;

public class Game_Manager : MonoBehaviour
{

    /// <summary>
    /// Awake sets this only while it is still null, so a second instance leaves the first in place,
    /// though its own Awake still resets layer state and frame rate.
    /// </summary>
    public static Game_Manager _Inst;

    /// <summary>
    /// Indexed by the integer value of Layer_State, so the list order must match the enum order.
    /// </summary>
    public List<GameObject> UILayer_List;
    public GameObject InGame_Layer;

    [Header("Wall")]
    public SpriteRenderer R_Wall;
    public SpriteRenderer L_Wall;

    [Header("Layer")]
    public Layer_State _LayerState;
    /// <summary>
    /// Layer that was current before the last SetLayerState call.
    /// </summary>
    public Layer_State _BeforeLayer;
    public GameObject PlayLine;

    [Header("InGame")]
    public GameObject Area_Ctr;
    public GameObject Monster_Ctr;

    [Header("Pop Up")]
    public GameObject LevelUp_Pop;
    public GameObject RandomPick_Pop;
    public GameObject GetDia_Pop;
    public GameObject DiaCtr;
    public GameObject Tutorial_Pop;
    public GameObject Quit_Pop;
    public GameObject RateUs_Pop;
    public GameObject InappLoding;

    /// <summary>
    /// Play-input gate: ApplyLayerState turns it on only for the in-game layer, and popups turn it
    /// off.
    /// </summary>
    public bool _bTouch;

    [Header("Canvas")]
    public Canvas UI_Canvas;

    [Header("UI")]

    public GameObject[] TopUI;
    

    //*Title
    public Image MainBallImage;
    public Image TitleDiaImage;
    public Text BestRecord_Text;
    public Text[] GameMoney_Text;

    public GameObject AdsFail;

    [Header("Effect")]
    public ParticleSystem[] LevelUp_Effect;
    public GameObject GetDia_Effect;

    [Space(10f)]
    //*InGame
    public Image LifeBall;
    public Text Filling_Text;
    public Text LifeCount_Text;
    public Text Stage_Text;
    public Text Title_Text;
    public Text Best_Text;
    public Text StageClear_Text;
    public Image CenterBall_Image;
    public Image PlayBttn;

    public Image[] Wave;

    public SpriteRenderer[] Lines;

    public Animator Back_Stage;

	/// <summary>
	/// When true, remaining lives count down from MaxCircle_Count instead of GeneralCircle_Count;
	/// ContinueInGame sets it, and LevleUp and SetInit clear it.
	/// </summary>
	public bool AddLifeCount;
	public bool _bLevelUp;
    public bool _bGameOver;

    /// <summary>
    /// Index of the next firework in LevelUp_Effect, wrapping to 0 after the last one.
    /// </summary>
    int LevelUpEffect_Idx;

    /// <summary>
    /// Wait before the next firework; it starts at 0, so the first firework plays with no set
    /// delay.
    /// </summary>
    float LevelUpEffect_Delay;

    public GameObject NoAdsBttn;

    /// <summary>
    /// Created in CrossPromotion and used when the no-ads purchase succeeds.
    /// </summary>
    Percent.Event.PercentTracker tracker;
    
	void Awake ()
	{

		if (_Inst == null)
		{
            _Inst = this;
        }
        // Awake only records the title layer; Start applies it once the scene references are
        // ready.
        _LayerState = Layer_State.Layer_Title;
        
        Application.targetFrameRate = 60;
    }

	void Start()
    {
        // Screen sizing runs first, then colors and texts are read from Data_Manager, the title
        // layer is shown, and every popup is hidden.
        AdjustScreenSize();

        ChangeUIColor();

        UpdateStageText();

        ApplyLayerState();
        
        LevelUp_PopOff();
        RandomPick_PopOff();
        GetDia_PopOff();
        Tutorial_PopOff();
        Quit_PopOff();

        RateUS_PopOff();

        UpdateBestRecord();

        CrossPromotion();

        AdsFail_Off();

        // The IAP manager calls these to show and hide the loading overlay.
        Percent.Advertising.IapManager.Instance.loadingBlockOn = () => {
            InappLoding.SetActive(true);};

        Percent.Advertising.IapManager.Instance.loadingBlockOff= ()=> { InappLoding.SetActive(false);  }; 
    }

    public void Update()
    {
		//back touch
        if (Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape))
        {
            Quit_PopOn();
        }
    }

    public void AdjustScreenSize()
    {

        float Calc_Width = Screen.width;
        float Calc_Height = Screen.height;

        // Height over width, compared against 16:9 portrait. Example: 1080x2340 gives 2.1667 and
        // an excess of 0.3889, so the orthographic size becomes about 6.095, the top UI moves down
        // 0.7 units, and matchWidthOrHeight becomes about 0.50. Screens at 16:9 or wider keep the
        // defaults.
        float _calc_ratio = Calc_Height / Calc_Width;

        if (_calc_ratio > 1.77777f)
        {
            float _excess_ratio = _calc_ratio - 1.77777f;

            Camera.main.orthographicSize = 5 + _excess_ratio * 2.816f;
            
            for (int i = 0; i != TopUI.Length; ++i)
            {
                TopUI[i].transform.position -= new Vector3(0f, _excess_ratio * 1.8f, 0f);
                
            }

            UI_Canvas.GetComponent<CanvasScaler>().matchWidthOrHeight = _excess_ratio * 1.29f;
        }

        // Only one touch is read at a time.
        Input.multiTouchEnabled = false;


    }

    public void UpdateFillingText()
    {
        // Truncates the fill percent to two decimals instead of rounding: 45.678 becomes
        // floor(4567.8) = 4567, then "45.67%".
        Filling_Text.text = string.Format("{0:f2}", (Mathf.Floor(Data_Manager._Inst.UpdateFillArea * 100f) * 0.01f))+"%";
        UpdateLifeText();


        UpdateStageText();

        // Skipped once game over has started, so a fill after StartGameOver cannot also trigger a
        // level up; ContinueInGame repeats this check.
        if (!_bGameOver)
        {
            // Reaching SuccessArea freezes play, starts the fireworks and opens the level-up
            // popup; the level itself only advances in StartNextStage.
            if (Data_Manager._Inst.FillingArea >= Data_Manager._Inst.SuccessArea)
            {
                EffectSound._Inst.Effect_StageClear();
                StopAll();
                StartLevelUp_Effect();
                LevelUp_PopOn();
            }
        }
        
        
    }

    public void UpdateLifeText()
    {
        
        // Lives left are the cap minus the circles used so far.
        if (AddLifeCount)
        {
            LifeCount_Text.text = (Data_Manager._Inst.MaxCircle_Count - Data_Manager._Inst.UseCircle_Count).ToString();
        }
        else
        {
            LifeCount_Text.text = (Data_Manager._Inst.GeneralCircle_Count - Data_Manager._Inst.UseCircle_Count).ToString();
        }
    }

    public void UpdateStageText()
    {
        
        // D2 pads the level to two digits, so 3 shows as "03".
        Stage_Text.text = string.Format("{0:D2}", Data_Manager._Inst.Game_Level);
    }

    /// <summary>
    /// Data_Manager advances first, so the area, monster, color and text calls after it see the new
    /// level's data.
    /// </summary>
    public void LevleUp()
    {
        AddLifeCount = false;
        Data_Manager._Inst.LevelUp();
        Area_Ctr.GetComponent<Area_Ctr>().SetInit();
        Monster_Ctr.GetComponent<MonsterBall_Ctr>().SettingLevel();
        ChangeUIColor();
        UpdateStageText();
    }

    /// <summary>
    /// Resets a run by clearing the game-over and extra-life flags, resetting data, then refreshing
    /// colors and the area and monster controllers; it does not change the layer.
    /// </summary>
    public void SetInit()
    {
        _bGameOver = false;
        AddLifeCount = false;
        Data_Manager._Inst.SetInit();
        ChangeUIColor();
        Area_Ctr.GetComponent<Area_Ctr>().SetInit();
        Area_Ctr.GetComponent<Area_Ctr>().InitBigBallCount();
        Monster_Ctr.GetComponent<MonsterBall_Ctr>().SettingLevel();
    }

    /// <summary>
    /// Uses three Data_Manager colors; Lines needs at least two entries.
    /// </summary>
    public void ChangeUIColor()
    {
        TitleDiaImage.color = Data_Manager._Inst.UIColor;
        PlayBttn.color = Data_Manager._Inst.DarkColor;
        CenterBall_Image.color = Data_Manager._Inst.StageColor;

        Title_Text.color = Data_Manager._Inst.DarkColor;
        Filling_Text.color = Data_Manager._Inst.UIColor;

		for (int i = 0; i != Wave.Length; ++i)
		{
			Wave[i].color = Data_Manager._Inst.StageColor;
		}

		LifeBall.color = Data_Manager._Inst.UIColor;
		Lines[0].color = Data_Manager._Inst.UIColor;
		Lines[1].color = Data_Manager._Inst.UIColor;
		R_Wall.color = Data_Manager._Inst.DarkColor;
		L_Wall.color = Data_Manager._Inst.DarkColor;
    }

    public void ChangeBackStage(bool state)
    {

        // false plays the "StartWait" animation state, and true plays "Start".
        if (!state)
        {
            Back_Stage.Play("StartWait");
        }
        else
        {
            Back_Stage.Play("Start");
        }
    }

    #region Layer State

    public void SetLayerState(Layer_State state)
    {
        _BeforeLayer = _LayerState;
        _LayerState = state;

        ApplyLayerState();
    }


    public void ApplyLayerState()
    {
        // Only the entry at the current state's index is active; an index past the list end leaves
        // all of them hidden.
        for(int i = 0; i != UILayer_List.Count; ++i)
        {
            if(i == ((int)_LayerState))
            {
                UILayer_List[i].SetActive(true);
            }
            else
            {
                UILayer_List[i].SetActive(false);
            }
        }

        // Each case sets the in-game objects, play line and touch gate; every case except logo and
        // title also shows the banner.
        switch (_LayerState)
        {
            case Layer_State.Layer_Logo:
                InGame_Layer.SetActive(false);
                _bTouch = false;
                break;

			case Layer_State.Layer_Title:
				UpdateBestRecord();
				InGame_Layer.SetActive(false);  
                PlayLine.SetActive(true);
				_bTouch = false;

                UpdateGameMoney();
                SoundManager._Inst.Sound_Intro();

				break;

			case Layer_State.Layer_InGame:
				InGame_Layer.SetActive(true);
                PlayLine.SetActive(true);
				_bTouch = true;
                LoadBanner();
                break;

			case Layer_State.Layer_Shop:
                InGame_Layer.SetActive(false);
                PlayLine.SetActive(true);
                // The shop layer must hold BallShop, because it is taken from there.
                UILayer_List[(int)Layer_State.Layer_Shop].GetComponent<BallShop>().SetPage();
                _bTouch = false;
                UpdateGameMoney();
                LoadBanner();
                break;

			case Layer_State.Layer_Setting:
                InGame_Layer.SetActive(false);
                PlayLine.SetActive(true);
                _bTouch = false;
                LoadBanner();
                break;

			case Layer_State.Layer_Result:
                InGame_Layer.SetActive(false);
                // The result layer must hold Result_Layer. It is filled before the layer becomes visible.
                UILayer_List[(int)Layer_State.Layer_Result].GetComponent<Result_Layer>().Update_ResultLayer();
                PlayLine.SetActive(true);
				_bTouch = false;
                UpdateGameMoney();
                Area_Ctr.GetComponent<Area_Ctr>().BigBall_EffectOff();
                LoadBanner();
                break;

			case Layer_State.Layer_continue:
                InGame_Layer.SetActive(false);
                // The continue layer must hold Continue_Layer. It is set up before its countdown is started.
                UILayer_List[(int)Layer_State.Layer_continue].GetComponent<Continue_Layer>().SetContinue_Layer();
                // This is the only case that hides the play line; the logo case leaves it as it
                // was.
                PlayLine.SetActive(false);
                _bTouch = false;
                // The countdown flag is raised only after SetContinue_Layer has set the layer up.
                UILayer_List[(int)Layer_State.Layer_continue].GetComponent<Continue_Layer>()._bCountStart = true;
                Area_Ctr.GetComponent<Area_Ctr>().BigBall_EffectOff();
                LoadBanner();
                break;

		}
    }

    #endregion

    #region Button Function

    public void StopAll()
    {
        Area_Ctr.GetComponent<Area_Ctr>().StopAllCircle();
        Monster_Ctr.GetComponent<MonsterBall_Ctr>().StopAllBalls();
    }

    /// <summary>
    /// StopEffect runs StopAllCoroutines, which ends the firework loop and any other coroutine on
    /// this component, before the level advances and popups close.
    /// </summary>
    public void StartNextStage()
    {
        SoundManager._Inst.Sound_UIClick();
        StopEffect();
        LevleUp();
        LevelUp_PopOff();
		RateUS_PopOff();
        Area_Ctr.GetComponent<Area_Ctr>().AddBigBallCount();
    }

    public void LevelUp_PopOn()
    {
		// Offered only when reaching level 3, and RateUS_PopOn skips it once the player has rated.
		if (Data_Manager._Inst.Game_Level == 3)
		{
			RateUS_PopOn();
		}

        _bLevelUp = true;
        _bTouch = false;
        UpdateStageClear_Text();
        LevelUp_Pop.SetActive(true);
    }

    public void LevelUp_PopOff()
    {
        _bLevelUp = false;
        // Start calls this, so _bTouch ends up true after startup even though the title layer set
        // it false.
        _bTouch = true;
        LevelUp_Pop.SetActive(false);
    }

    public void StartInGame()
    {
        SoundManager._Inst.Sound_UIClick();
        SetLayerState(Layer_State.Layer_InGame);
        Monster_Ctr.GetComponent<MonsterBall_Ctr>().SettingLevel();
        // The tutorial shows on each play until Tutorial_Complate saves the flag; it turns touch
        // back off after the in-game layer turned it on.
        if (!Data_Manager._Inst.Tutorial)
        {
            Tutorial_PopOn();
        }
    }

    public void ContinueInGame()
    {
        _bGameOver = false;
        AddLifeCount = true;

        SetLayerState(Layer_State.Layer_InGame);
        // Marking Continue makes GameOver skip the continue offer for the rest of the run.
        Data_Manager._Inst.Continue = true;
        Monster_Ctr.GetComponent<MonsterBall_Ctr>().ContinueBalls();
        Area_Ctr.GetComponent<Area_Ctr>().ContinueCircle();
        UpdateLifeText();
        // UpdateFillingText skipped the clear check while _bGameOver was true, so a fill reached
        // just before game over is caught here.
        if (Data_Manager._Inst.FillingArea >= Data_Manager._Inst.SuccessArea)
        {
            EffectSound._Inst.Effect_StageClear();
            StopAll();
            StartLevelUp_Effect();
            LevelUp_PopOn();
        }
    }


    // pressed button Functions

    public void Setting_Lyaer()
    {
        SoundManager._Inst.Sound_UIClick();
        SetLayerState(Layer_State.Layer_Setting);
    }

    public void Result_Lyaer()
    {
        SetLayerState(Layer_State.Layer_Result);
    }

    public void Continue_Layer()
    {
        SetLayerState(Layer_State.Layer_continue);
    }

    public void Title_Layer()
    {   
        // The run is reset before the title is shown.
        SetInit();
        SetLayerState(Layer_State.Layer_Title);
    }

    public void Shop_Layer()
    {
        SoundManager._Inst.Sound_UIClick();
        SetLayerState(Layer_State.Layer_Shop);
    }

    public void RandomPick_PopOn()
    {
        _bTouch = false;
        RandomPick_Pop.SetActive(true);
        RandomPick_Pop.GetComponent<RandomPick>().RandomPickBall();
    }

    public void RandomPick_PopOff()
    {
        RandomPick_Pop.SetActive(false);
    }

    public void BallBuyEffect(int idx)
    {
        _bTouch = false;
        RandomPick_Pop.SetActive(true);
        // Reuses the random-pick popup to show the ball at this index.
        RandomPick_Pop.GetComponent<RandomPick>().BuyBallPick(idx);
    }

    //Ads Dia
    public void GetDia_PopOn()
    {
        GetDia_Pop.SetActive(true);
        DiaCtr.GetComponent<Diamond_Ctr>().CreateEffect();
    }

    public void GetDia_PopOff()
    {
        GetDia_Pop.SetActive(false);
    }

    public void Tutorial_PopOn()
    {
        Tutorial_Pop.SetActive(true);
        _bTouch = false;
    }

    
    public void Tutorial_PopOff()
    {
        Tutorial_Pop.SetActive(false);
    }

    public void Quit_PopOn()
    {
        Quit_Pop.SetActive(true);
    }

    public void Quit_PopOff()
    {
        SoundManager._Inst.Sound_UIClick();
        Quit_Pop.SetActive(false); 
    }

    public void Quit_Game()
    {

        Application.Quit();
    }

    public void AdsFail_On()
    {
        AdsFail.SetActive(true);
    }

    public void AdsFail_Off()
    {
        AdsFail.SetActive(false);
    }


	public void RateUS_PopOn()
	{
        // The popup is skipped for good once RateUs has been saved.
        if (!Data_Manager._Inst.RateUs) { 
		 RateUs_Pop.SetActive(true);
        }
	}

	public void RateUS_PopOff()
	{
		RateUs_Pop.SetActive(false);
	}

    #endregion

    //tutorial complate button

    public void Tutorial_Complate()
    {
        // Saving the flag keeps StartInGame from showing the tutorial again.
        Tutorial_PopOff();
        _bTouch = true;
        Data_Manager._Inst.Tutorial = true;
        Data_Manager._Inst.SaveTutorial();
    }

    public void UpdateStageClear_Text()
    {
        // Level 7 gives "LEVEL 07 CLEAR".
        StageClear_Text.text = "LEVEL "+string.Format("{0:D2}", Data_Manager._Inst.Game_Level) + " CLEAR";
    }

    // Replay Game
    public void ReStartGame()
    {
        SetInit();
        // Restart also resets the monster power bonus, which SetInit alone leaves as is.
        Monster_Ctr.GetComponent<MonsterBall_Ctr>().InitAddPower();
        StartInGame();
    }

    IEnumerator GamoverStart()
    {
        // Waits 0.8 seconds after the stop before choosing the next layer.
        yield return new WaitForSeconds(0.8f);

        GameOver();
    }

    public void GameOver()
    {
        // A continue is offered at most once per run, when fill is at least 50 or the level is at
        // least 3; for example, level 2 at 60 offers it, and level 1 at 30 goes to the result
        // screen with an interstitial.
        if ((Data_Manager._Inst.FillingArea >= 50 || Data_Manager._Inst.Game_Level >= 3) && !Data_Manager._Inst.Continue)
        {
            Continue_Layer();
        }
        else{            
            Result_Lyaer();
            Interstitial();
        }
        // Big-ball money is added on both branches.
        Data_Manager._Inst.AddMoney(Area_Ctr.GetComponent<Area_Ctr>().GetBigball);
    }

    public void StartGameOver()
    {
        SoundManager._Inst.Sound_GameOver();
        // The flag is set before StopAll, so fill updates from here on no longer trigger a stage
        // clear.
        _bGameOver = true;
        _bTouch = false;
        StopAll();
        StartCoroutine(GamoverStart());
    }

    //Firework
    public void StartLevelUp_Effect()
    {
        // Each particle gets a random color between the stage UI color and white.
        ParticleSystem.MinMaxGradient grad = new ParticleSystem.MinMaxGradient(Data_Manager._Inst.UIColor, Color.white );
        grad.mode = ParticleSystemGradientMode.RandomColor;

        for (int i = 0; i != LevelUp_Effect.Length; ++i)
        {
            ParticleSystem.MainModule main = LevelUp_Effect[i].main;
            main.startColor = grad;
        }
        StartCoroutine(DelayEffect_Start());
    }
    /// <summary>
    /// Loops until StopEffect, playing the effects in turn with a random gap of 0.2 to 1.1 seconds.
    /// </summary>
    IEnumerator DelayEffect_Start()
    {
        while (true)
        {
            yield return new WaitForSeconds(LevelUpEffect_Delay);
            SoundManager._Inst.Sound_Firework();
            LevelUp_Effect[LevelUpEffect_Idx].Play();
            LevelUpEffect_Idx++;
            if (LevelUpEffect_Idx >= LevelUp_Effect.Length)
            {
                LevelUpEffect_Idx = 0;
            }
            LevelUpEffect_Delay = UnityEngine.Random.Range(0.2f, 1.1f);
        }
    }

    public void StopEffect()
    {
        // The index and delay are reset so the next celebration starts at the first effect with no
        // wait.
        LevelUpEffect_Idx = 0;
        LevelUpEffect_Delay = 0;
        for (int i = 0; i != LevelUp_Effect.Length; ++i)
        {
            LevelUp_Effect[i].Stop();
        }
        StopAllCoroutines();
    }

    public void UpdateMainBallImage()
    {
        // The selected ball's sprite is pushed to the title, the result layer and the monster
        // balls.
        MainBallImage.sprite = Data_Manager._Inst.Ball_Image[Data_Manager._Inst.SelectBall_Idx];
        UILayer_List[(int)Layer_State.Layer_Result].GetComponent<Result_Layer>().UpdateMainBallImage();
        Monster_Ctr.GetComponent<MonsterBall_Ctr>().UpdateBallImage();
    }

    public void UpdateBestRecord()
    {
        BestRecord_Text.text = string.Format("{0:D2}", Data_Manager._Inst.GetBestRecord());
    }

    public void UpdateGameMoney()
    {
        for (int i = 0; i != GameMoney_Text.Length; ++i)
        {
            GameMoney_Text[i].text = Data_Manager._Inst.GetGameMoney().ToString();
        }
    }

    public void StartDiaEffect()
    {
        GetDia_Effect.GetComponent<ParticleSystem>().Play();

    }

    
    public void CrossPromotion()
    {
        //Crosspromotion
        Percent.CrossPromotion.addShowAdsToQueue();
        Percent.CrossPromotion.showPrivacyWindow(true);
   // The tracker is added here, so CrossPromotion must run before RequastINAP uses it; Start does
   // this.
   tracker=     this.gameObject.AddComponent<Percent.Event.PercentTracker>();
    }


    #region MoPub Functions

    public void RewardVideo()
    {
        MoPubAdManager.Instance.ShowRewardedVideo(() =>
        {

            Debug.Log("Video Result");
           
        // A continue reward takes priority and returns; its flag is cleared only after
        // ContinueInGame has run.
        if (Data_Manager._Inst.Ads_Continue)
        {
            ContinueInGame();
            Data_Manager._Inst.Ads_Continue = false;
            return;
        }

        if (Data_Manager._Inst.Ads_Dia)
        {
            GetDia_PopOn();
            Data_Manager._Inst.Ads_Dia = false;
        }
            

        });
    }


    public void StartContinueInGame()
    {

        ContinueInGame();
    }

    public void Interstitial()
    {
        // Skipped when NoAds is set; LoadBanner uses the same check.
        if (!Data_Manager._Inst.NoAds)
        {
            MoPubAdManager.Instance.ShowInterstitialAd();
        }
    }


    public void ReStoreBttn()
    {
        Percent.Advertising.IapManager.Instance.RestorePurchases();
        
    }

    public void ShowLeaderBoard()
    {

        ServiesManager._Inst.ShowLeaderBoard();
    }

    public void LoadBanner()
    {
        if (!Data_Manager._Inst.NoAds)
        {
            MoPubAdManager.Instance.ShowBanner();
        }
    }

    public void RequastINAP()
    {
        // On success the banner is hidden and the purchase is logged with a fixed price and
        // reported to the tracker.
        Percent.Advertising.IapManager.Instance.BuyProductID("filling_noads", (success) =>
        {
            if (success)
            {
                AllAdsOff();
                Dictionary<string, object> param = new Dictionary<string, object>();
                        param["packagename"] = "filling_noads";
                        FB.LogPurchase(2.99f, "USD", param);
                            tracker.triggerInAppPurchase("filling_noads");
            }
        });
    }

    public void NoAdsBttn_On()
    {
        NoAdsBttn.SetActive(true);
    }
    public void NoAdsBttn_Off()
    {
        NoAdsBttn.SetActive(false);
    }

    public void AllAdsOff()
    {
       MoPubAdManager.Instance.HideBanner();
    }

    #endregion

    #region Link

    public void LinkFacebook()
    {
        Application.OpenURL("https://www.facebook.com/examplestudio");
    }

    public void LinkRateUS()
    {
        Application.OpenURL("market://details?id=com.example.filling");
    }

	public void LinkRateUS_Pop()
	{
		// RateUs is saved before the store opens, so RateUS_PopOn stays hidden afterwards.
		Data_Manager._Inst.RateUs = true;
		Data_Manager._Inst.SaveRateUs();
		Application.OpenURL("market://details?id=com.example.filling");
	}
    #endregion
}
