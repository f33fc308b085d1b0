/*
 * Drives a money popup that offers either an ad or a jump to a hunter scene. show_popup slides the
 * popup in with the buttons showing and the dim collider on. onClick_ads_select swaps in an ad
 * confirmation unless a per-day counter in PlayerPrefs has reached 6. onClick_ad_yes then slides
 * the popup out before asking the UnityAds_manager on the user object to play an ad.
 */
using UnityEngine;
using System.Collections;
using System;

public class PopupMoney_manager : MonoBehaviour {

    public GameObject btnsObj;
    public GameObject ad_selectObj;
    public GameObject labelDeny;
    public GameObject dimdObj;

    public UILabel label_earnMent ;
    user_glad user;

    void Start() {
        user = GameObject.Find("0_user").GetComponent<user_glad>();
    }

    public void show_popup() {
        GetComponent<Popup_base_component>().Show();
        btnsObj.SetActiveRecursively(true);
        ad_selectObj.SetActiveRecursively(false);
        labelDeny.gameObject.SetActiveRecursively(false);
        dimdObj.GetComponent<BoxCollider>().enabled = true;
    }

    /// <summary>
    /// The dim collider stays on for half a second after the slide-out starts.
    /// </summary>
    public IEnumerator unShow_popup() {
        GetComponent<Popup_base_component>().unShow();
        yield return new WaitForSeconds(0.5f);
        dimdObj.GetComponent<BoxCollider>().enabled = false;
    }
    IEnumerator onClick_ads_select(GameObject btnObj) {
        JTimeManager timeManager = new JTimeManager();
        string todaySTR = timeManager.getTodayStr();
        // The counter's key is built from today's date string, so it reads 0 on a new day. This
        // method only reads the counter; it never writes it.
        int todayTimes = PlayerPrefs.GetInt(todaySTR, 0);
        // At 6 or more, the button is locked for the 2 seconds the deny label fades, then enabled
        // again.
        if (todayTimes >= 6) {
            btnObj.GetComponent<BoxCollider>().enabled = false;
            labelDeny.SetActiveRecursively(true);
            labelDeny.gameObject.GetComponent<JTweenAlpha>().Start_ani(2f, 1f, 0f, false);
            yield return new WaitForSeconds(2f);
            btnObj.GetComponent<BoxCollider>().enabled = true;
            yield break;
        }
        // The offer shown is half of user.get_bet_maximum().
        label_earnMent.text = "WATCH ADS AND EARN $ " + (user.get_bet_maximum() / 2).ToString() + " !";        
        btnsObj.SetActiveRecursively(false);
        ad_selectObj.SetActiveRecursively(true);
        yield return null;
    }

    void onClick_monster(GameObject btnObj) {
        user.is_mute = true;
        user.set_igaWorks(true, true, "click_monsterBtn");
        Resources.UnloadUnusedAssets();
        GC.Collect();

        // The first visit always loads 4_hunter1. Later visits load 4_hunter1 or 4_hunter2,
        // because integer Random.Range excludes its upper bound of 3.
        if (PlayerPrefs.GetString("WAS_HUTNER_BEFORE", "FALSE") == "FALSE") {
            PlayerPrefs.SetString("WAS_HUTNER_BEFORE", "TRUE");
            Application.LoadLevel("4_hunter1");
        } else {
            int num = UnityEngine.Random.Range(1, 3);
            Application.LoadLevel("4_hunter" + num.ToString());
        }
        btnObj.GetComponent<BoxCollider>().enabled = false;
    }

    void onClick_ad_no() {
        btnsObj.SetActiveRecursively(true);
        ad_selectObj.SetActiveRecursively(false);
        labelDeny.gameObject.SetActiveRecursively(false);
    }

    IEnumerator onClick_ad_yes() {
        // If no ad is ready, nothing happens and the popup stays open.
        if( !user.gameObject.GetComponent<UnityAds_manager>().isReady()) {
             yield break;
        }
        StartCoroutine( unShow_popup() );
        yield return new WaitForSeconds(0.5f);
        user.gameObject.GetComponent<UnityAds_manager>().showAds();
    }
} // end of class
