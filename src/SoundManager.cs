/*
 * Mutes all audio through the global listener volume and plays named Resources clips on one
 * AudioSource, made on first use and kept across scene loads.
 */
using UnityEngine;

/// <summary>
/// Plays the game's music and effects on one AudioSource kept across scenes.
/// </summary>
public static class SoundManager {

	static AudioSource source;

	public static void ToggleSound() {
		GameConstants.soundsEnabled = !GameConstants.soundsEnabled;
		AudioListener.volume = GameConstants.soundsEnabled ? 1 : 0;
	}

	public static void Mute() {
		AudioListener.volume = 0;
	}

	public static void PlayMainScore() {
		Play("MainScore");
	}

	public static void PlayCrowd() {
		Play("Crowd");
	}

	static void Play(string clip) {
		// Unity's null check also recreates the source if its object was destroyed.
		if (!source) {
			GameObject go = new GameObject("SoundManager");
			Object.DontDestroyOnLoad(go);
			source = go.AddComponent<AudioSource>();
		}
		source.clip = Resources.Load<AudioClip>(clip);
		source.Play();
	}
}
