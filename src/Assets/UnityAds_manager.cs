/*
 * Initialises Unity Ads with the per-platform game id, and rewards the player for a fully watched
 * ad. The reward adds half of get_bet_maximum to the gold and bumps a per-day counter in
 * PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAds_manager : MonoBehaviour {
	public string android_ids;
	public string ios_ids;
	public bool is_test;
	
	private user_glad user;
	
	void Start() {
		user = GetComponent<user_glad>();
		
		string id = string.Empty;
		
		// Any platform other than Android uses the iOS id.
		if (Application.platform == RuntimePlatform.Android) {
			id = android_ids;
		} else {
			id = ios_ids;
		}	
		
		if (Advertisement.isSupported) {
			Advertisement.Initialize(id, is_test );
		}
	}
	
	public bool isReady() {
		// Passing null checks the default placement, the same one showAds uses.
		if (Advertisement.IsReady(null)) {
			return true;	
		}
		
		return false;
	}
	
	public void showAds() {
		ShowOptions opts = new ShowOptions();
		opts.resultCallback = (result)=>
		{
			// Skipped or failed ads give nothing. The counter key is today's date string, so each
			// day counts separately from 0.
			if (result == ShowResult.Finished) {
				Resources.UnloadUnusedAssets();
				user.myGold += user.get_bet_maximum() / 2;
				user.refresh_infos();
				
				string today = new JTimeManager().getTodayStr();
				int show_ads_num = PlayerPrefs.GetInt(today, 0);
				++show_ads_num;
				PlayerPrefs.SetInt(today, show_ads_num);
			}
		};
		Advertisement.Show(null, opts);
	}
}
