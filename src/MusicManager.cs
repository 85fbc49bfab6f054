using UnityEngine;

public class MusicManager : MonoBehaviour {

	public AudioSource mainMusic;
	public AudioSource winMusic;
	public AudioSource hitSFX;
	public AudioSource deathSFX;

	public void PlayMainMusic() {
		winMusic.Stop();
		mainMusic.Play();
	}

	public void PlayWinMusic() {
		mainMusic.Stop();
		winMusic.Play();
	}

	/// <summary>
	/// The harder the hit, the louder the sound: full volume from a strength of 20.
	/// </summary>
	public void PlayHitSFX(float strength) {
		hitSFX.volume = strength >= 20f ? 1f : strength / 20f;
		hitSFX.Play();
	}

	public void PlayDeathSFX() {
		deathSFX.Play();
	}
}
