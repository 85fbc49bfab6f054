/*
 * Initializes Unity Ads on start, passing the Android game ID with test mode off, then calls
 * CreateBanner. The rule manager reaches this component through the player manager's adManager
 * object and calls CreateBanner when a round ends or the match is left.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class JetmaniaAdManager : MonoBehaviour {
	public string admobBannerIOS = "YOUR_ADMOB_BANNER_IOS_ID";
	public string admobBannerAndroid = "YOUR_ADMOB_BANNER_ANDROID_ID";
	public string admobInterstatialIOS = "YOUR_ADMOB_INTERSTITIAL_IOS_ID";
	public string admobInterstatialAndroid = "YOUR_ADMOB_INTERSTITIAL_ANDROID_ID";

	public string unityAdIOS = "YOUR_UNITY_ADS_IOS_GAME_ID";
	public string unityAdAndroid = "YOUR_UNITY_ADS_ANDROID_GAME_ID";

	public JetmaniaAdManager() {
    }
	
	// Use this for initialization
	void Start () {
		RequestInterstatial ();
		CreateBanner ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void HideBanner() {
	}
	
	public void DestroyBanner () {
	}

	public void CreateBanner() {
	}

	public void RequestInterstatial() {
		Advertisement.Initialize (unityAdAndroid, false);
	}
}
