using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Popup that shows a skin just won by the random pick or just bought in the shop.
/// </summary>
public class RandomPick : MonoBehaviour {

	public Image Ball_Image;
	public Text Ball_Name;

	/// <summary>
	/// The 100 coins are already taken by BallShop.RandomPick_Bttn; wins one skin not owned yet.
	/// </summary>
	public void RandomPickBall()
	{
		List<int> notOwned = new List<int> ();
		for (int i = 0; i != Data_Manager._Inst.MaxBallCount; i++) {
			if (!Data_Manager._Inst.GetBall_List [i])
				notOwned.Add (i);
		}
		if (notOwned.Count == 0)
			return;

		int idx = notOwned [Random.Range (0, notOwned.Count)];
		Data_Manager._Inst.GetBall_List [idx] = true;
		Data_Manager._Inst.SaveGetBalls ();
		BuyBallPick (idx);
	}

	public void BuyBallPick(int idx)
	{
		Ball_Image.sprite = Data_Manager._Inst.Ball_Image [idx];
		Ball_Name.text = Data_Manager._Inst.BallName_List [idx];
	}
}
