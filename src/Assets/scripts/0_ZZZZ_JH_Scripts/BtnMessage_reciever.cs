/*
 * Runs the character selection screen's buttons. Left and right step through
 * sceneManager.characterObj, slide the camera to the new character and refresh its name, level,
 * face and odds, while the select and start buttons open the bet popup and move to the game scene.
 * Every path shares the SceneManager_select on this object and the user_glad object named
 * "0_user". Odds are written to the user first, and the odds label is then built from those stored
 * values. Navigation clicks are ignored while the camera tween still runs, and nowCharacter
 * changes at once, so the next click indexes from the new character.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;



public class BtnMessage_reciever : MonoBehaviour {

    /// <summary>
    /// Set in Start, but IEnum_setCharacter_infos and the odds helpers fetch it again themselves,
    /// so they also work when called before Start.
    /// </summary>
    private SceneManager_select sceneManager;


    // [ START & UPDATE ] ========================================================= // 

    // (초기화)
    void Start() {
        this.sceneManager = this.GetComponent<SceneManager_select>();
    }

    // [ EXTEND FUNC ] ============================================================ // 

    // (FUNC : btnMessage)	//
    // 좌측 버튼 클릭시
    IEnumerator IEnum_onClick_left() {
        // Ignores the click until the 0.4 second camera move is over, so a new move never starts
        // on top of one in progress.
        if (is_cameraTweening()) {
            yield break;
        }

        // 첫번째 캐릭터일 경우는 리턴
        if (sceneManager.nowCharacter == sceneManager.characterObj[0]) {
            yield break;
        }
        // Current position in characterObj. nowCharacter is switched to the target below, so the
        // next click steps from there.
        int index = get_targetCharacter_index();
        GameObject targetCharacter = sceneManager.characterObj[index-1];
        
        // 캐릭터 정보를 세팅해주는 쓰레드 돌림
        StartCoroutine(IEnum_setCharacter_infos(targetCharacter , index - 1, true));
        // The info coroutine and the camera move run side by side, and this coroutine waits for
        // neither.
        StartCoroutine(IEnum_cameraAni(sceneManager.mainCam.gameObject, targetCharacter, 0.4f));
        sceneManager.nowCharacter = targetCharacter;
        yield return null;
    }
    // 우측 버튼 클릭시
    IEnumerator IEnum_onClick_right() {
        if (is_cameraTweening()) {
            yield break;
        }

        // 마지막 캐릭터일 경우는 리턴
        if (sceneManager.nowCharacter == sceneManager.characterObj[sceneManager.characterObj.Length - 1]) {
            yield break;
        }
        // Mirrors the left button: it is blocked at the last character and steps to index + 1.
        int index = get_targetCharacter_index();
        GameObject targetCharacter = sceneManager.characterObj[index+1];

        // 캐릭터 정보를 세팅해주는 쓰레드 돌림
        StartCoroutine(IEnum_setCharacter_infos(targetCharacter, index + 1, true));
        StartCoroutine(IEnum_cameraAni(sceneManager.mainCam.gameObject, targetCharacter, 0.4f));
        sceneManager.nowCharacter = targetCharacter;
        yield return null;
    }

    // 카메라가 움직이는 애니메이션 중일때는 클릭이 안되도록
    private bool is_cameraTweening() {
        Camera cam = sceneManager.mainCam;
        if (LeanTween.isTweening(cam.gameObject)) {
            return true;
        }
        return false;
    }

    // (Func : camera animations)	//
    IEnumerator IEnum_cameraAni(GameObject camObj, GameObject targetObj , float time) {
        // Assigning transform.parent keeps the camera's world position, so its local offset is now
        // relative to the target. Tweening local z to 0 then slides it along the target's z axis
        // while its local x and y stay as they were.
        camObj.transform.parent = targetObj.transform;
        LeanTweenJ.Move_local_z(camObj, 0, time, LeanTweenType.easeInOutSine);
        // Waits out the same duration as the tween. The callers do not yield on this coroutine.
        yield return new WaitForSeconds(time);
    }

    // (Func : btnmessage)	//
    // 선택하기버튼 클릭시
    void onClick_select() {

        GameObject popup = sceneManager.popup_bet;
        // The popup's coroutine is started on this component, so it runs under this object rather
        // than the popup.
        StartCoroutine(popup.GetComponent<Popup_bet_manager>().IEnum_show_this());
    }

    // 게임으로 이동하기 버튼 클릭시
    public void goTo_game() {
        StartCoroutine(IEnum_gotoGame());
    }

    // 게임으로 이동
    IEnumerator IEnum_gotoGame() {
        yield return null;

        // 유저에게 캐릭터 정보를 넘겨줌
        user_glad user = GameObject.Find("0_user").GetComponent<user_glad>();
        user.all_characters = sceneManager.characterObj;
        user.now_character = sceneManager.nowCharacter;
	
        // Adds DontDestoryMe to the characters' parent, reached through the first character, since
        // Load_Character gives them all the same parent.
        sceneManager.characterObj[0].transform.parent.gameObject.AddComponent<DontDestoryMe>();
		// IEnum_cameraAni left the camera parented to a character; this moves it back under the
		// scene manager's object.
		sceneManager.mainCam.gameObject.transform.parent = sceneManager.gameObject.transform;

        sceneManager.spriteLOADING.SetActive(true);
        sceneManager.selected_particle.SetActiveRecursively(false);

        // One frame passes with the loading sprite shown before the photos are taken.
        yield return null;

        JTaker_photo_manager photoManager = GameObject.Find("0_TkaePhoto_manager").GetComponent<JTaker_photo_manager>();
        // Blocks until the photo coroutine completes, so unloading and the level load start only
        // afterwards.
        yield return StartCoroutine(photoManager.IEnum_takePhotos());

        user.is_mute = true;

        Resources.UnloadUnusedAssets();
        System.GC.Collect();
        Application.LoadLevel("3_Game");
    }

    // 타겟 캐릭터의 index를 반환하는 함수.
    private int get_targetCharacter_index() {
        // Linear search by reference. Returns -1 when nowCharacter is not in the array.
        for (int i = 0; i < sceneManager.characterObj.Length; i++) {
            if (sceneManager.characterObj[i] == sceneManager.nowCharacter) {
                return i;
            }
        }
        return -1;
    }

    // (FUNC : character information)	//
    // 캐릭터에 해당하는 정보와 배당률에 해당하는 문자열을 바꾸는 함수 (타겟캐릭터, 타겟 인덱스)
    public IEnumerator IEnum_setCharacter_infos(GameObject targetCharacter, int index, bool is_withAnimation = false) {
        sceneManager = this.GetComponent<SceneManager_select>();

        user_glad user = GameObject.Find("0_user").GetComponent<user_glad>();
        // Odds are stored on the user before any label is written, because set_oddInfo reads them
        // back from the user.
        float win_odd = get_characters_firstODD(index);
        float sec_odd = get_characters_secondODD(index);

        user.win_odd = win_odd;
        user.second_odd = sec_odd;

        // 텍스트 애니메이션이 필요할 경우
        if (is_withAnimation) {
            // 캐릭터 이름, 파워정보, 배당 정보의 옆으로 돌아가는 애니메이션을 해줌


            LeanTweenJ.Rotate_y(sceneManager.labelName.gameObject, 180, 0.2f, LeanTweenType.easeOutSine);
            LeanTweenJ.Rotate_y(sceneManager.labelPower.gameObject, 180, 0.2f, LeanTweenType.easeOutSine);
            LeanTweenJ.Rotate_y(sceneManager.label_odd.gameObject, 180, 0.2f, LeanTweenType.easeOutSine);
            LeanTweenJ.Rotate_y(sceneManager.sprite_face.gameObject, 180, 0.2f, LeanTweenType.easeOutSine);

            // The wait equals the 0.2 second turn to 180 degrees, so the texts and face are
            // swapped while turned away and then turned on to 359.99 degrees.
            yield return new WaitForSeconds(0.2f);

            // 해당 캐릭터에 대한 정보와 배당률을 텍스트매쉬에 넘겨줌
            set_conditionFace(sceneManager.sprite_face, targetCharacter);
            sceneManager.labelName.text = targetCharacter.GetComponent<Common_character_manager>().names;
            // Level is strength minus 35. For example, a strength of 50 shows "LV 15".
            sceneManager.labelPower.text = "LV "+(targetCharacter.GetComponent<Common_character_manager>().strength-35).ToString();
            set_oddInfo();

            LeanTweenJ.Rotate_y(sceneManager.labelName.gameObject, 359.99f, 0.2f, LeanTweenType.easeOutSine);
            LeanTweenJ.Rotate_y(sceneManager.labelPower.gameObject, 359.99f, 0.2f, LeanTweenType.easeOutSine);
            LeanTweenJ.Rotate_y(sceneManager.label_odd.gameObject, 359.99f, 0.2f, LeanTweenType.easeOutSine);
            LeanTweenJ.Rotate_y(sceneManager.sprite_face.gameObject, 359.99f, 0.2f, LeanTweenType.easeOutSine);
           
        }
        // 텍스트 애니메이션이 필요하지 않을 경우
        else {
            // Without animation, the same values are set immediately with no waits.
            set_oddInfo();
            set_conditionFace(sceneManager.sprite_face, targetCharacter);
            sceneManager.labelName.text = targetCharacter.GetComponent<Common_character_manager>().names;
            sceneManager.labelPower.text = "LV " + (targetCharacter.GetComponent<Common_character_manager>().strength-35).ToString();
        }


        yield return 0;
    }

    // odd에 대한 정보를 출력해주는 함수 (라벨까지 출력해줌)
    private void set_oddInfo() {
        sceneManager = this.GetComponent<SceneManager_select>();
        user_glad user = GameObject.Find("0_user").GetComponent<user_glad>();

        // Two lines: first-place odds, then second-place odds, each prefixed with X.
        sceneManager.label_odd.text = "1st :  X " + user.win_odd + "\r\n";
        sceneManager.label_odd.text += "2nd :  X " + user.second_odd;
    }

    //1승 배당값 계산
    private float get_characters_firstODD(int index) {
        sceneManager = this.GetComponent<SceneManager_select>();

        // Odds are 1000 divided by this count, cut to two decimals. A count of 300 gives 3.333...,
        // times 100 is 333.33, the cast truncates that to 333, and dividing by 100 gives 3.33.
        int winNum = sceneManager.winnerNum[index];
        if (winNum == 0) {
            // A zero count would divide by zero, so a fixed 2000 is returned instead.
            return 2000;
        }
        float odd = 1000.0f / winNum;
        // The int cast truncates toward zero, so the value is cut, not rounded.
        int intOdd = (int)(odd * 100);
        odd = intOdd / 100.0f;
        return odd;
    }

    //2승 배당값 계산
    private float get_characters_secondODD(int index) {
        sceneManager = this.GetComponent<SceneManager_select>();

        int secondNum = sceneManager.secondNum[index];
        // Same as the first-place odds, but a zero count gives 1000. For example, a count of 400
        // gives 2.5.
        if (secondNum == 0) {
            return 1000;
        }
        float odd = 1000.0f / secondNum;
        int intOdd = (int)(odd * 100);
        odd = intOdd / 100.0f;
        return odd;
    }

    // 캐릭터 얼굴 사진 세팅
    private void set_conditionFace(UISprite spriteFace, GameObject character) {
        Common_character_manager cm = character.GetComponent<Common_character_manager>();

        // Only the exact temp_luck values 60, 70, 80, 90 and 100 select a face sprite. Any other
        // value leaves the current sprite in place, so 75 keeps the previous character's face.
        if (cm.temp_luck == 60) {
            spriteFace.spriteName = "05";
        }
        if (cm.temp_luck == 70) {
            spriteFace.spriteName = "04";
        }
        if (cm.temp_luck == 80) {
            spriteFace.spriteName = "03";
        }
        if (cm.temp_luck == 90) {
            spriteFace.spriteName = "02";
        }
        if (cm.temp_luck == 100) {
            spriteFace.spriteName = "01";
        }
        
    }
}
