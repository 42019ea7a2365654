/*
 * Plays the diamond effect on arrival, then hides its own object.
 */
using UnityEngine;

public class GetDia : MonoBehaviour {

    public void ArrivalGoal()
    {
        Game_Manager._Inst.StartDiaEffect();
        this.gameObject.SetActive(false);
    }
}
