/*
 * Plays the game's sounds through one AudioSource. The menu clip replaces the source's own clip
 * and plays it, while every other sound is a one-shot layered over whatever is already playing.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
	public static SoundManager THIS;
	public AudioSource audioSource;
	public AudioClip clip_Menu;
	public AudioClip clip_Button;
	public AudioClip clip_ShowAnswer;
	public AudioClip clip_Answer_Correct;
	public AudioClip clip_Answer_Incorrect;
	public AudioClip clip_OutTime;
	/// <summary>
	/// One clip per step 0 to 15.
	/// </summary>
	public AudioClip[] clip_Questions;

	void Awake () {
		THIS = this;
	}

	public void Sound_Menu () {
		audioSource.clip = clip_Menu;
		audioSource.Play ();
	}

	public void Sound_Button () {
		audioSource.PlayOneShot (clip_Button);
	}

	public void Sound_ShowAnswer () {
		audioSource.PlayOneShot (clip_ShowAnswer);
	}

	public void Sound_Answer_Correct () {
		audioSource.PlayOneShot (clip_Answer_Correct);
	}

	public void Sound_Answer_Incorrect () {
		audioSource.PlayOneShot (clip_Answer_Incorrect);
	}

	public void Sound_OutTime () {
		audioSource.PlayOneShot (clip_OutTime);
	}

	/// <summary>
	/// step indexes clip_Questions directly, so it must be 0 to 15, or the call throws.
	/// </summary>
	public void Sound_Question (int step) {
		audioSource.PlayOneShot (clip_Questions [step]);
	}
}
