// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api): no ad is fetched, each call prints one line instead.
using System;

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Top }

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public class AdRequest
	{
		public class Builder
		{
			public Builder AddTestDevice(string deviceId) { return this; }
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class BannerView
	{
		public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }

		public void Show() { Console.WriteLine("ad: banner shown"); }
		public void Hide() { Console.WriteLine("ad: banner hidden"); }
		public void LoadAd(AdRequest request) { Console.WriteLine("ad: banner loaded"); }
	}

	/// <summary>Loaded from its LoadAd until it is shown.</summary>
	public class InterstitialAd
	{
		bool loaded;

		public InterstitialAd(string adUnitId) { }

		public void LoadAd(AdRequest request) { loaded = true; Console.WriteLine("ad: interstitial loaded"); }
		public bool IsLoaded() { return loaded; }
		public void Show() { loaded = false; Console.WriteLine("ad: interstitial shown"); }
	}
}
