/*
 * Plays one-shot effects and a background loop for each season through the main camera's
 * AudioSource. clips and volumes are indexed by SoundIndex, seasonClips and seasonVolumes by
 * season, so each pair must line up.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	[HideInInspector]
	public AudioSource audioSource;
	[SerializeField]
	private AudioClip[] clips;
	[SerializeField]
	private AudioClip[] seasonClips;
	[SerializeField]
	private float[] volumes;
	[SerializeField]
	private float[] seasonVolumes;

	public void Init (){
		AudioListener.volume = 1;
	}

	public void LoadAudioSource (){
		// In the Preload scene the source stays unset, and PlayAudioClip does nothing until a
		// later scene binds it.
		if(!Managers.windowManager.levelName.Equals("Preload")){
			audioSource = Camera.main.gameObject.GetComponent<AudioSource>();
		}
	}

	public void PlayAudioClip (SoundIndex clipIndex){
		if(audioSource != null){
			audioSource.PlayOneShot(clips[(int)clipIndex], volumes[(int)clipIndex]);
		}
	}

	public void MainSound(bool play = true){
		// Fetches the source on demand, so this works even before LoadAudioSource has bound it.
		if(audioSource == null){
			audioSource = Camera.main.gameObject.GetComponent<AudioSource>();
		}
		audioSource.clip = seasonClips[(int)Managers.seasonManager.curSeason];
		audioSource.volume = seasonVolumes[(int)Managers.seasonManager.curSeason];
		if(!play){
			audioSource.Stop();
		} else {
			audioSource.Play();
		}
	}
}
