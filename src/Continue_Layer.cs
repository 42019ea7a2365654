/*
 * Runs the continue screen. SetContinue_Layer fills in the level, the filled percentage and the
 * colours, and StartCount begins a five-second countdown that FixedUpdate ticks down. When the
 * countdown runs out, the result layer is shown. The player can instead continue through the ad
 * path or go straight to the results.
 */
using UnityEngine;
using UnityEngine.UI;

public class Continue_Layer : MonoBehaviour {

	public Text Stage_Text;
	public Text FillArea_Text;
	public Text Count_Text;
	public Image CountRound;
	public Image AdsBalls;
	float CountDown;
	public bool _bCountStart;

	void Start()
	{
		CountDown = 5.0f;
		SetContinue_Layer ();
	}
	public void SetContinue_Layer()
	{
		CountDown = 5.0f;
		Stage_Text.text = "LEVEL " + Data_Manager._Inst.Game_Level.ToString ();
		// Truncates rather than rounds to two decimals, so 66.789 shows as 66.78%.
		FillArea_Text.text = string.Format ("{0:f2}", (Mathf.Floor (Data_Manager._Inst.FillingArea * 100) * 0.01f))+"%";
		Stage_Text.color = Data_Manager._Inst.UIColor;
		FillArea_Text.color = Data_Manager._Inst.UIColor;
		AdsBalls.color = Data_Manager._Inst.DarkColor;
		Count_Text.text = "5"; 
		CountRound.fillAmount = 1.0f;

	}

	public void StartCount()
	{
		Count_Text.text = "5";
		CountDown = 5.0f; 
		_bCountStart = true;
	}

	void FixedUpdate()
	{
		if (_bCountStart) { 
			// Showing CountDown+1 truncated runs the digit from 5 down to 1: 4.3 shows 5 and 0.2
			// shows 1. Multiplying by 0.2 maps 5 seconds to a full ring.
			Count_Text.text = ((int)(CountDown+1)).ToString();
			CountDown = CountDown-Time.deltaTime;
			CountRound.fillAmount = CountDown * 0.2f;
			if (CountDown < 0) {
				_bCountStart = !_bCountStart;
				CountDown = 0; 
				Game_Manager._Inst.Result_Lyaer ();
			}
		}
	}

	/// <summary>
	/// With NoAds the continue is granted at once; otherwise Ads_Continue is raised before the
	/// reward video is requested.
	/// </summary>
	public void Ads_Continue_Game()
	{
		SoundManager._Inst.Sound_UIClick ();
		if (!Data_Manager._Inst.NoAds) {
			Data_Manager._Inst.Ads_Continue = true;
			Game_Manager._Inst.RewardVideo ();
		} else {
			Game_Manager._Inst.ContinueInGame ();
		}
	}

	public void Move_ResultLayer()
	{
		SoundManager._Inst.Sound_UIClick ();
		Game_Manager._Inst.Result_Lyaer ();
	}

}
