/*
 * Keeps one audio controller alive across scene loads and uses it to start and stop the game's
 * sound sources. Every play method returns early while the GameManager mute flag is set. Mute
 * stops the music, police, coin and explosion sources and sets that flag. UnMute clears the flag
 * and restarts the theme music.
 */
using UnityEngine;

public class AudioController : MonoBehaviour {

	public AudioSource gameMusic;
	public AudioSource policeSound;
	public AudioSource coinSound;
	public AudioSource explosionSound;
	public AudioSource collideSound;
	public AudioSource cllectSound;

	/// <summary>
	/// Flipped on every playCoin call before the check, so only every other call plays. Starting
	/// from true, the first call flips it to false and plays, and the second flips it to true and
	/// stays silent.
	/// </summary>
	private bool coinMute = true;

	public static AudioController Instance;

	public void Awake ()
	{
		// The first instance to wake becomes the shared Instance. Any later copy removes this
		// component and returns before DontDestroyOnLoad, so only the first instance persists
		// across scenes.
		if (Instance == null) 
			Instance = this;
		else {
			Destroy(this);
			return;
		}		
		DontDestroyOnLoad (this);
	}

	//--------------------
	// Mute On/Off
	
	public void Mute(){
		gameMusic.Stop ();
		policeSound.Stop ();
		coinSound.Stop ();
		explosionSound.Stop ();
		
		GameManager.Instance.isMute = true;
	}

	public void UnMute(){
		GameManager.Instance.isMute = false;
		PlayTheme();
	}

	//-----------------
	// Play Sounds

	public void PlayTheme()
	{	
		if (GameManager.Instance.isMute) {
			return;		
		}
		if(
			!gameMusic.isPlaying)
		{	
			gameMusic.Play();
		}
	}
	
	public void playPolice()
	{	
		if (GameManager.Instance.isMute) {
			return;		
		}
		if(!policeSound.isPlaying)
		{	
			policeSound.Play();			
		}
	}
	
	public void stopPolice()
	{	
		policeSound.Stop();
	}
	
	public void playCoin()
	{	
		coinMute = !coinMute;
		// The mute checks in the play methods read GameManager.Instance, so GameManager must be
		// usable before any sound is requested.
		if (GameManager.Instance.isMute || coinMute) {
			return;		
		}
		coinSound.Play ();
	}
	
	public void playCollide()
	{	
		if (GameManager.Instance.isMute) {
			return;		
		}
		if(!collideSound.isPlaying)
		{	
			collideSound.Play();
		}
	}
	
	public void playExplosion()
	{	
		if (GameManager.Instance.isMute) {
			return;		
		}
		explosionSound.Play ();
	}

	public void playCollect()
	{	
		if (GameManager.Instance.isMute) {
			return;		
		}
		if(!cllectSound.isPlaying)
		{	
			cllectSound.Play();
		}
	}
}
