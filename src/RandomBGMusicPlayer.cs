/*
 * On Awake, plays one randomly chosen clip from audioClips, or logs a message if the array is
 * empty.
 */
using UnityEngine;

[RequireComponent (typeof (AudioSource))]
class RandomBGMusicPlayer : MonoBehaviour {
		
	AudioSource m_audioSource;
	public AudioClip[] audioClips;
	
	void Awake () {
		
		m_audioSource = GetComponent <AudioSource> ();
		
		System.Random rand = new System.Random();
		
		if (audioClips.Length > 0) {
			// The exclusive upper bound keeps the index within range.
			m_audioSource.clip = audioClips[rand.Next (0,audioClips.Length)];
			m_audioSource.Play ();
		} else {
			ExtendedUnityEngine.XDebug.LogRed("AudioClips Null for BGMusicPlayer", "******");
		}
	}
}
