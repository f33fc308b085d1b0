/*
 * Sets up the character select scene. Start caches helpers, shows the user's gold, starts the
 * remaining-time check and the load coroutine, and shows the tutorial. Loading shuffles the game's
 * characters and their win, second-place and luck data with a single permutation, then spawns the
 * characters and hands them to helper components. The scene returns the player to the menu when
 * the app resumes from a pause, and the bet popup reads and writes its public fields.
 */
using UnityEngine;
using System.Collections;

public class SceneManager_select : MonoBehaviour {

    public Camera mainCam;
    
    public GameObject[] characterObj;
    public GameObject nowCharacter;

    [HideInInspector]
    public int now_character_index;

    [HideInInspector]
    public int[] winnerNum;
    
    [HideInInspector]
    public int[] secondNum;

    [HideInInspector]
    public bool is_betted = false;

    public GameObject temps;
    public UIInput tempInput;

    public GameObject shadowObj_prefab;

    public UILabel labelName;
    public UILabel labelPower;
    public UILabel label_odd;
    public UILabel label_remainTime;
    public UILabel label_myCoin;

    public UISprite sprite_face;

    public GameObject popup_warning;
    public GameObject popup_bet;
    public GameObject btnLeft;
    public GameObject btnRight;
    public GameObject btnSelect;
    public GameObject moneyInfos;
    public GameObject selected_particle;
    
    public GameObject spriteLOADING;
    public GameObject waiting_others_obj;


    DetailFunc_select detailFunc;
    user_glad user;
    LoadDB_manager dbManager;


    public Tutorial_manager tutorialManager;


    IEnumerator Start() {
        label_remainTime.text = string.Empty;

        
        detailFunc = GetComponent<DetailFunc_select>();
        
        user = GameObject.Find("0_user").GetComponent<user_glad>();

        label_myCoin.text = user.myGold.ToString();
        
        StartCoroutine(detailFunc.IEnum_checking_time(label_remainTime, user));
        

        StartCoroutine(IEnum_load());

        tutorialManager.show_tutorial();
        yield return null;
    }

    IEnumerator IEnum_load() {

        oneGame_infos oneGame = user.oneGameInfo;

        // The permutation comes from RandomArrays, using the first character's value as input. The
        // same randoms[i] is applied to every array, so each character keeps its own data: randoms
        // starting {2, 0, ...} makes slot 0 hold what was at index 2 in all four arrays.
        int[] randoms = GetComponent<RandomArrays>().get_characterInt(oneGame.all_characters[0]);

        // Fixed at eight slots, so the loop below needs at most eight characters and a randoms
        // array at least as long.
        int[] new_orders = new int[8];
        byte[] lucks = new byte[8];
        winnerNum = new int[8];
        secondNum = new int[8];

        for (int i = 0; i < oneGame.all_characters.Length; i++) {
            new_orders[i] = oneGame.all_characters[randoms[i]];
            winnerNum[i] = oneGame.win_number[randoms[i]];
            secondNum[i] = oneGame.second_number[randoms[i]];
            lucks[i] = oneGame.lucky[randoms[i]];
        }
        // The shuffled arrays replace those in the shared game info; the luck bytes are not
        // written back but copied onto the spawned characters.
        oneGame.all_characters = new_orders;
        oneGame.win_number = winnerNum;
        oneGame.second_number = secondNum;
        
        characterObj = detailFunc.Load_Character(oneGame.all_characters, GameObject.Find("Characters"), new Vector3(-29.4f, -0.19f, -1.1f), new Vector3(0, 90, 0), 1.1f);




        // Luck is assigned by index, so this relies on characterObj[i] being the character at
        // shuffled index i.
        characterObj = get_charactersLuck(characterObj, lucks);

        nowCharacter = characterObj[0];
        
        
        StartCoroutine(GetComponent<BtnMessage_reciever>().IEnum_setCharacter_infos(nowCharacter, 0, false));

        detailFunc.set_characters_fighting_information(characterObj);
        
        detailFunc.make_shadowObj(characterObj, shadowObj_prefab);

        yield return null;

    }


    /// <summary>
    /// 어플 화면을 빠져나가면 발생
    /// </summary>
    void OnApplicationPause(bool pauseStatus) {
        // Acts when pauseStatus is false, that is on resume; once the user is cached and outside
        // tutorial test mode, the scene is left for the menu.
        if (pauseStatus == false) {
            if (user == null || user.is_tutorial_testMode) {
                return;
            }

            print("paused");
            onClick_toMenu();
        }
    }

    void onClick_toMenu() {
        print("toMenu");
        // Destroyed immediately, before the level load begins, so that object is gone when the
        // menu scene starts.
        DestroyImmediate(GameObject.Find("1_PathComponents"));

        Application.LoadLevel("1_Menu");
    }

    GameObject[] get_charactersLuck(GameObject[] in_charactrers, byte[] lukcy) {
        for (int i = 0; i < in_charactrers.Length; i++) {
            // Modifies the given objects in place and returns the same array; lukcy needs at least
            // as many entries as there are characters.
            in_charactrers[i].GetComponent<Common_character_manager>().temp_luck = lukcy[i];
        }


        return in_charactrers;
    }

    public void show_waiting_obj(float aniTime) {
        StartCoroutine(detailFunc.IEnum_Show_waiting_obj(aniTime));
    }

}
