/*
 * Drives Android AdMob ads. startAdmob_ads starts banners with id_banner. ready_iniADS sets the
 * interstitial unit, subscribes to the load and open events and requests an interstitial.
 * show_iniADS shows it only between a load event and the next open event.
 */
using UnityEngine;

public class Android_Admob_controler : MonoBehaviour
{
	public string id_banner;
	public string id_inis;
	public GoogleMobileAdBanner banner;

	/// <summary>
	/// Set by the loaded event and cleared by the opened event, so each loaded ad is shown at most
	/// once.
	/// </summary>
	private bool IsInterstisialsAdReady = false;
	

	public void startAdmob_ads(){
		print ("torrotia. admob android operate!");
		AndroidAdMobController.instance.Init(id_banner);
	}

	public void ready_iniADS(){
		Debug.Log("torrotia, read ini ads");
		print ("torrotia, read ini ads");
		AndroidAdMobController.instance.SetInterstisialsUnitID(id_inis);
		AndroidAdMobController.instance.addEventListener("on_interstitial_ad_loaded", OnInterstisialsLoaded);
		AndroidAdMobController.instance.addEventListener("on_interstitial_ad_opened", OnInterstisialsOpen);

		AndroidAdMobController.instance.StartInterstitialAd();
		AndroidAdMobController.instance.LoadInterstitialAd();
	}

	public void show_iniADS(){
		if(IsInterstisialsAdReady){
			Debug.Log("torrotia, show ini ads");
			print ("torrotia, show ini ads");
			AndroidAdMobController.instance.ShowInterstitialAd();
		}
	}
	
	
	
	private void OnInterstisialsLoaded() {
		IsInterstisialsAdReady = true;
	}	
	
	private void OnInterstisialsOpen() {
		IsInterstisialsAdReady = false;
	}
}
