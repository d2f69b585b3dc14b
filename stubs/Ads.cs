// Stand-ins for the two ad SDKs that adds.cs uses, Unity Ads (UnityEngine.Advertisements) and
// Google Mobile Ads (GoogleMobileAds.Api). No ad network is reached: an ad that is shown writes a
// line to the log, and the stand-in video plays to its end at once.
using System;
using UnityEngine;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool isInitialized { get; private set; }

		public static void Initialize (string gameId)
		{
			isInitialized = true;
		}

		/// <summary>A video is ready once initialized.</summary>
		public static bool IsReady ()
		{
			return isInitialized;
		}

		public static void Show ()
		{
			Show (new ShowOptions ());
		}

		public static void Show (ShowOptions options)
		{
			Debug.Log ("Video ad played");
			options.resultCallback?.Invoke (ShowResult.Finished);
		}

		/// <summary>Host part: back to not initialized, so no video is ready.</summary>
		public static void Reset ()
		{
			isInitialized = false;
		}
	}
}

namespace GoogleMobileAds.Api
{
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
		readonly string unitId;
		bool loaded;

		public InterstitialAd (string adUnitId)
		{
			unitId = adUnitId;
		}

		public void LoadAd (AdRequest request)
		{
			loaded = true;
		}

		/// <summary>Loaded and not yet shown.</summary>
		public bool IsLoaded ()
		{
			return loaded;
		}

		public void Show ()
		{
			if (loaded)
				Debug.Log ("Interstitial shown: " + unitId);
			loaded = false;
		}
	}

	public class BannerView
	{
		readonly string unitId;

		public BannerView (string adUnitId, AdSize adSize, AdPosition position)
		{
			unitId = adUnitId;
		}

		public void LoadAd (AdRequest request)
		{
		}

		public void Show ()
		{
			Debug.Log ("Banner shown: " + unitId);
		}

		public void Destroy ()
		{
		}
	}
}
