/*
 * Sets up banner and interstitial ads through the attached AdMobPlugin and Unity Ads, then shows
 * each AdMob ad as soon as the plugin reports it loaded. Start stores the component in the static
 * admob field, which the static show methods rely on, so those must not be called before Start
 * runs.
 */
using UnityEngine;

[RequireComponent(typeof(AdMobPlugin))]
public class AdManager : MonoBehaviour {

	public static AdMobPlugin admob;

	private const string AD_UNIT_ID = "ca-app-pub-0000000000000000/0000000000";
	private const string INTERSTITIAL_ID = "ca-app-pub-0000000000000000/1111111111";
	private static Vector2 BUTTON_SIZE = new Vector2(100.0f, 50.0f);
	private Rect buttonPositionShowAds;
	private Rect buttonPositionHideAds;
	private Rect buttonPositionShowInterstitial;
	

	void Start () {
		admob = GetComponent<AdMobPlugin>();
		admob.CreateBanner(AD_UNIT_ID, AdMobPlugin.AdSize.SMART_BANNER, false, INTERSTITIAL_ID, false);
		admob.RequestAd();

		// Centers the first button; on an 800×600 screen with the 100×50 size it sits at (350,
		// 275), and each following rect is 75 pixels (1.5 button heights) lower.
		buttonPositionShowAds = new Rect((Screen.width - BUTTON_SIZE.x) / 2.0f, (Screen.height - BUTTON_SIZE.y) / 2.0f, BUTTON_SIZE.x, BUTTON_SIZE.y);
		buttonPositionHideAds = new Rect(buttonPositionShowAds.x, buttonPositionShowAds.y + BUTTON_SIZE.y * 3.0f / 2.0f, buttonPositionShowAds.width, buttonPositionShowAds.height);
		buttonPositionShowInterstitial = new Rect(buttonPositionHideAds.x, buttonPositionHideAds.y + BUTTON_SIZE.y * 3.0f / 2.0f, buttonPositionHideAds.width, buttonPositionHideAds.height);

		UnityEngine.Advertisements.Advertisement.Initialize ("UNITY_ADS_GAME_ID", false);
	}

	private void OnEnable() {
		AdMobPlugin.AdLoaded += HandleAdLoaded;
		AdMobPlugin.AdClosed += () => { };
		AdMobPlugin.AdFailedToLoad += () => { };
		AdMobPlugin.AdLeftApplication += () => Debug.Log("AdLeftApplication");
		AdMobPlugin.AdOpened += () => Debug.Log("AdOpened");
		AdMobPlugin.InterstitialLoaded += HandleInterstitialLoaded;
		AdMobPlugin.InterstitialClosed += () => { };
		AdMobPlugin.InterstitialFailedToLoad += () => { };
		AdMobPlugin.InterstitialLeftApplication += () => Debug.Log("InterstitialLeftApplication");
		AdMobPlugin.InterstitialOpened += () => Debug.Log("InterstitialOpened");
	}

	private void OnDisable() {
		AdMobPlugin.AdLoaded -= HandleAdLoaded;
		AdMobPlugin.InterstitialLoaded -= HandleInterstitialLoaded;
	}

	public static void showUnityAd() {
		// Prefers a ready Unity ad and otherwise falls back to requesting and showing an AdMob
		// interstitial.
		if (UnityEngine.Advertisements.Advertisement.IsReady ()) {
			UnityEngine.Advertisements.Advertisement.Show ();
		} else {
			admob.RequestInterstitial();
			admob.ShowInterstitial();
		}
	}

	public static void showAdMobAd(){
		admob.RequestInterstitial ();
		admob.ShowInterstitial ();
	}


	void HandleAdLoaded() {
		admob.ShowBanner();
	}
	
	/// <summary>
	/// Showing here puts a requested interstitial on screen once loading finishes, even if the
	/// direct ShowInterstitial call came too early.
	/// </summary>
	void HandleInterstitialLoaded() {
		admob.ShowInterstitial();
	}

}
