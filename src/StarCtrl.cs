using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Per level controller for the star timer, result panels, saving stars and loading scenes.
/// </summary>
public class StarCtrl : MonoBehaviour
{

	/// <summary>
	/// This is the singletone class adress
	/// </summary>
	public static StarCtrl instance;

	/// <summary>
	/// Three main images to display remaining stars
	/// </summary>
	public Image star01;

	public Image star02;
	public Image star03;

	/// <summary>
	/// Three main images to display stars in game over screen
	/// </summary>
	public Image star01GameOver;

	public Image star02GameOver;
	public Image star03GameOver;

	/// <summary>
	/// Sprite shown in place of a lost star
	/// </summary>
	public Sprite noStarSprite;

	/// <summary>
	/// This is the reference to the game failed object
	/// </summary>
	public GameObject GameFailedPannel;

	/// <summary>
	/// This is the reference to the stage clear pannel
	/// </summary>
	public GameObject StageClearPannel;

	/// <summary>
	/// This is the reference to the Heads up desply object
	/// </summary>
	public GameObject HeadsUpDesplay;

	/// <summary>
	/// Persentages which are used to chage stars - from main image
	/// REFERENCE:
	/// star01Persontage == 90
	/// star02Persontage == 80
	/// star03Persontage == 60
	/// </summary>
	public float star01Persontage;

	public float star02Persontage;
	public float star03Persontage;
	public int currentstars = 3;

	public int Score;

	/// <summary>
	/// This is a reference to Text compnent of Percentile value on top of HeadUpDesplay
	/// </summary>
	public Text PoinPersentText;

	/// <summary>
	/// Maximum points represent as a HP bar
	/// </summary>
	public float MaximumPoints;

	/// <summary>
	/// This is used POints and disply percentage
	/// </summary>
	public float usedpoints;
	bool Checking = true;

	public GameObject DrawingManager;

	public int PriviousRecord;
	int RemoveAds;

	public GameObject ShareButton, FriendHelpButton;

	public Color PannelColor;

	public int totalStar = 0;
	bool GameFinished;


	void Start ()
	{

		// These values override anything set in the Inspector.
		star01Persontage = 90;
		star02Persontage = 80;
		star03Persontage = 60;

	
		usedpoints = MaximumPoints;
	
		// Only the first instance registers; a second one keeps running but is never reached
		// through instance.
		if (instance == null) {

			instance = this;//Singlton of this script
		}

		/// <summary>
		/// Getting Previous Records - play prefs and stroing them 
		/// REMEMBER
		/// if there is no previous records -> set to zero
		/// </summary>
		PriviousRecord = PlayerPrefs.GetInt ("StarCollectedInTheScene" + SceneManager.GetActiveScene ().buildIndex);

		usedpoints = MaximumPoints;

		//setting up all images (percentages)
		star01.rectTransform.localPosition = new Vector3 (star01Persontage / 100 * 500 - 250, star01.rectTransform.localPosition.y, 0);
	
		// Stars 2 and 3 take the Y of star01 so all three line up.
		star02.rectTransform.localPosition = new Vector3 (star02Persontage / 100 * 500 - 250, star01.rectTransform.localPosition.y, 0);
	
		star03.rectTransform.localPosition = new Vector3 (star03Persontage / 100 * 500 - 250, star01.rectTransform.localPosition.y, 0);

		for (int i = 1; i <= 1000; i++) {
			
			totalStar = totalStar + PlayerPrefs.GetInt ("StarCollectedInTheScene" + i);
		}

		/// <summary>
		/// Whether the player has removed ads
		/// </summary>
		RemoveAds = PlayerPrefs.GetInt ("REMOVEADS");

	}

