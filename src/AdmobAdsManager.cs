using UnityEngine;
using System.Collections;
using GoogleMobileAds.Api;

public class AdmobAdsManager : MonoBehaviour
{

	//Assign this script to an empty gameObject in your first scene(usually its the main menu scene) and change the string in the inspector.

	public static AdmobAdsManager instance;
	
	public string AppId;
	public string InterstitialAdId;
	public string RewadedVideoAdsId;
	public string BannerAdsId;

	private InterstitialAd myInterstitialAd;
	private RewardBasedVideoAd rewardBasedVideo;
	private BannerView MyBannerView;

	private Coroutine showBannerRoutine;

	private int RemoveAds;
	
	public int AdsCounter = 1;

	// Use this for initialization
	void Start()
	{
		// Only the first copy becomes instance and is kept across scenes, but every copy still runs
		// the rest of Start and creates its own ads.
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad (gameObject);
		}

		RemoveAds = PlayerPrefs.GetInt("REMOVEADS", 0);

		// Initialize the Google Mobile Ads SDK.
		MobileAds.Initialize(AppId);

		//initialize intertitialads
		myInterstitialAd = new InterstitialAd(InterstitialAdId);

		//make intertitial ads repeatedly
		LoadInterstialAds();

		rewardBasedVideo = RewardBasedVideoAd.Instance;

		rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
		rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
		rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
		rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
		rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
		rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
		rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;
		
		RequestRewardBasedVideo();
		
		RequestBanner();
		
	}
	
	private void RequestBanner()
	{
		MyBannerView = new BannerView(BannerAdsId, AdSize.SmartBanner, AdPosition.Bottom);
		
		AdRequest request = new AdRequest.Builder().Build();
		
		MyBannerView.LoadAd(request);
	
	
		// The banner loads hidden and only appears through ShowBanner.
		MyBannerView.Hide ();
		
	}



	public void ShowBanner()
	{
		// Only the latest routine handle is kept, so HideBanner can cancel only that one.
		showBannerRoutine = StartCoroutine (ShowBannerWithDelay());	
	}
	public void HideBanner()
	{
		if (showBannerRoutine != null)
		{
			StopCoroutine (showBannerRoutine);
			showBannerRoutine = null;
		}

		MyBannerView.Hide ();	
	}


	IEnumerator ShowBannerWithDelay()
	{

		// The banner appears 3 seconds later; a HideBanner call within that window cancels it.
		yield return new WaitForSeconds (3);

		MyBannerView.Show ();


	}

	private void RequestRewardBasedVideo()
	{
		AdRequest request = new AdRequest .Builder ().Build ();

		rewardBasedVideo.LoadAd (request,RewadedVideoAdsId);
	}


	public void HandleRewardBasedVideoLoaded(object sender, System.EventArgs args)
	{
		
	}

	public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{

	}


	public void HandleRewardBasedVideoOpened(object sender, System.EventArgs args)
	{

	}


	public void HandleRewardBasedVideoStarted(object sender, System.EventArgs args)
	{

		
	
	}

	public void HandleRewardBasedVideoClosed(object sender, System.EventArgs args)
	{

		// Each loaded video can be shown once, so the next one is requested on close and
		// ShowRewardedVideo can find one ready.
		RequestRewardBasedVideo ();

	
	}

	public void HandleRewardBasedVideoRewarded(object sender, Reward args)
	{

		// The hint comes from the reward event, not from closing, so a video closed early grants
		// nothing.
		hint_Ads_Shoping.instance.ShowHintWhenVideoAdIsComplete();


	}
	
	public void HandleRewardBasedVideoLeftApplication(object sender, System.EventArgs args)
	{
	
	}

	private void LoadInterstialAds()
	{
	
		AdRequest request = new AdRequest.Builder().Build();
		
		//load intertitial ads with a id with request variable
		myInterstitialAd.LoadAd(request);
		
	}

	
	/// <summary>
	/// Shows only when AdsCounter is a multiple of 5. Since it starts at 1, that is the 5th, 10th,
	/// 15th call. Other calls reload instead, and the counter always advances.
	/// </summary>
	public void showinterstitialAd()
	{	
		//show intertitial ads if it is loaded , if its not , just load new one
		if(myInterstitialAd.IsLoaded ( ) && AdsCounter % 5 == 0)
		{	myInterstitialAd.Show();
		}
		
		else
		{LoadInterstialAds ( );
		}

		AdsCounter++;


	}
	
	public void ShowRewardedVideo()
	{
		// With no video loaded, nothing is shown and no hint is granted.
		if (rewardBasedVideo.IsLoaded ()) {		
			rewardBasedVideo.Show ();		
		}
	}
	
	void OnDisable()
	{
		MyBannerView.Destroy();
		myInterstitialAd.Destroy();
	}  

	void OnDestroy()
	{
		rewardBasedVideo.OnAdLoaded -= HandleRewardBasedVideoLoaded;
		rewardBasedVideo.OnAdFailedToLoad -= HandleRewardBasedVideoFailedToLoad;
		rewardBasedVideo.OnAdOpening -= HandleRewardBasedVideoOpened;
		rewardBasedVideo.OnAdStarted -= HandleRewardBasedVideoStarted;
		rewardBasedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded;
		rewardBasedVideo.OnAdClosed -= HandleRewardBasedVideoClosed;
		rewardBasedVideo.OnAdLeavingApplication -= HandleRewardBasedVideoLeftApplication;
	}
}
