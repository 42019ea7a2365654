using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Result screen: the level reached, the filled area and the best record, with the chosen skin.
/// </summary>
public class Result_Layer : MonoBehaviour {

	public Text Stage_Text;
	public Text FillArea_Text;
	public Text BestRecord_Text;
	public Image MainBall_Image;

	public void Update_ResultLayer()
	{
		Stage_Text.text = "LEVEL " + Data_Manager._Inst.Game_Level.ToString ();
		// Truncated to two decimals, as on the continue screen.
		FillArea_Text.text = string.Format ("{0:f2}", (Mathf.Floor (Data_Manager._Inst.FillingArea * 100) * 0.01f))+"%";
		BestRecord_Text.text = string.Format ("{0:D2}", Data_Manager._Inst.GetBestRecord ());
		Stage_Text.color = Data_Manager._Inst.UIColor;
		FillArea_Text.color = Data_Manager._Inst.UIColor;
		UpdateMainBallImage ();
	}

	public void UpdateMainBallImage()
	{
		MainBall_Image.sprite = Data_Manager._Inst.Ball_Image [Data_Manager._Inst.SelectBall_Idx];
	}
}
