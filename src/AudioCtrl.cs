/*
 * Keeps one audio controller alive across scenes: a background-music source switched by the
 * AudioOn flag, and an event source that plays one-shot clips for ball events only while AudioOn
 * is true. Toggling swaps the sprite on a scene object named "AudioButton" and saves the state to
 * PlayerPrefs, so that object must exist in the active scene.
 */
using UnityEngine;


using UnityEngine.UI;



public class AudioCtrl : MonoBehaviour
	
{
	public static AudioCtrl instance;
	public AudioSource BG_audioSource;
	public AudioSource Event_audioSource;
	public bool AudioOn = true;

	
	public AudioClip WhenBallsMeet;
	public AudioClip WhenBallTabs;
	public AudioClip WhenBallsTouchesGreenLine;
	public AudioClip WhenBallsTouchesSidesAndDestroyed;
	
	public int RemoveAds;

	public Sprite music_on, music_off;
	
	void Start()
	
	{
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad (gameObject);	
		} else {

			// Destroy takes effect at the end of the frame, so a duplicate still runs the
			// RemoveAds check below.
			Destroy (gameObject);
		}
		
		if (RemoveAds == 1) {
			
			// Find returns null if no active object is named Chartboost, so a RemoveAds value of 1
			// needs that object present.
			GameObject.Find ("Chartboost").SetActive (false);
		}
	}

	// Update is called once per frame
	void Update () {
		
	}


	
	void playBGMusic()
	{
		if (AudioOn) {
			
			BG_audioSource.Play();

			GameObject.Find("AudioButton").GetComponent<Image>().sprite = music_on;

			PlayerPrefs.SetInt("musicSaveStae", 1);
			
		}
		
		if (!AudioOn)
		{
			BG_audioSource.Stop();

			GameObject.Find("AudioButton").GetComponent<Image>().sprite = music_off;

			PlayerPrefs.SetInt("musicSaveStae", 0);
		}
		
	}
	
	public void bg_music_off()
	{
		AudioOn = !AudioOn;
		
		playBGMusic();
		
	}

	public void ChangeAudioButtonSpriteWhenLevelChang()
	{

		Image theBGImage = GameObject.Find("AudioButton").GetComponent<Image>();

		if (!AudioOn)
		{
			theBGImage.sprite = music_off;
		}

		if (AudioOn)
		{
			theBGImage.sprite = music_on;
		}




	}



	public void PlayWhenBallsMeet()
	{
		if(AudioOn)
		{
			Event_audioSource.PlayOneShot(WhenBallsMeet);
		}
	}

	public void PlayWhenBallTabs()
	{
		if(AudioOn)
		{
			Event_audioSource.PlayOneShot(WhenBallTabs);
		}
	}

	public void PlayWhenBallsTouchesGreenLine()
	{
		if(AudioOn)
		{
			Event_audioSource.PlayOneShot(WhenBallsTouchesGreenLine);
		}
	}

	public void PlayWhenBallsTouchesSidesAndDestroyed()
	{
		if(AudioOn)
		{
			Event_audioSource.PlayOneShot(WhenBallsTouchesSidesAndDestroyed);
		}
	}

	/// <summary>
	/// Plays the same clip as PlayWhenBallsMeet.
	/// </summary>
	public void Play()
	{
		if(AudioOn)
		{
			Event_audioSource.PlayOneShot(WhenBallsMeet);
		}
	}

}
