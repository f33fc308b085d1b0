/*
 * Builds and animates the character selection scene. It instantiates the roster from Resources,
 * spaces the characters along x, starts their idle animations at random speeds, and attaches
 * shadow and fighting components. It also runs the countdown that, on reaching zero, either
 * charges the bet and calls BtnMessage_reciever.goTo_game or shows the warning popup. A further
 * coroutine slides the waiting message endlessly. The timer and waiting coroutines use the
 * SceneManager_select fetched in Start, so they must be started after Start has run.
 */
using UnityEngine;
using System.Collections;


public class DetailFunc_select : MonoBehaviour {

    // (OTHERS)	//
    private SceneManager_select sceneManager;

    // [ START & UPDATE ] ========================================================= // 

    // 초기화 메소드
    void Start() {
        this.sceneManager = this.GetComponent<SceneManager_select>();
    }

    // [ EXTEND FUNC ] ============================================================ // 
    
    // (FUNC : characters)	//
    // 캐릭터 코드 목록에 해당하는 캐릭터들을 불러옴
    public GameObject[] Load_Character(int[] characters, GameObject parentObj, Vector3 standard_localPos, Vector3 angles, float gapX) {
        // One slot per code, returned in the same order as the codes.
        GameObject[] retArr = new GameObject[characters.Length];

        
        for (int i = 0; i < retArr.Length; i++) {
            string characterCode = characters[i].ToString();
            // The prefab path is "Characters/" plus the numeric code, so code 12 loads
            // "Characters/12".
            GameObject load_asset = Resources.Load("Characters/" + characterCode) as GameObject;
            GameObject new_character = Instantiate(load_asset) as GameObject;

            // 부모, 좌표값, 회전값 세팅
            new_character.transform.parent = parentObj.transform;
            new_character.transform.localPosition = standard_localPos;
            new_character.transform.localEulerAngles = angles;

            // 갭만큼 차이남
            Vector3 nowPos = standard_localPos;
            // Character i sits gapX * i to the right of the base position, so gapX 3 puts index 2
            // at x + 6. This overwrites the earlier localPosition assignment.
            nowPos.x = nowPos.x + gapX * i;
            new_character.transform.localPosition = nowPos;

            // 캐릭터 랩핑하기 Wrapping..........
            retArr[i] = new_character;

            // 이름에서 clone을 제거함
            new_character.name = new_character.name.Replace("(Clone)",string.Empty);


            // 몬스터일 경우
            if (new_character.GetComponent<Common_character_manager>().status == Common_character_manager.STATUS.MONSTER) {
                // Codes up to 875 play the clip "Idle1"; higher codes play "Idle".
                int num = System.Convert.ToInt32(new_character.name);
                if (num <= 875) {
                    new_character.transform.Find("root").GetComponent<Animation>().Play("Idle1");
                    // A random speed between 0.8 and 1 gives each character its own idle pace.
                    new_character.transform.Find("root").GetComponent<Animation>()["Idle1"].speed = UnityEngine.Random.Range(0.8f, 1);
                }
                else {
                    new_character.transform.Find("root").GetComponent<Animation>().Play("Idle");
                    new_character.transform.Find("root").GetComponent<Animation>()["Idle"].speed = UnityEngine.Random.Range(0.8f, 1);
                }
            }
            // 기사일 경우
            else if(new_character.GetComponent<Common_character_manager>().status == Common_character_manager.STATUS.KNIGHT) {
                new_character.transform.Find("root").GetComponent<Animation>().Play("Idle");
                new_character.transform.Find("root").GetComponent<Animation>()["Idle"].speed = UnityEngine.Random.Range(0.8f, 1);
            }
            // 그 외 인간일경우
            else {
                print(new_character.name);
                // For other characters, only the speed of the "Idle" clip is set, one second
                // later; no clip is played here.
                StartCoroutine(IEnum_setSpeed(new_character));
                
            }
        }
        return retArr;
    }

