/*
 * Runs the main menu scene. Awake applies the user's saved camera angle. Start shows the tutorial
 * and menu popup, starts the ad components, begins a loop that mirrors status and gold into
 * labels, and slides in the low buttons. Show_gameList checks for gold and downloads game data. If
 * the download succeeds, it saves the camera's current angle on the user and loads the fight list
 * scene.
 */
using UnityEngine;
using System.Collections;

public class SceneManager_Menu : MonoBehaviour {

    public GameObject popup_menu;
    public GameObject popup_status;
    public GameObject popup_join;
    public GameObject popup_money;

    public GameObject cameraObj;
    public GameObject loadingObj;

    public GameObject lowBtns;
    public GameObject tutorialObj;
    public GameObject noMoneyObj;
    public GameObject baseUI_cameraObj;
    public GameObject popup_exitPrefab;

    public UILabel label_money;
    public UILabel label_status;

    user_glad user;

    void Awake() {
       // Awake runs before Start, so the angle stored by Show_gameList is applied to the camera
       // before the scene is first shown.
       user = GameObject.Find("0_user").GetComponent<user_glad>();
       Vector3 angles = cameraObj.transform.localEulerAngles;
       angles.y = user.camera_angle;
       cameraObj.transform.localEulerAngles = angles;
    }

    IEnumerator Start () {
       user = GameObject.Find("0_user").GetComponent<user_glad>();

        StartCoroutine(IEnum_show_menuPopup());
        user.gameObject.GetComponent<Android_Admob_controler>().startAdmob_ads();

        // is_won is cleared right after the initial ad is shown, so coming back to the menu again
        // does not repeat it.
        if (user.is_won) {
            user.gameObject.GetComponent<Admob_muiltiManager>().show_initialAD();
            user.is_won = false;
        }

        StartCoroutine(IEnum_updating());
        // The camera rotation tween and the menu popup are started here only when is_from_select
        // is false. Otherwise this coroutine skips straight to showing the low buttons.
        if (!user.is_from_select) {
            yield return new WaitForSeconds(0.2f);
            LeanTweenJ.Rotate_y(cameraObj, 360000, 80000, LeanTweenType.linear);
            yield return new WaitForSeconds(0.1f);
            popup_menu.GetComponent<Popup_base_component>().Show();
        }
        yield return new WaitForSeconds(0.5f);
        show_lowBtns();
	}

    public void show_lowBtns()
    {
        // The low buttons slide to local x 24 here, and unshow_lowBtns moves them to -200, each
        // over one second.
        LeanTweenJ.Move_local_x(lowBtns, 24, 1f, LeanTweenType.easeOutSine);
    }
    public void unshow_lowBtns()
    {
        LeanTweenJ.Move_local_x(lowBtns, -200, 1f, LeanTweenType.easeInSine);
    }

    IEnumerator IEnum_updating() {
        // The loop has no exit, so every 0.1 s the labels pick up changes to status or gold made
        // elsewhere for as long as this component runs.
        while (true) {
            yield return new WaitForSeconds(0.1f);
            label_status.text = "YOUR STATUS :  " + user.status.ToString();
            label_money.text = user.myGold.ToString();
        }
    }

    IEnumerator Show_gameList() {
        // Only exactly zero gold blocks the list. The no-money object shows for 1.5 s and no
        // download starts.
        if (user.myGold == 0) {
            noMoneyObj.SetActive(true);
            yield return new WaitForSeconds(1.5f);
            noMoneyObj.SetActive(false);
            yield break;
        }

        loadingObj.SetActiveRecursively(true);
        loadingObj.GetComponent<LoadingObj_manager>().label_loading_msg.text = "LOADING GAME LIST....";
        // The menu popup's collider is enabled during loading and disabled again only on the
        // failure path below.
        popup_menu.GetComponent<BoxCollider>().enabled = true;
        yield return null;

        GameData_downloader downloader =
                     GameObject.Find("0_GameData_downloader").GetComponent<GameData_downloader>();

        yield return StartCoroutine(downloader.IEnum_Download_datas(null, true));
        print("networking finish");

        // The failure flag is reset here so the next attempt starts clear. The error label then
        // fades over 2.5 s and is hidden.
        if (downloader.is_failed) {
            yield return new WaitForSeconds(0.5f);
            downloader.is_failed = false;
            loadingObj.SetActiveRecursively(false);
            popup_menu.GetComponent<Popup_menu_manager>()
                      .label_netWorking_error.gameObject.SetActive(true);
            popup_menu.GetComponent<Popup_menu_manager>()
                      .label_netWorking_error.gameObject.GetComponent<JTweenAlpha>()
                      .Start_ani(2.5f, 1f, 0f, false);
            yield return new WaitForSeconds(2.5f);
            popup_menu.GetComponent<Popup_menu_manager>()
                      .label_netWorking_error.gameObject.SetActive(false);

            popup_menu.GetComponent<BoxCollider>().enabled = false;
            yield break;
        }
        // The camera's y angle is stored before its tween is cancelled, so Awake can restore it
        // when this menu scene is loaded again.
        user.camera_angle = GameObject.Find("Camera_Roto").transform.localEulerAngles.y;
        LeanTween.cancel(cameraObj);
        yield return null;

        user.refresh_infos();
        Application.LoadLevelAsync("2_FightList");
    }

    void onClick_exit()
    {
        // The exit popup is parented to the UI camera first, so the zero position and unit scale
        // are set in that camera's local space.
        GameObject tempObj = GameObject.Instantiate(popup_exitPrefab) as GameObject;
        tempObj.transform.parent = baseUI_cameraObj.transform;
        tempObj.transform.localPosition = Vector3.zero;
        tempObj.transform.localScale = Vector3.one;
    }

    IEnumerator IEnum_show_menuPopup() {
        // The tutorial is shown 0.7 s after Start.
        yield return new WaitForSeconds(0.7f);
        GameObject.Find("Tutorial_obj(Manager)").GetComponent<Tutorial_manager>().show_tutorial();
    }
}
