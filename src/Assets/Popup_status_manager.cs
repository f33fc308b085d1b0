/*
 * Drives a status popup that shows the user's slave count, status, betting limit and gold, plus a
 * slider of progress toward the next status. On Start it finds the scene manager and user objects
 * by name, then fills the labels, sets the slider and picks the purchase mode. Buying takes gold
 * and adds slaves, then has the user object recompute status before the labels, slider and mode
 * are refreshed. Closing hides this popup, then brings back the menu popup and the low buttons.
 */
using UnityEngine;
using System.Collections;

public class Popup_status_manager : MonoBehaviour {

    public enum BUTTON_STATE { SALVE_1 = 0 , SLAVE_10 = 1};
    public BUTTON_STATE btnState;

    SceneManager_Menu sceneManager;
    user_glad user;
    public UILabel label_slave_num;
    public UILabel label_status;
    public UILabel label_bet_limit;
    public UILabel label_my_money;
    public UILabel label_noMoney;

    public GameObject hlepObj;

    public UISlider slder_status;
    public GameObject btn_buy;

    void Start() {
        sceneManager = GameObject.Find("0_SceneManager").GetComponent<SceneManager_Menu>();
        user = GameObject.Find("0_user").GetComponent<user_glad>(); 

        setInfos();
        set_status_slider();
        set_button_state();
    }

    IEnumerator onClick_close() {
        // The popup's own collider stays enabled through the 0.5 s and 0.7 s transition waits and
        // is switched off only once both have passed.
        GetComponent<BoxCollider >().enabled = true;
        GetComponent<Popup_base_component>().unShow();

        yield return new WaitForSeconds(0.5f);
        sceneManager.popup_menu.GetComponent<Popup_base_component>().Show();
        sceneManager.show_lowBtns();

        yield return new WaitForSeconds(0.7f);

        GetComponent<BoxCollider >().enabled = false;
    }
    public void setInfos()
    {
        label_slave_num.text = "YOUR SLAVE :  " + user.mySlave_num.ToString();
        label_status.text = "YOUR STATUS :  " + user.status.ToString();
        label_bet_limit.text = "BETTING LIMITS :  " + user.get_bet_maximum().ToString();
        label_my_money.text = user.myGold.ToString();
    }

    IEnumerator IEnum_onClick_buy_slave(GameObject btnObj) {
        user.set_igaWorks(true, true, "buy_slave");
        // The button's collider is off for the whole purchase, so further clicks on it do nothing
        // until it is re-enabled after the refresh below.
        btnObj.GetComponent<BoxCollider>().enabled = false;
        int myGold = user.myGold;

        // One slave costs 100 gold and ten cost 1000. For example, 950 gold in SLAVE_10 mode
        // fails: the no-money label shows for one second, then fades over one second.
        if( btnState == BUTTON_STATE.SALVE_1 && (myGold - 100) >= 0) {
            user.myGold = user.myGold - 100;
            user.mySlave_num += 1;
        }else if ( btnState == BUTTON_STATE.SLAVE_10 && (myGold - 1000) >= 0) {
            user.myGold = user.myGold - 1000;
            user.mySlave_num += 10;
        } else {
            label_noMoney.GetComponent<UIWidget>().alpha = 1f;
            label_noMoney.gameObject.SetActive(true);
            yield return new WaitForSeconds(1f);

            label_noMoney.GetComponent<JTweenAlpha>().Start_ani(1f, 1f, 0f, false);
            yield return new WaitForSeconds(1f);
        }
        // Status is recomputed before setInfos and the slider update, so both read the new slave
        // count and any new status.
        user.refresh_user_status();
        user.refresh_infos();
        setInfos();

        yield return null;
        btnObj.GetComponent<BoxCollider>().enabled = true;

        set_status_slider();
        set_button_state();
    }

    void onClick_hlep() {
        user.set_igaWorks(true, true, "help_status");
        Application.OpenURL("https://gladiator-help.example/status");
    }

    void set_status_slider() {
        int userStatus_int = (int)user.status;

        if (userStatus_int == (int)user_glad.STATUS.EMPEROR) {
            slder_status.value = 1f;
            return;
        }
        // The slider fills from the current status threshold to the next. With thresholds 10 and
        // 30 and 18 slaves, the value is 8 / 20 = 0.4. EMPEROR is handled first with a full
        // slider, so the next threshold is read only for other statuses.
        int maxSlaveNum = user.needed_slave_num[userStatus_int + 1] - user.needed_slave_num[userStatus_int];
        int currentSlaveNum = user.mySlave_num - user.needed_slave_num[userStatus_int];

        slder_status.value = (float)currentSlaveNum / (float)(maxSlaveNum);
    }

    void set_button_state() {
        int userStatus_int = (int)user.status;

        UILabel btnLabel = btn_buy.transform.Find("Label").gameObject.GetComponent<UILabel>();
        // Statuses below EQUES buy one slave and the rest buy ten. The mode is recomputed after
        // each purchase because a status change can switch it.
        if (userStatus_int < (int)user_glad.STATUS.EQUES) {
            btnState = BUTTON_STATE.SALVE_1;
            btnLabel.text = "SLAVE +1";
        }else {
            btnState = BUTTON_STATE.SLAVE_10;
            btnLabel.text = "SLAVE +10";
        }
    }
} // end of class
