/*
 * Holds the game's shared state as a singleton: money, best record, owned and selected balls,
 * sound and ad settings, level, fill progress and stage colours. Awake resets the defaults and
 * creates the lists. Start loads saved values from PlayerPrefs, then fills the grade names, grade
 * colours, ball names and prices. Other scripts read and change the fields directly, and each Save
 * method writes its keys back to PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;
using System.Collections.Generic;


public class Data_Manager : MonoBehaviour {


	/// <summary>
	/// Set by the first instance to wake; later instances leave it unchanged.
	/// </summary>
	public static Data_Manager _Inst;
	public int MaxCircle_Count = 25;
	public int GeneralCircle_Count = 20;
	public int MaxMonsterBall_Count = 10;

	public List<Sprite> Ball_Image;
	public List<string> BallName_List;
	public List<string> BallGrade_List;
	public List<Color>	GradeColor_List;
	/// <summary>
	/// One entry per ball, filled by LoadGetBalls; indices 0 and 1 are always owned.
	/// </summary>
	public List<bool> GetBall_List;
	public List<string> BallPrice_List;

	public SpriteRenderer Touch_Area;

	string ReadBallName;
	string ReadBallPrice;
	int GameMoney;
	int Bestrecord;
	public int GetMoney;
	public int MaxBallCount;
	public int SelectBall_Idx;
	public int UseCircle_Count;
	public int UseMonsterBall_Count;
	public int SuccessArea;
	/// <summary>
	/// Area of the touch area's bounds in world units, used as the base for the fill percentages.
	/// </summary>
	public float AllArea;
	/// <summary>
	/// The committed fill percentage of the level; UpdateFillArea holds the preview that includes
	/// the circle being grown.
	/// </summary>
	public float FillingArea;
	public float UpdateFillArea;
	public float StageColor_H;
	/// <summary>
	/// The percentage the current circle adds, kept until CheckBigBall clears it.
	/// </summary>
	public float Extend;
	public bool Continue;
	public bool Tutorial;
	public bool RateUs;
	public int  Game_Level;
	public Color StageColor;
	public Color UIColor;
	public Color DarkColor;
	public bool Sound;

	public TextAsset BallName;
	public TextAsset BallPrice;



	public bool NoAds;
	public bool Ads_Continue;
	public bool Ads_Dia;


	public int GetGameMoney()
	{
		return GameMoney;
	}

	public void AddGameMoney(int money)
	{  
		GameMoney = GameMoney + money; 
	}

	public int GetBestRecord()
	{
		return Bestrecord;
	}

	public void SetBestRecord(int record)
	{
		Bestrecord = record;
	}


	void Awake()
	{
		if (_Inst == null) {
			_Inst = this;
		}
		SelectBall_Idx = 0;
		MaxCircle_Count = 25;
		GeneralCircle_Count = 20;
		MaxMonsterBall_Count = 10;
		Game_Level = 1;
		SuccessArea = 66;
		UseMonsterBall_Count = Game_Level+1;
		ColorRandomStart ();

		Sound = true;

	 	BallName_List = new List<string>();
		BallGrade_List = new List<string>();
		GradeColor_List = new List<Color>(); 
		GetBall_List = new List<bool> ();
		BallPrice_List = new List<string>();

		Bestrecord = 1;
		MaxBallCount = 26;

		RateUs = false;
 
	}

	// Use this for initialization
	void Start () {
		// LoadData must come after Awake, because LoadGetBalls appends to the list Awake creates.
		// Several of the loads also call Game_Manager to refresh its display.
		LoadData ();
		AllArea = Touch_Area.bounds.size.x*Touch_Area.bounds.size.y;

		BallGrade_List.Add("NORMAL");
		BallGrade_List.Add("UNIQUE");
		BallGrade_List.Add("LEGEND");

		GradeColor_List.Add (new Color32(93,193,250,255));
		GradeColor_List.Add (new Color32(243,188,65,255));
		GradeColor_List.Add (new Color32(202,43,29,255));

		SetBallName ();
		SetBallPrice ();


	}

	// Update is called once per frame
	public void Update () {

	}

	/// <summary>
	/// The amount, positive or negative, is stored in GetMoney, added to the balance and saved at
	/// once.
	/// </summary>
	public void AddMoney(int money)
	{
		GetMoney = money;
		AddGameMoney (GetMoney);
		SaveGameMoney ();
	}

	/// <summary>
	/// Converts a circle radius into a percentage of AllArea. The area πr² is first floored to two
	/// decimals: radius 1 gives 3.14, which on an AllArea of 50 adds 6.28 percent to the preview.
	/// </summary>
	public void UpdataArea(float Radius)
	{
		Extend = Radius * Radius*Mathf.PI;
		Extend = Mathf.Floor (Extend * 100) * 0.01f;
		Extend = Extend * 100 / AllArea;
		UpdateFillArea = FillingArea + Extend;

		Game_Manager._Inst.UpdateFillingText ();
	}

	public void UpdateFillingArea(float Radius)
	{
		FillingArea = UpdateFillArea;
		UseCircle_Count++;
		Game_Manager._Inst.UpdateFillingText ();
	}

	/// <summary>
	/// A circle worth 20 percent or more of the area triggers the big-ball effect. Extend is reset
	/// either way, so each circle is checked once.
	/// </summary>
	public void CheckBigBall()
	{
		if (Extend >= 20) {
			Game_Manager._Inst.Area_Ctr.GetComponent<Area_Ctr> ().BigBall_EffectOn ();
		}
		Extend = 0;
	}

	public void LevelUp()
	{

		ColorRandomStart ();
		Game_Level++;
		// Runs after the increment, so the stored record is the number of levels cleared: reaching
		// level 5 records 4.
		CheckBestRecord ();
		// Monster balls grow with the level and are capped at MaxMonsterBall_Count; level 12 would
		// give 13, which is held at 10.
		UseMonsterBall_Count = Game_Level + 1;
		if (UseMonsterBall_Count >= MaxMonsterBall_Count)
			UseMonsterBall_Count = MaxMonsterBall_Count;

		CheckMonsterBallInstace ();
		UseCircle_Count = 0;
		FillingArea = 0;
		UpdateFillArea = 0;
		Game_Manager._Inst.UpdateFillingText ();
	}

	public void CheckBestRecord()
	{
		if (Game_Level - 1 > Bestrecord) {
			Bestrecord = Game_Level - 1;
		}
		SaveBestRecord ();
		ServiesManager._Inst.UpdateLeaderboardScore ();
	}


	public void SetInit()
	{
		Game_Level = 1;
		UseMonsterBall_Count = Game_Level + 1;
		StageColor_H = 0; 
		UseCircle_Count = 0;
		FillingArea = 0;
		UpdateFillArea = 0;
		Continue = false;
		ColorRandomStart ();
		GetMoney = 0;
		Game_Manager._Inst.UpdateFillingText ();
	}

	public  void ColorRandomStart()
	{
		// The int overload of Random.Range excludes its maximum, so the step is 0 to 18 and the
		// hue is a multiple of 0.056; step 5 gives hue 0.28. The three colours share that hue and
		// differ only in saturation or brightness.
		float HueStep = Random.Range (0, 19);
		StageColor_H = HueStep*0.056f;
		StageColor = Color.HSVToRGB (StageColor_H, 0.8f, 1f);
		UIColor = Color.HSVToRGB (StageColor_H, 1.0f, 1.0f);
		DarkColor = Color.HSVToRGB (StageColor_H, 1.0f, 0.7f); 
	}

	/// <summary>
	/// Advances the hue by one step and wraps to 0 once it passes 0.94.
	/// </summary>
	public  void LevelUpColor()
	{
		StageColor_H+=0.056f ;
		if (StageColor_H > 0.94f)
			StageColor_H = 0;

		StageColor = Color.HSVToRGB (StageColor_H, 0.8f, 1f);
		UIColor = Color.HSVToRGB (StageColor_H, 1.0f, 1.0f);
		DarkColor = Color.HSVToRGB (StageColor_H, 1.0f, 0.7f);
	}

	public void CheckMonsterBallInstace()
	{
	}

	public void SetBallName()
	{
		ReadBallName = BallName.text;
		// Splits the text asset on newline characters into one entry per line, so the line order
		// must match the ball index order.
		BallName_List.AddRange (ReadBallName.Split ("\n" [0]));

	}

	public void SetBallPrice()
	{
		ReadBallPrice = BallPrice.text;
		// Prices are kept as text, one per line in ball index order; BallShop parses them when it
		// shows them.
		BallPrice_List.AddRange (ReadBallPrice.Split ("\n" [0]));
	}

	public void LoadData()
	{
		LoadAds ();
		LoadBestRecord ();
		LoadGameMoney ();
		LoadSelectBall ();
		LoadSound ();
		LoadGetBalls ();
		LoadTutorial ();
		LoadRateUs ();
	}

	public void SaveRateUs()
	{
		if (RateUs)
			PlayerPrefs.SetInt ("RateUs", 1);
		else
			PlayerPrefs.SetInt ("RateUs", 0);
	}

	public void LoadRateUs()
	{
		if (PlayerPrefs.GetInt ("RateUs", 0) == 1)
			RateUs = true; 

	}

	public void SaveAds()
	{
		if (NoAds) {
			PlayerPrefs.SetInt ("NoAds", 1);
		} else {
			PlayerPrefs.SetInt ("NoAds", 0);
		}
	}

	/// <summary>
	/// A missing key counts as ads enabled, and the matching Game_Manager button is switched on or
	/// off to match.
	/// </summary>
	public void LoadAds()
	{
		if (PlayerPrefs.GetInt ("NoAds", 0) == 0) {
			NoAds = false;
			Game_Manager._Inst.NoAdsBttn_On ();
		} else {
			NoAds = true;
			Game_Manager._Inst.NoAdsBttn_Off ();
		}
	}

	public void SaveTutorial()
	{
		if (Tutorial) {
			PlayerPrefs.SetInt ("Tutorial", 1);
		} else {
			PlayerPrefs.SetInt ("Tutorial", 0);
		}
	}

	public void LoadTutorial()
	{
		if (PlayerPrefs.GetInt ("Tutorial", 0) == 0) {
			Tutorial = false; 
		} else {
			Tutorial = true;
		}
	}

	public void SaveBestRecord()
	{
		PlayerPrefs.SetInt ("BestRecord", Bestrecord);
	}

	public void LoadBestRecord()
	{
		// A missing key and a stored 1 both leave Bestrecord at the 1 set in Awake.
		if (PlayerPrefs.GetInt ("BestRecord", 1) != 1) {
			Bestrecord = PlayerPrefs.GetInt ("BestRecord");
		}
		Game_Manager._Inst.UpdateBestRecord ();

	}

	public void SaveGameMoney()
	{
		PlayerPrefs.SetInt ("GameMoney", GameMoney); 
	}

	public void LoadGameMoney()
	{
		// A missing or zero value leaves GameMoney at its default of zero.
		if (PlayerPrefs.GetInt ("GameMoney", 0) != 0) {
			GameMoney = PlayerPrefs.GetInt ("GameMoney");
		}
		Game_Manager._Inst.UpdateGameMoney ();
	}

	public void SaveSelectBall()
	{
		PlayerPrefs.SetInt ("SelectBall", SelectBall_Idx);
	}

	public void LoadSelectBall()
	{
		// Likewise, a missing or zero index keeps the 0 set in Awake.
		if (PlayerPrefs.GetInt ("SelectBall", 0) != 0) {
			SelectBall_Idx = PlayerPrefs.GetInt ("SelectBall");
		}
		Game_Manager._Inst.UpdateMainBallImage ();
	}

	/// <summary>
	/// The stored value is inverted: 1 means muted (Sound false) and 0 means sound on, and
	/// LoadSound reads it the same way.
	/// </summary>
	public void SaveSound()
	{
		if (!Sound) { 
			PlayerPrefs.SetInt ("Sound", 1);
			SoundManager._Inst.Sound_MuteOn ();
			EffectSound._Inst.Effect_MuteOn ();
		} else { 
			PlayerPrefs.SetInt ("Sound", 0);
			SoundManager._Inst.Sound_MuteOff ();
			EffectSound._Inst.Effect_MuteOff ();
		}
	}

	public void LoadSound()
	{
		if (PlayerPrefs.GetInt ("Sound",0) == 1) {
			Sound = false;
			SoundManager._Inst.Sound_MuteOn ();
			EffectSound._Inst.Effect_MuteOn ();
		} else {
			Sound = true;
			SoundManager._Inst.Sound_MuteOff ();
			EffectSound._Inst.Effect_MuteOff ();
		}

	}

	public void SaveGetBalls()
	{


		// GetBall_List must hold at least MaxBallCount entries, since every slot from 0 to 25 is
		// indexed.
		for (int i = 0; i != MaxBallCount; i++) {
			string ballname = "GetBall";	
			ballname += i.ToString ();
			// The first two slots are always saved as owned.
			if (i == 0 || i == 1) {
				PlayerPrefs.SetInt (ballname, 1);
			}
			else if (GetBall_List [i]) {
				PlayerPrefs.SetInt (ballname, 1);
			} else {  
					PlayerPrefs.SetInt (ballname, 0); 
			}
		}
	}

	public void LoadGetBalls()
	{
		// Appends MaxBallCount entries on each call, so it runs once per list; a second call
		// leaves the list twice as long.
		for (int i = 0; i != MaxBallCount; i++)
			GetBall_List.Add (false);
		
		GetBall_List [0] = true; 
		GetBall_List [1] = true;

		// Slots from 2 upward take their saved flag, and a missing key counts as not owned.
		for (int i = 2; i != MaxBallCount; i++) {
			string ballname = "GetBall";	
			ballname += i.ToString ();
			if (PlayerPrefs.GetInt(ballname, 0) != 0) {
				GetBall_List [i] = true;
			}else
				GetBall_List [i] = false;
	
		}
	}
}
