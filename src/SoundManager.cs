using UnityEngine;

/// <summary>
/// Plays the game's sounds, each on its AudioSource.
/// </summary>
public class SoundManager : MonoBehaviour {

	public AudioSource SniperGunSound;
	public AudioSource ReloadSound;

	public void Play_SniperGun_Sound ()
	{
		SniperGunSound.Play();
	}

	public void Play_Reload_Sound ()
	{
		ReloadSound.Play();
	}
}
