// Stand-in for the AdMob plug-in: no network; an ad loads as soon as it is requested.
using System;
using UnityEngine;

public class AdMobPlugin : MonoBehaviour
{
	public enum AdSize { SMART_BANNER }

	public static event Action AdLoaded, AdClosed, AdFailedToLoad, AdLeftApplication, AdOpened;
	public static event Action InterstitialLoaded, InterstitialClosed, InterstitialFailedToLoad, InterstitialLeftApplication, InterstitialOpened;

	private string adUnitId;
	private string interstitialId;
	private bool interstitialReady;

	/// <summary>
	/// Unlike the real plug-in, which places and sizes the banner by them, size, position and the
	/// test-device flag are ignored here; only the two ids are kept for log lines.
	/// </summary>
	public void CreateBanner(string adUnitId, AdSize adSize, bool isTopPosition, string interstitialId, bool isTestDevice)
	{
		this.adUnitId = adUnitId;
		this.interstitialId = interstitialId;
		Debug.Log("Banner created: " + adUnitId);
	}

	public void RequestAd() { AdLoaded?.Invoke(); }

	public void ShowBanner() { Debug.Log("Banner shown: " + adUnitId); }

	public void RequestInterstitial()
	{
		interstitialReady = true;
		InterstitialLoaded?.Invoke();
	}

	// Shows a loaded interstitial once.
	public void ShowInterstitial()
	{
		if (!interstitialReady) return;
		interstitialReady = false;
		Debug.Log("Interstitial shown: " + interstitialId);
		InterstitialOpened?.Invoke();
	}
}
