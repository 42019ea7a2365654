using UnityEngine;

/// <summary>
/// Singleton for the platform's game services: signs the player in and keeps the best record on
/// the leaderboard.
/// </summary>
public class ServiesManager : MonoBehaviour {

	public static ServiesManager _Inst;
	public string Leaderboard_ID;

	void Awake()
	{
		if (_Inst == null) {
			_Inst = this;
		}
	}

	void Start()
	{
		Social.localUser.Authenticate ((bool success) => {
			Debug.Log ("Game services sign-in: " + success);
		});
	}

	public void UpdateLeaderboardScore()
	{
		if (!Social.localUser.authenticated)
			return;

		Social.ReportScore (Data_Manager._Inst.GetBestRecord (), Leaderboard_ID, (bool success) => {
			Debug.Log ("Leaderboard report: " + success);
		});
	}

	public void ShowLeaderBoard()
	{
		Social.ShowLeaderboardUI ();
	}
}
