// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api): the ad network is not
// rebuilt. An ad loads at once and a shown one is used up until it is loaded again; what a phone
// would show is printed, one line each.
using System;

namespace GoogleMobileAds.Api
{
	public static class MobileAds
	{
		public static void Initialize (string appId)
		{
		}
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build ()
			{
				return new AdRequest ();
			}
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
	}

	public class Reward : EventArgs
	{
	}

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize ();
	}

	public enum AdPosition
	{
		Bottom
	}

	public class InterstitialAd
	{
		bool loaded;

		public InterstitialAd (string adUnitId)
		{
		}

		public void LoadAd (AdRequest request)
		{
			loaded = true;
		}

		public bool IsLoaded ()
		{
			return loaded;
		}

		public void Show ()
		{
			if (loaded)
				Console.WriteLine ("[ad] interstitial");
			loaded = false;
		}

		public void Destroy ()
		{
			loaded = false;
		}
	}

	public class BannerView
	{
		bool shown;

		public BannerView (string adUnitId, AdSize size, AdPosition position)
		{
		}

		public void LoadAd (AdRequest request)
		{
		}

		public void Show ()
		{
			if (!shown)
				Console.WriteLine ("[ad] banner shown");
			shown = true;
		}

		public void Hide ()
		{
			if (shown)
				Console.WriteLine ("[ad] banner hidden");
			shown = false;
		}

		public void Destroy ()
		{
			Hide ();
		}
	}

	public class RewardBasedVideoAd
	{
		public static RewardBasedVideoAd Instance { get; internal set; } = new RewardBasedVideoAd ();

		bool loaded;

		public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdStarted, OnAdClosed, OnAdLeavingApplication;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<Reward> OnAdRewarded;

		public void LoadAd (AdRequest request, string adUnitId)
		{
			loaded = true;
			OnAdLoaded?.Invoke (this, EventArgs.Empty);
		}

		public bool IsLoaded ()
		{
			return loaded;
		}

		/// <summary>
		/// Raises opening, started, rewarded and closed, in that order.
		/// </summary>
		public void Show ()
		{
			if (!loaded)
				return;
			loaded = false;
			Console.WriteLine ("[ad] rewarded video");
			OnAdOpening?.Invoke (this, EventArgs.Empty);
			OnAdStarted?.Invoke (this, EventArgs.Empty);
			OnAdRewarded?.Invoke (this, new Reward ());
			OnAdClosed?.Invoke (this, EventArgs.Empty);
		}
	}
}
