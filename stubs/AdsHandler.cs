// A plain stand-in for the ad networks (AdMob, Chartboost, Unity Ads): no ad is shown and nothing is paid;
// each call prints one line naming the network and what it would show.
using UnityEngine;

public class AdsHandler {
	public static readonly AdsHandler Instance = new AdsHandler();
	public void InitializeAdmobInterstitial() => Debug.Log("Ads: AdMob interstitial initialized");
	public void ShowAdmobInterstitial() => Debug.Log("Ads: AdMob would show an interstitial");
	public void ShowChartboost() => Debug.Log("Ads: Chartboost would show an interstitial");
	public void ShowUnityAd() => Debug.Log("Ads: Unity Ads would show a video");
}
