using UnityEngine;

public class SoundsHandler : MonoBehaviour {
	public static SoundsHandler Instance;

	public AudioSource _audioSource;
	/// <summary>
	/// One clip per effect, in the order of eEffectSoundSource.
	/// </summary>
	public AudioClip[] _effectClips;

	void Awake(){
		Instance = this;
	}

	/// <summary>
	/// Plays the effect only while the sound setting is on.
	/// </summary>
	public void OnPlayEffect(eEffectSoundSource _effect){
		if (StaticVariables.iSoundStatus == 1)
			_audioSource.PlayOneShot (_effectClips [(int)_effect]);
	}
}
