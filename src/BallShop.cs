/*
 * Drives the ball shop panel: UpdateBallInfo shows one ball's name, grade and either its equip
 * button or its price, and remembers that ball in SelectIdx and SelectPrice. BuyBall, EquipBall
 * and UpdateShopUI then act on those remembered values. Ball data, ownership and money live in
 * Data_Manager, while Game_Manager refreshes the main screen and switches layers. UpdateBallInfo
 * has to run before buying or equipping, because both read the remembered index.
 */
using UnityEngine;
using UnityEngine.UI;

public class BallShop : MonoBehaviour {

	public Text Ball_Name;
	public Text Ball_Grade;
	public Button SelectBttn;
	/// <summary>
	/// Index into the Data_Manager ball lists; UpdateBallInfo sets it, and EquipBall and BuyBall
	/// read it.
	/// </summary>
	public int SelectIdx;
	/// <summary>
	/// Zero for an owned ball; otherwise the parsed price, which is compared against money to
	/// colour and guard the buy button.
	/// </summary>
	public int SelectPrice;
	public GameObject Scroll;
	public GameObject Equip_Bttn;
	public GameObject Buy_Bttn;
	public Text Price_Text;
	public Color Available_Color;
	public Color DisAvailable_Color;
	// Use this for initialization
	public void Start () {

		Available_Color = Color.yellow;
		DisAvailable_Color = Color.gray;
	}

	/// <summary>
	/// The grade comes from index ranges: 0–14 use grade 0, 15–21 use grade 1, and 22 and above use
	/// grade 2. With the lists Data_Manager fills, index 18 shows UNIQUE.
	/// </summary>
	public void UpdateBallInfo(int idx)
	{
		SelectIdx = idx;
		Ball_Name.text = Data_Manager._Inst.BallName_List[SelectIdx];
		if (SelectIdx < 15) {
			Ball_Grade.text = Data_Manager._Inst.BallGrade_List [0];
			Ball_Grade.color = Data_Manager._Inst.GradeColor_List [0];
		} else if(SelectIdx >= 15 && SelectIdx < 22)
		{
			Ball_Grade.text = Data_Manager._Inst.BallGrade_List[1];
			Ball_Grade.color = Data_Manager._Inst.GradeColor_List[1];
		} else
		{
			Ball_Grade.text = Data_Manager._Inst.BallGrade_List[2];
			Ball_Grade.color = Data_Manager._Inst.GradeColor_List[2];
		}
			
		if (Data_Manager._Inst.GetBall_List[SelectIdx]) {
			Equip_Bttn.SetActive (true);
			Buy_Bttn.SetActive (false);
			SelectPrice = 0;
		} else {
			Equip_Bttn.SetActive (false);
			Buy_Bttn.SetActive (true);
			Price_Text.text = Data_Manager._Inst.BallPrice_List [SelectIdx];
			// The price line for this index must parse as an int; the displayed text and the
			// compared number both come from the same line.
			SelectPrice = int.Parse (Data_Manager._Inst.BallPrice_List [SelectIdx]);
			if (Data_Manager._Inst.GetGameMoney () >= SelectPrice) {
				Buy_Bttn.GetComponent<Image> ().color = Available_Color;
			} else
				Buy_Bttn.GetComponent<Image> ().color = DisAvailable_Color;					
		}

	}

	/// <summary>
	/// Recolours the buy button after money changes without reloading the ball info, using the
	/// price remembered by the last UpdateBallInfo.
	/// </summary>
	public void UpdateShopUI()
	{
		if (Data_Manager._Inst.GetGameMoney () >= SelectPrice) {
			Buy_Bttn.GetComponent<Image> ().color = Available_Color;
		} else
			Buy_Bttn.GetComponent<Image> ().color = DisAvailable_Color;
	}

/// <summary>
/// Equipping saves the selection, refreshes the main ball image and leaves through BackBttn, which
/// returns to the layer held in _BeforeLayer.
/// </summary>
public void EquipBall()
	{
		SoundManager._Inst.Sound_UIClick ();
		Data_Manager._Inst.SelectBall_Idx = SelectIdx;
		Data_Manager._Inst.SaveSelectBall ();
		Game_Manager._Inst.UpdateMainBallImage ();
		BackBttn ();
	}

	public void BackBttn()
	{
		SoundManager._Inst.Sound_UIClick ();
		Game_Manager._Inst.SetLayerState (Game_Manager._Inst._BeforeLayer);
	}

	/// <summary>
	/// A random pick costs 100 money; with less, nothing happens, not even the click sound.
	/// </summary>
	public void RandomPick_Bttn()
	{
		if (Data_Manager._Inst.GetGameMoney () < 100)
			return;
		
		Data_Manager._Inst.AddMoney (-100);
		Game_Manager._Inst.UpdateGameMoney ();
		SoundManager._Inst.Sound_UIClick ();
		Game_Manager._Inst.RandomPick_PopOn ();

	}

	public void AdsGetDia()
	{
		SoundManager._Inst.Sound_UIClick ();
		Data_Manager._Inst.Ads_Dia = true;
		Game_Manager._Inst.RewardVideo ();
	}

	public void SetPage()
	{
		Scroll.GetComponent<ScrollSnapRect> ()._lerp = false; 
		Scroll.GetComponent<ScrollSnapRect> ().SetPage (Data_Manager._Inst.SelectBall_Idx);
		 
	}

	/// <summary>
	/// Buying also equips: the ball is marked owned and saved, and the panel is refreshed so the
	/// equip button replaces the buy button. The ball is then saved as the selected one.
	/// </summary>
	public void BuyBall()
	{
		if (Data_Manager._Inst.GetGameMoney () < SelectPrice)
			return;

		SoundManager._Inst.Sound_UIClick ();
		Data_Manager._Inst.AddMoney (-SelectPrice);
		Data_Manager._Inst.GetBall_List [SelectIdx] = true;
		Data_Manager._Inst.SaveGetBalls ();
		Game_Manager._Inst.UpdateGameMoney ();
		// After the purchase SelectPrice becomes 0 here, because the index now counts as owned.
		UpdateBallInfo (SelectIdx);
		Game_Manager._Inst.BallBuyEffect (SelectIdx);
		Data_Manager._Inst.SelectBall_Idx = SelectIdx;
		Data_Manager._Inst.SaveSelectBall ();
		Game_Manager._Inst.UpdateMainBallImage ();
	}

}
