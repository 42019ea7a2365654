/*
 * Plays a reward effect with a pool of 50 diamond objects, created once in Awake and kept hidden.
 * Each run scatters them at random above the view, shows them one by one, then tweens them with
 * iTween to the Goal transform while adding 30 money. CreateEffect starts the sequence, and
 * MoveGoal and PopOff follow on Invoke timers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Diamond_Ctr : MonoBehaviour {

	public List<GameObject> Dia_List;
	public GameObject Diaprefeb;
	private GameObject _obj;
	private Vector3 RandomPos;
	public Transform Goal;

	void Awake()
	{
		Dia_List = new List<GameObject>();  
		for (int i = 0; i != 50; i++) {
			_obj = GameObject.Instantiate (Diaprefeb, Diaprefeb.transform.position, Quaternion.identity);
			Dia_List.Add (_obj);
			Dia_List [i].transform.SetParent (transform);
			Dia_List [i].transform.localScale = Vector3.one;
			// Spawn box: x between -2.6 and 2.7 and y between 15 and 21.2, in world units.
			RandomPos.x = Random.Range (-2.6f, 2.7f); 
			RandomPos.y = Random.Range (15f, 21.2f);
			Dia_List [i].transform.position = RandomPos;
			Dia_List [i].SetActive (false);
		}
	}

	public void SetRandomPosition()
	{
		for (int i = 0; i != Dia_List.Count; i++) {
			RandomPos.x = Random.Range (-2.6f, 2.7f); 
			RandomPos.y = Random.Range (15f, 21.2f);
			Dia_List [i].transform.position = RandomPos;
		}
	}

	public void CreateEffect()
	{
		SetRandomPosition ();
		SoundManager._Inst.Sound_Ads ();
		StartCoroutine (StartCreate ());
	}
	IEnumerator StartCreate()
	{
		// Each WaitForSeconds lasts at least one frame, so the 50 diamonds take at least 50 frames
		// to appear.
		for (int i = 0; i != Dia_List.Count;) {
			yield return new WaitForSeconds (0.005f);
			Dia_List [i].SetActive (true);
			i++;
		}

		StopAllCoroutines ();
		Invoke ("MoveGoal",0.5f);
	}

	public void MoveGoal()
	{
		for (int i = 0; i != Dia_List.Count; i++) {
			// Each diamond gets its own 0.5 to 0.8 second flight with an exponential ease-in, and
			// iTween sends ArrivalGoal to it when it arrives.
			float speed = Random.Range (0.5f, 0.8f);
			iTween.MoveTo (Dia_List [i].gameObject, iTween.Hash ("position", Goal.position, "time", speed, "easetype", iTween.EaseType.easeInExpo, "oncomplete", "ArrivalGoal"));
		}  
		// The 30 money is added once for the whole effect, not once per diamond.
		Data_Manager._Inst.AddMoney (30);
		Game_Manager._Inst.UpdateGameMoney ();
		// The 0.9 second delay outlasts the longest 0.8 second flight before the popup closes.
		Invoke ("PopOff", 0.9f);
	}

	public void SoundAds()
	{
		SoundManager._Inst.Sound_Ads ();
	}

	public void PopOff()
	{
		Game_Manager._Inst.GetDia_PopOff ();
		// The shop layer of UILayer_List must hold the BallShop.
		Game_Manager._Inst.UILayer_List [(int)Layer_State.Layer_Shop].GetComponent<BallShop> ().UpdateShopUI ();
	}

}
