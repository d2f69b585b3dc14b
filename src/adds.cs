/*
 * Manages AdMob interstitial and banner ads and Unity Ads videos. Start loads a first
 * interstitial, initializes Unity Ads if needed, and shows a bottom smart banner that OnDestroy
 * removes. ShowInterstitial shows a loaded interstitial at once and queues a replacement,
 * otherwise polls until one loads. Rewarded video results are sent by SendMessage to the object
 * named GameManager.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;


public class adds : MonoBehaviour {
	/// <summary>
	/// Incremented on each ShowLoadedInterstitial call and only logged or compared before polling
	/// starts.
	/// </summary>
	private int count;
	/// <summary>
	/// Never reset here, so after the first ad is shown, polling is not started again for this
	/// component.
	/// </summary>
	private bool adShown;

	private InterstitialAd interstitial;
	private BannerView bannerView;
	private string adUnitId = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";
	private string gameId = "YOUR_UNITY_ADS_GAME_ID";
	/// <summary>
	/// Not read or written in the code here.
	/// </summary>
	private static int adCalls = 0;

	void Start (){
		interstitial = new InterstitialAd(adUnitId);
		AdRequest request = new AdRequest.Builder()              
			.Build();
		interstitial.LoadAd(request);	

		count = 0;	
		adShown = false;
		string banner = "YOUR_ADMOB_BANNER_UNIT_ID";
		if(!Advertisement.isInitialized || !Advertisement.IsReady()){
			Advertisement.Initialize(gameId);
		}
	
		bannerView = new BannerView (banner, AdSize.SmartBanner, AdPosition.Bottom);
		
		AdRequest req = new AdRequest.Builder ().Build ();
		
		bannerView.LoadAd (req);
		bannerView.Show ();

}

	void OnDestroy (){
		bannerView.Destroy ();
	}

	public void ShowInterstitial (){
		RequestInterstitial ();
	}
	private void RequestInterstitial(){

		// Replaces an unloaded interstitial with a fresh request before checking again.
		if(!interstitial.IsLoaded()){
			interstitial = new InterstitialAd(adUnitId);
			AdRequest request = new AdRequest.Builder()              
				.Build();
			interstitial.LoadAd(request);	
		}
		
		
		if(interstitial.IsLoaded()){
			interstitial.Show();
			// Starts loading the next interstitial right after showing, so a later call can show
			// it at once.
			interstitial = new InterstitialAd(adUnitId);
			AdRequest request = new AdRequest.Builder()              
				.Build();
			interstitial.LoadAd(request);	
			adShown = true;
		}
		else if(!interstitial.IsLoaded() && count < 5 && !adShown){
			// Polls every 0.1 s until ShowLoadedInterstitial shows an ad and cancels. The count limit is
			// checked only before polling starts.
			InvokeRepeating("ShowLoadedInterstitial", 0, 0.1f);
		}
		else if(interstitial.IsLoaded() && !adShown){
			CancelInvoke();
			ShowLoadedInterstitial();
		}
		
	}
	private void unityAd(){
		// Falls back to the AdMob interstitial path when no Unity Ads video is ready.
		if(Advertisement.IsReady()){
			Advertisement.Show();
		}
		else{
			RequestInterstitial();
		}

	}
	
	public void unityRewardedVideo(){
		if(Advertisement.IsReady()){
			ShowOptions options = new ShowOptions();
			// The outcome arrives later in ResultCallback, not on return from Show.
			options.resultCallback = ResultCallback;
			Advertisement.Show(options);
		}
		else{
			// DontRequireReceiver means nothing is reported if the object has no such method.
			GameObject.Find("GameManager").SendMessage("noVideoAvailable", SendMessageOptions.DontRequireReceiver);
		}
	}
	private void ResultCallback(ShowResult result)
	{
		// Only a fully watched video earns the reward; skipped or failed results just log.
		if (result == ShowResult.Finished){
			GameObject.Find ("GameManager").SendMessage("addRewardedTime", SendMessageOptions.DontRequireReceiver);
		}
		else{
			Debug.Log("No award given. Result was :: " + result);
		}
	}
	/// <summary>
	/// Invoked repeatedly by InvokeRepeating; CancelInvoke stops the polling once an ad is shown.
	/// </summary>
	private void ShowLoadedInterstitial(){
		count++;
		if(interstitial.IsLoaded() && !adShown){
			interstitial.Show();
			interstitial = new InterstitialAd(adUnitId);
			AdRequest request = new AdRequest.Builder()              
				.Build();
			interstitial.LoadAd(request);	
			adShown = true;
			CancelInvoke();
		}
		Debug.Log("Ads count: "+ count);
	}
}
