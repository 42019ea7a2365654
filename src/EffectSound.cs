using UnityEngine;

/// <summary>
/// Singleton that plays effect clips through one AudioSource; each new clip cuts off the one
/// before, except the landing sound, which plays only when nothing is playing.
/// </summary>
public class EffectSound : MonoBehaviour {

	public static EffectSound _Inst;
	public AudioSource _Audio;
	public AudioClip[] _EffectSound;

	void Awake()
	{
		if (_Inst == null) {
			_Inst = this;
		}

		_Audio = GetComponent<AudioSource> ();
	}

	public void Effect_StageClear()
	{
		if (!Data_Manager._Inst.Sound)
			return;
		
		_Audio.clip = _EffectSound [0];
		_Audio.Play ();
	}

	public void Effect_Ingame_BigBall()
	{
		if (!Data_Manager._Inst.Sound)
			return;
		
		_Audio.clip = _EffectSound [1];
		_Audio.Play ();
	}

	public void Effect_Landing()
	{
		if (!Data_Manager._Inst.Sound)
			return;
		
		// The landing sound does not restart or replace a clip while something is already playing.
		if (!_Audio.isPlaying) {
			_Audio.clip = _EffectSound [2]; 
			_Audio.Play ();
		}
	}

	public void Effect_MuteOn()
	{
		_Audio.mute = true;
	}

	public void Effect_MuteOff()
	{
		_Audio.mute = false;
	}
}
