// Stands in for the Android AdMob plug-in (AndroidAdMobController / GoogleMobileAdBanner): a plain stand-in that prints and raises its events.
using System.Collections.Generic;
using UnityEngine;

public class GoogleMobileAdBanner { }

public class AndroidAdMobController {
	static AndroidAdMobController mInstance;
	public static AndroidAdMobController instance { get { return mInstance ?? (mInstance = new AndroidAdMobController()); } }

	readonly Dictionary<string, List<System.Action>> listeners = new Dictionary<string, List<System.Action>>();

	public void Init(string adUnitId) { Engine.Log?.Invoke("AdMob: init " + adUnitId); }

	public void SetInterstisialsUnitID(string adUnitId) { Engine.Log?.Invoke("AdMob: interstitial unit " + adUnitId); }

	public void addEventListener(string eventName, System.Action listener) {
		if (!listeners.TryGetValue(eventName, out List<System.Action> list)) listeners[eventName] = list = new List<System.Action>();
		list.Add(listener);
	}

	public void StartInterstitialAd() { Engine.Log?.Invoke("AdMob: interstitial started"); }

	/// <summary>
	/// In this stub, loading raises the loaded event immediately, inside this call, without
	/// fetching any ad. A real ad load completes over the network and raises the event later.
	/// </summary>
	public void LoadInterstitialAd() {
		Engine.Log?.Invoke("AdMob: interstitial ad loaded");
		Raise("on_interstitial_ad_loaded");
	}

	public void ShowInterstitialAd() {
		Engine.Log?.Invoke("AdMob: interstitial ad shown");
		Raise("on_interstitial_ad_opened");
	}

	void Raise(string eventName) {
		if (listeners.TryGetValue(eventName, out List<System.Action> list)) foreach (System.Action a in list.ToArray()) a();
	}
}
