/*
 * Menu popup whose buttons open the status popup, the money popup or a hunter scene, using objects
 * found by name in Start. onClick_status slides this popup out and waits 0.5 seconds. It then
 * shows and fills the status popup, and turns this popup's collider off 0.7 seconds later.
 */
using UnityEngine;
using System.Collections;
using System;

public class Popup_menu_manager : MonoBehaviour {

    public UILabel label_netWorking_error;
    SceneManager_Menu sceneManager;
    user_glad user;

	void Start () {
        user = GameObject.Find("0_user").GetComponent<user_glad>();
        sceneManager = GameObject.Find("0_SceneManager").GetComponent<SceneManager_Menu>();
	}
	
	IEnumerator onClick_status () {
        user.set_igaWorks(true, true, "click_statusBtn");
        GetComponent<BoxCollider>().enabled = true;
        GetComponent<Popup_base_component>().unShow();

        sceneManager.unshow_lowBtns();

        yield return new WaitForSeconds(0.5f);
        sceneManager.popup_status.GetComponent<Popup_base_component>().Show();
        sceneManager.popup_status.GetComponent<Popup_status_manager>().setInfos();

        yield return new WaitForSeconds(0.7f);

        GetComponent<BoxCollider >().enabled = false;
    }
    void onClick_money()
    {
        sceneManager.popup_money.GetComponent<PopupMoney_manager>().show_popup();
    }

    void onClick_monster(GameObject btnObj) {
        user.is_mute = true;
        user.set_igaWorks(true, true, "click_monsterBtn");
        Resources.UnloadUnusedAssets();
        GC.Collect();

        // This follows the same scene choice as the money popup: 4_hunter1 on the first visit,
        // then 1 or 2 at random.
        if( PlayerPrefs.GetString("WAS_HUTNER_BEFORE" , "FALSE") == "FALSE") {
            PlayerPrefs.SetString("WAS_HUTNER_BEFORE" , "TRUE");
            Application.LoadLevel("4_hunter1");
        }
        else {
            int num = UnityEngine.Random.Range(1 , 3);
            Application.LoadLevel("4_hunter" + num.ToString() );
        }
        btnObj.GetComponent<BoxCollider>().enabled = false;
    }
} // end of class
