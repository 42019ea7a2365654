/*
 * Deactivates its own GameObject whenever EndAnimation is invoked.
 */
using UnityEngine;

public class BigBall_Effect : MonoBehaviour {

	public void EndAnimation()
	{
		gameObject.SetActive (false);
	}
}