    IEnumerator IEnum_setSpeed(GameObject characterObj) {
        yield return new WaitForSeconds(1);
        characterObj.transform.Find("root").GetComponent<Animation>()["Idle"].speed = UnityEngine.Random.Range(0.8f, 1);
    }


    // (FUNC : shadow obj)	//
    // 그림자 객체를 만듬
    public void make_shadowObj(GameObject[] characters, GameObject shadow_prefab) {
        for (int i = 0; i < characters.Length; i++) {
            GameObject shadowObj = Instantiate(shadow_prefab) as GameObject;
            // Each shadow becomes a sibling of its character under the same parent.
            shadowObj.transform.parent = characters[i].transform.parent;
            shadowObj.GetComponent<ShadowObj>().targetOb = characters[i];
            shadowObj.transform.localScale = Vector3.one;
            shadowObj.transform.localEulerAngles = Vector3.zero;

            // 캐릭터와 그림자를 연결해준다
            characters[i].AddComponent<Characters_shadow>();
            characters[i].GetComponent<Characters_shadow>().myShaodw = shadowObj.GetComponent<ShadowObj>();
        }
        
    }


    // (FUNC : character Fighting Information)	//
    // 캐릭터의 파워에 해당하는 정보들을 입력함.
    public void set_characters_fighting_information(GameObject[] characters) {
        for (int i = 0; i < characters.Length; i++) {
            characters[i].AddComponent<Character_fighting_manager>();

            // Chained assignment: hp and strength both start at the character's base strength.
            characters[i].GetComponent<Character_fighting_manager>().strength = characters[i].GetComponent<Character_fighting_manager>().hp =  characters[i].GetComponent<Common_character_manager>().strength;
        }
    }


    // (FUNC : game time curing )	//
    // 영구히 줄어드는 게임의 남은시간 (한번만 클래스 내부에서 쓰임)
    public IEnumerator IEnum_checking_time(UILabel labelTime, user_glad user) {
        while (true) {
            yield return 0;
            // Seconds left, truncated to int: the game's stamp minus the user's current stamp.
            int gap = (int)(user.oneGameInfo.timeStamp - user.now_timeStamp);

            // 점점 줄어들던 시간이 0이되면 게임씬으로 넘어감.
            if (gap < 0) { 
                gap = 0;
                yield return 0; 
            }
            labelTime.text = gap.ToString();

            // While the tutorial is shown, the label still updates, but the loop cannot end.
            if (sceneManager.tutorialManager.isShowing) {
                continue;    
            }

            if (gap == 0) {
                break;
            }


        }
        // 배팅을 했을때에만 게임으로 이동
        if (GetComponent<SceneManager_select>().is_betted) {
            // Gold is deducted only here, right before moving to the game.
            user.myGold = user.myGold - user.betGold;
            user.refresh_infos();
            user.set_igaWorks(true, true, "play_game");
            this.GetComponent<BtnMessage_reciever>().goTo_game();
        }
        // 배팅을 하지 않았을 경우 팝업창이 튀어나옴
        else {
            GameObject popup_warning = GetComponent<SceneManager_select>().popup_warning;
            // The popup is activated and, after half a second, slides to local y 0.
            popup_warning.SetActiveRecursively(true);
            yield return new WaitForSeconds(0.5f);
            LeanTweenJ.Move_local_y(popup_warning, 0, 0.75f, LeanTweenType.easeOutSine);
        }
    }


    // (FUNC : waiting others Obj)	//
    // 다른 유저 입장 대기 메시지
    public IEnumerator IEnum_Show_waiting_obj(float aniTime) {
        GameObject targetObj = sceneManager.waiting_others_obj;
        Vector3 oriPos = targetObj.transform.localPosition;
        while (true) {
            // 왼쪽으로 보낸후에
            LeanTweenJ.Move_local_x(targetObj, -730, aniTime, LeanTweenType.linear);
            yield return new WaitForSeconds(aniTime);
            // 원래 위치로 옮김
            targetObj.transform.localPosition = oriPos;
        }
    }
}
