/*
 * Runs the fight list screen. On load it restores the camera's y angle from the user object,
 * stores the fetched game data on the user, builds the list and starts a slow camera spin. Closing
 * saves the current angle back to the user and returns to the menu. The two select handlers store
 * game entry 0 or 1 as user.oneGameInfo, which the select scene's countdown reads, and then load
 * "2_Select".
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class sceneManager_fightList : MonoBehaviour {


    // (INSPECTOR : For Inspector Allocation)	//
    public GameObject cameraObj;
    public GameObject popup_gameList;
    public GameObject listItem_prefab;
    public UIScrollBar scrollBar;

    // (PRIVATE : For Private Allocation)	//
    private user_glad user;
    private detailFunc_fighList detailFunc;

    // (PUBLIC : For Outer Allocation)		//
    public oneGame_infos[] game_infos20;


    // [ AWAKE FUNC ] ============================================================ // 

    // (초기화)
    void Awake() {
        this.detailFunc = this.GetComponent<detailFunc_fighList>();
        this.user = GameObject.Find("0_user").GetComponent<user_glad>();

        Vector3 angles = cameraObj.transform.localEulerAngles;
        angles.y = user.camera_angle;
        cameraObj.transform.localEulerAngles = angles;
    }
    // 어플리게이션이 pause되었을시에 메뉴씬으로 가도록
    void OnApplicationPause(bool pauseStatus) {
        // pauseStatus false means the app is resuming, so coming back always reopens the menu.
        if (!pauseStatus) {
            Application.LoadLevel("1_Menu");
        }
    }

    // [ START & UPDATE ] ====================================================== // 

    IEnumerator Start() {
        // The first frame passes before the data is saved and the list is built.
        yield return null;
        // DB에서 20개의 게임정보를 가져옴.
        detailFunc.save_datas_to_user();
        makeList();
        // 360000 degrees over 80000 seconds is 4.5 degrees per second, a spin lasting about 22
        // hours.
        LeanTweenJ.Rotate_y(cameraObj, 360000f, 80000f, LeanTweenType.linear);
    }

    // (리스트 목록을 만들어주는 거임!)
    public void makeList() {
        game_infos20 = detailFunc.getGameinfos_20();
        detailFunc.makeList_Item(game_infos20, listItem_prefab, -80);
        scrollBar.value = scrollBar.value + 0.0001f;
    }

    // 리스트창의 닫기버튼 클릭
    void onClcik_close_list() {
        // Saved so that Awake can resume the spin from this angle on the next visit.
        user.camera_angle = cameraObj.transform.localEulerAngles.y;
        Resources.UnloadUnusedAssets();
        Application.LoadLevel("1_Menu");
    }

    IEnumerator onClick_toSelect1() {
        user.is_mute = true;
        // The user is muted and this scene's listener is disabled a frame before the select scene
        // loads.
        cameraObj.GetComponent<AudioListener>().enabled = false;
        yield return null;
        user.oneGameInfo = game_infos20[0];
        Resources.UnloadUnusedAssets();
        Application.LoadLevel("2_Select");
    }

    IEnumerator onClick_toSelect2() {
        user.is_mute = true;
        cameraObj.GetComponent<AudioListener>().enabled = false;
        yield return null;
        user.oneGameInfo = game_infos20[1];
        Resources.UnloadUnusedAssets();
        Application.LoadLevel("2_Select");
    }
}
