/*
 * Plays menu music and game sound effects from one object reachable through the static Instance.
 * Start sorts the object's AudioSources: a source with no clip assigned becomes the effects source
 * and one with a clip becomes the music source, so the inspector setup decides the roles. The
 * magnet sound is a one-shot start clip followed by a looping clip.
 */
using UnityEngine;
using System.Collections;

public class SoundManager : MonoBehaviour {

	public static SoundManager Instance = null;
	private AudioSource soundEffectAudio;
	private AudioSource backgroundMusic;
	private bool magnetSoundPlaying = false;
	private bool magnetSoundCanceled = false;

	public AudioClip titleTheme;

	public AudioClip plop;

	public AudioClip magnetBegin;
	public AudioClip magnetLoop;
	public AudioClip magnetStrong;

	public bool isMenu;

	void Start () {
		if (Instance == null) {
			Instance = this;
		} else if (Instance != this) {
			Destroy(this.gameObject);
		}
		//Get all AudioSources
		AudioSource[] audioSources = GetComponents<AudioSource> ();
		foreach (AudioSource audioSource in audioSources) {
			if(audioSource.clip == null){
				soundEffectAudio = audioSource;
			} else {
				backgroundMusic = audioSource;
			}
		}
		if (isMenu) {
			backgroundMusic.clip = titleTheme;
			backgroundMusic.Play ();
		}
	}

	public void PlayMagnetSound(){
		magnetSoundCanceled = false;
		StartCoroutine (MagnetSoundLoop ());
	}

	public void PlayMagnetStrong(){
		soundEffectAudio.PlayOneShot (magnetStrong);
	}

	public void StopMagnetSound(){
		if (magnetSoundPlaying) {
			soundEffectAudio.Stop ();
			magnetSoundPlaying = false;
			magnetSoundCanceled = true;
		}
	}

	public void PlayPickupPlop(){
		soundEffectAudio.PlayOneShot(plop);
	}

	IEnumerator MagnetSoundLoop(){
		magnetSoundPlaying = true;
		soundEffectAudio.PlayOneShot (magnetBegin);
		yield return new WaitForSeconds(magnetBegin.length);
		// PlayMagnetSound clears magnetSoundCanceled, and a stop requested during the start clip
		// sets it again, so the coroutine ends here instead of starting the loop.
		if (magnetSoundCanceled) {
			yield break;
		}
		soundEffectAudio.clip = magnetLoop;
		soundEffectAudio.Play();
		soundEffectAudio.loop = true;
	}
		

}