	/// <summary>
	/// While Checking, usedpoints drops by one per second, so MaximumPoints is the level time in
	/// seconds.
	/// </summary>
	void Update ()
	{
		if (Checking) {
			usedpoints = usedpoints - Time.deltaTime;
			float fractionLeft = usedpoints / MaximumPoints;

			healthBar.transform.localScale = new Vector3 (fractionLeft, 1, 1);

			PoinPersentText.text = (fractionLeft * 100).ToString ("0") + "%";

			// Checks run from highest to lowest threshold, so currentstars ends at the lowest
			// threshold passed; at 70% it is 1.
			if (fractionLeft * 100 < star01Persontage) {

				star01.sprite = noStarSprite;
				currentstars = 2;

			}
			if (fractionLeft * 100 < star02Persontage) {

				star02.sprite = noStarSprite;
				currentstars = 1;

			}
			if (fractionLeft * 100 < star03Persontage) {
			
				star03.sprite = noStarSprite;
				currentstars = 0;

			}
			// Stops the countdown once the bar goes below zero.
			if (fractionLeft * 100 < 0) {

				Checking = false;
			}

		}
	}

	public Image healthBar;
	public Text progressText;
	/// <summary>
	/// Safe to call more than once; GameFinished lets only the first win or fail take effect.
	/// </summary>
	public void StageClear ()
	{


		if (!GameFinished) {
			GameFinished = true;
			Checking = false;

			// Find only returns active objects, so already hidden panels are skipped.
			if (GameObject.Find ("HintPannel") != null) {
				GameObject.Find ("HintPannel").SetActive (false);
			}
			if (GameObject.Find ("ShoppingPannel") != null) {
				GameObject.Find ("ShoppingPannel").SetActive (false);
			}

			StartCoroutine (StartCoroutineOfStageCler ()); 
		}
	}

	IEnumerator StartCoroutineOfStageCler ()
	{
		// The delay lets the ball meeting play before the panel and ad appear.
		yield return new WaitForSeconds (1.5f);
		if (RemoveAds == 0) {
			AdmobAdsManager.instance.showinterstitialAd ();
		}

	
		StageClearPannel.SetActive (true);
		StageClearPannel.GetComponent<Image> ().color = new Color (0.875f, 0.7000472f, 0.3731618f, 1);

		HeadsUpDesplay.SetActive (false);

		ShareButton.SetActive (true);

		// Sprites are only replaced, so stars still earned keep their default images.
		if (currentstars == 0) {
		
			star01GameOver.sprite = noStarSprite;
			star02GameOver.sprite = noStarSprite;
			star03GameOver.sprite = noStarSprite;
		}
		if (currentstars == 1) {
		
			star02GameOver.sprite = noStarSprite;
			star03GameOver.sprite = noStarSprite;
		}
		if (currentstars == 2) {

			star03GameOver.sprite = noStarSprite;

		}

		// Stars are saved only when better than the saved record, so a replay never lowers a
		// level's stars.
		if (currentstars > PriviousRecord) {
			
			totalStar = totalStar + currentstars - PriviousRecord;
			PlayerPrefs.SetInt ("StarCollectedInTheScene" + SceneManager.GetActiveScene ().buildIndex, currentstars);
			
		}




	}

	public void LoadNextLevel ()
	{

		if (RemoveAds == 0) {
			AdmobAdsManager.instance.showinterstitialAd ();
		}

		CheckingStarsCollection ();



	}

