using UnityEngine;

/// <summary>
/// Singleton for the music and the interface sounds; the circle's growing sound rises in pitch
/// while it grows. Nothing plays while Data_Manager._Inst.Sound is off.
/// </summary>
public class SoundManager : MonoBehaviour {

	public static SoundManager _Inst;
	public AudioSource BGM_Audio;
	public AudioSource UI_Audio;
	public AudioSource Create_Audio;

	public AudioClip Intro_Clip;
	public AudioClip UIClick_Clip;
	public AudioClip Create_Clip;
	public AudioClip GameOver_Clip;
	public AudioClip Firework_Clip;
	public AudioClip Ads_Clip;

	void Awake()
	{
		if (_Inst == null) {
			_Inst = this;
		}
	}

	void PlayUI(AudioClip clip)
	{
		if (!Data_Manager._Inst.Sound)
			return;

		UI_Audio.clip = clip;
		UI_Audio.Play ();
	}

	public void Sound_Intro()
	{
		if (!Data_Manager._Inst.Sound || (BGM_Audio.isPlaying && BGM_Audio.clip == Intro_Clip))
			return;

		BGM_Audio.clip = Intro_Clip;
		BGM_Audio.loop = true;
		BGM_Audio.Play ();
	}

	public void Sound_UIClick()
	{
		PlayUI (UIClick_Clip);
	}

	public void Sound_CreateStart()
	{
		if (!Data_Manager._Inst.Sound)
			return;

		Create_Audio.clip = Create_Clip;
		Create_Audio.pitch = 1.0f;
		Create_Audio.Play ();
	}

	public void Sound_CreateLoop()
	{
		// Each physics step of growth raises the pitch a little.
		Create_Audio.pitch += 0.005f;
	}

	public void ReturnPitch()
	{
		Create_Audio.pitch = 1.0f;
	}

	public void Sound_Stop()
	{
		Create_Audio.Stop ();
	}

	public void Sound_GameOver()
	{
		Create_Audio.Stop ();
		PlayUI (GameOver_Clip);
	}

	public void Sound_Firework()
	{
		PlayUI (Firework_Clip);
	}

	public void Sound_Ads()
	{
		PlayUI (Ads_Clip);
	}

	public void Sound_MuteOn()
	{
		BGM_Audio.mute = true;
		UI_Audio.mute = true;
		Create_Audio.mute = true;
	}

	public void Sound_MuteOff()
	{
		BGM_Audio.mute = false;
		UI_Audio.mute = false;
		Create_Audio.mute = false;
	}

	/// <summary>
	/// The settings screen's sound button: flips the sound and saves it.
	/// </summary>
	public void Sound_Bttn()
	{
		Data_Manager._Inst.Sound = !Data_Manager._Inst.Sound;
		Data_Manager._Inst.SaveSound ();
		Sound_UIClick ();
	}
}