	/// <summary>
	/// Every 25th scene ends a pack; moving on needs enough total stars, else the menu (scene 0)
	/// loads.
	/// </summary>
	public void CheckingStarsCollection ()
	{

		if (SceneManager.GetActiveScene ().buildIndex % 25 == 0) {

			if (SceneManager.GetActiveScene ().buildIndex / 25 == 1 && totalStar > 60) {

				StartCoroutine (loadAsyncronously (SceneManager.GetActiveScene ().buildIndex + 1));
			
			} else if (SceneManager.GetActiveScene ().buildIndex / 25 == 2 && totalStar > 120) {

				StartCoroutine (loadAsyncronously (SceneManager.GetActiveScene ().buildIndex + 1));

			} else if (SceneManager.GetActiveScene ().buildIndex / 25 == 3 && totalStar > 180) {
			
				StartCoroutine (loadAsyncronously (SceneManager.GetActiveScene ().buildIndex + 1));
			
			} else if (SceneManager.GetActiveScene ().buildIndex / 25 == 4 && totalStar > 240) {
			
				StartCoroutine (loadAsyncronously (SceneManager.GetActiveScene ().buildIndex + 1));
			
			} else if (SceneManager.GetActiveScene ().buildIndex / 25 == 5 && totalStar > 300) {
			
				StartCoroutine (loadAsyncronously (SceneManager.GetActiveScene ().buildIndex + 1));
			
			} else if (SceneManager.GetActiveScene ().buildIndex / 25 == 6 && totalStar > 360) {
			
				StartCoroutine (loadAsyncronously (SceneManager.GetActiveScene ().buildIndex + 1));
			
			} else if (SceneManager.GetActiveScene ().buildIndex / 25 == 7 && totalStar > 420) {
			
				StartCoroutine (loadAsyncronously (SceneManager.GetActiveScene ().buildIndex + 1));
			
			} else if (SceneManager.GetActiveScene ().buildIndex / 25 == 8 && totalStar > 480) {
			
				StartCoroutine (loadAsyncronously (SceneManager.GetActiveScene ().buildIndex + 1));
			
			} else if (SceneManager.GetActiveScene ().buildIndex / 25 == 9 && totalStar > 540) {
			
				StartCoroutine (loadAsyncronously (SceneManager.GetActiveScene ().buildIndex + 1));
			
			} else {
				StartCoroutine (loadAsyncronously (0));
			}
				
		} else {
			StartCoroutine (loadAsyncronously (SceneManager.GetActiveScene ().buildIndex + 1));
		}

	}

	/// <summary>
	/// Hides both result panels and shows progress until the new scene replaces this one.
	/// </summary>
	IEnumerator loadAsyncronously (int sceneindex)
	{

		AsyncOperation operation = SceneManager.LoadSceneAsync (sceneindex);
		StageClearPannel.SetActive (false);
		GameFailedPannel.SetActive (false);
		while (!operation.isDone) {

			// Load progress stops at 0.9 until activation, so dividing by 0.9 makes the display
			// reach 100%.
			float Progress = Mathf.Clamp01 (operation.progress / 0.9f);
			progressText.text = (int)(Progress * 100) + "%";
			yield return null;
		}
	}


	public void RestartLevel ()
	{
		if (RemoveAds == 0) {
			AdmobAdsManager.instance.showinterstitialAd ();
		}
		StartCoroutine (loadAsyncronously (SceneManager.GetActiveScene ().buildIndex));
	}

	public void LoadMenu ()
	{
		if (RemoveAds == 0) {
			AdmobAdsManager.instance.showinterstitialAd ();
		}

		StartCoroutine (loadAsyncronously (0));


	}

	/// <summary>
	/// When the game is over. (ball touches the ground or side)
	/// </summary>
	public void GameFailedPannelCalled ()
	{
		if (!GameFinished) {
			GameFinished = true;
			Checking = false;

			if (GameObject.Find ("HintPannel") != null) {
				GameObject.Find ("HintPannel").SetActive (false);
			}

			if (GameObject.Find ("ShoppingPannel") != null) {
				GameObject.Find ("ShoppingPannel").SetActive (false);
			}

			StartCoroutine (GameFailedCalledWithWait ());
			FriendHelpButton.SetActive (true);
			HeadsUpDesplay.SetActive (false);
		}
	}

	IEnumerator GameFailedCalledWithWait ()
	{
		yield return new WaitForSeconds (0.5f);
		if (RemoveAds == 0) {
			AdmobAdsManager.instance.showinterstitialAd ();
		}

		GameFailedPannel.SetActive (true);
		GameFailedPannel.GetComponent<Image> ().color = new Color (0.875f, 0.7000472f, 0.3731618f, 1);

	
	}
}
