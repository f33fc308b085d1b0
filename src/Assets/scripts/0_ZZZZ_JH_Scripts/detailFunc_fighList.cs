/*
 * Builds and keeps up a list of upcoming games shown as UI rows. save_datas_to_user loads game
 * records for the current and the next hour into the user object. getGameinfos_20 filters those
 * records to games opening soon, and makeList_Item turns them into rows cloned from a prefab. A
 * coroutine started in Start runs once per frame, rewriting each row's countdown label. When a
 * game is about to open, it destroys every row and has sceneManager_fightList rebuild the list.
 * The listItems array and the user object found by the name "0_user" are the state these methods
 * share.
 */
using UnityEngine;
using System;
using System.Collections;

public class detailFunc_fighList : MonoBehaviour {

    // (PRIVATE : For Private Allocation)	//
    private user_glad user;

    [HideInInspector]
    public GameObject[] listItems;

    /// <summary>
    /// When set, this forces one full rebuild on the next pass of the coroutine, and the rebuild
    /// clears it again.
    /// </summary>
    public bool is_test_refresh;
    // [ START & UPDATE ] ========================================================= // 

    // (초기화)
    void Start() {
        this.user = GameObject.Find("0_user").GetComponent<user_glad>();

        // ListView에 대한 라벨들을 수정하도록 함.
        StartCoroutine(IEnum_Updating_listView()); 
    }
    // ListView에 대한 라벨(오픈아이템)들을 수정하도록 함.
    IEnumerator IEnum_Updating_listView() {
        int now_timeStmap = 0; 
        int list_timeStamp = 0;
        int gap = 0;
        int index = 0;
        // Every pass ends with a yield, so the loop checks all rows once per frame for as long as
        // the component lives.
        while (true) {
            // 리스트 아이템을 다 만든후에 실행되도록함!
            if (listItems == null) {
                // Waits frame by frame until makeList_Item, or a rebuild, has filled listItems.
                yield return 0;
                continue;
            }

            bool is_refresh = false;
            // 리스트의 각요소들을 루프 돌리며 살펴본다
            for(index=0 ; index< listItems.Length ; index++) {
                // 유저의 시간과 각각의 아이템들의 시간을 뽑는다
                now_timeStmap = (int)user.now_timeStamp;
                list_timeStamp = listItems[index].GetComponent<listItem_manager>().timeStamp;

                // 차이를 파악하여 몇가지 경우로 다른 라벨을 출력하도록 한다
                gap = list_timeStamp - now_timeStmap;
                // 오픈 10초 전이면
                if (gap < 11) {
                    // 리프레시하도록하고 루프를 빠져나가도록 예약
                    is_refresh = true;
                    // Setting index past Length ends the for loop early, so the rows after this
                    // one keep last frame's label until the rebuild.
                    index = 99999;
                }
                // 오픈시간까지 1분 미만이면 초단위
                else if (gap < 70) {
                    // The shown count is the time left until the rebuild point, not until the
                    // opening: a gap of 45 shows "35 Secs" and a gap of 11 shows "1 Sec", so this
                    // branch always shows 1 to 59.
                    gap -= 10;
                    listItems[index].GetComponent<listItem_manager>().label_open_info.text = gap.ToString() +" Sec";
                    if (gap > 1) {
                        listItems[index].GetComponent<listItem_manager>().label_open_info.text += "s";
                    }
                    
                }

                // 그외에 분단위
                else {
                    // Integer division rounds down, so a gap of 70 to 119 shows "1 Min" and a gap
                    // of 125 shows "2 Mins".
                    int mins = gap / 60;
                    listItems[index].GetComponent<listItem_manager>().label_open_info.text = mins.ToString() + " Min";
                    if (mins > 1) {
                        listItems[index].GetComponent<listItem_manager>().label_open_info.text += "s";
                    }
                    
                }
            }

            // 아이템들에 대한 레프레시가 필요할 시에는 전체 재생성
            if (is_refresh || is_test_refresh) {
                // 기존에 만들었던 리스트들을 날려버린후에
                for (int i = 0; i < listItems.Length; i++) {
                    // DestroyImmediate removes the rows within this frame, before the array is
                    // dropped and rebuilt.
                    DestroyImmediate(listItems[i]);
                }

                // 처음부터 다시 생성을 한다.
                // 게임 메니저의 리프레시 진행
                listItems = null;
                // Both flags are cleared so the next pass does not rebuild again straight away.
                is_refresh = false;
                is_test_refresh = false;
                // Waits one frame after the destruction before asking the scene manager on this
                // same object to rebuild.
                yield return 0;
                this.GetComponent<sceneManager_fightList>().makeList();
            }


            yield return 0;
        }
    }
    // [ EXTEND FUNC ] ============================================================ // 

    // 게임 DB의 정보들을 끌어와서 유저의 정보에 집어넣도록 함.
    public void save_datas_to_user() {
        // Looks the user up again because this can run before Start has set the field.
        this.user = GameObject.Find("0_user").GetComponent<user_glad>();

        TimeStamp_manager stampManager = new TimeStamp_manager();

        DateTime now_dayTime = stampManager.stamp_to_dateTime((int)user.now_timeStamp);
        // Adding one hour makes the two loads cover the current hour and the next one.
        DateTime aft_dayTime = now_dayTime.AddHours(1);

        print("torrotia load1");
        print(now_dayTime.ToString());
        print(user.now_timeStamp);


        // 데이터베이스에서 게임 정보들을 불러온다.
        LoadDB_manager db = new LoadDB_manager();
        ArrayList game_nowTime = db.loadDB(now_dayTime);
        print("torrotia load2 "+game_nowTime.Count.ToString());
        ArrayList game_aftTime = db.loadDB(aft_dayTime);
        print("torrotia load3 "+game_aftTime.Count.ToString());

        
        // The second list is appended into game_nowTime itself, so allGame is that same list
        // object.
        ArrayList allGame = unionArrayList(game_nowTime, game_aftTime);
        user.gameData_List = allGame;
        print(user.gameData_List.Count);
    }
    public oneGame_infos[] getGameinfos_20() {
        // user의 게임 정보들에서 시간을 비교하여 필요한 정보들만 골라낸다.
        ArrayList list_games = new ArrayList();

        for (int i = 0; i < user.gameData_List.Count; i++) {
            oneGame_infos item = (oneGame_infos)user.gameData_List[i];

            int item_stamp = item.timeStamp;
            double gap = item_stamp - user.now_timeStamp;
            // Keeps only games opening more than 10 and fewer than 1200 seconds (30*40) from now.
            // The lower bound matches the coroutine's rebuild point of a gap under 11.
            if (gap > 10 && gap < (30 * 40)) {
                list_games.Add(item);
            }
        }

        // 10개 미만일경우는 메뉴로 리턴시킨다
        if (list_games.Count < 10) {
            // With fewer than 10 games the menu scene is loaded, yet this method still goes on to
            // build and return the short array.
            Resources.UnloadUnusedAssets();
            Application.LoadLevel("1_Menu");
        }

        // 골라낸 정보들을 배열로 보낸다.
        oneGame_infos[] gameInfos20 = new oneGame_infos[list_games.Count];
        for (int i = 0; i < list_games.Count; i++) {
            gameInfos20[i] = (oneGame_infos)list_games[i];
        }

        return gameInfos20;
    }

    // 하나의 리스트 아이템을 만듬.
    public void makeList_Item(oneGame_infos[] gameInfos20, GameObject listItem_prefab, float gapY) {
        // The template is switched on so its clones start active, and it is switched off again at
        // the end so only the clones show.
        listItem_prefab.SetActiveRecursively(true);

        listItems = new GameObject[gameInfos20.Length];
        for(int i=0 ; i< gameInfos20.Length; i++) {
            // 하나의 아이템을 만든다
            listItems[i] = Instantiate(listItem_prefab) as GameObject;
            listItems[i].transform.parent = listItem_prefab.transform.parent;
            listItems[i].transform.localScale = Vector3.one;
            Vector3 pos = listItem_prefab.transform.localPosition;
            listItems[i].transform.localPosition = pos;
            // Each row is offset from the template by gapY times its index; with gapY of -80, row
            // 2 sits 160 units below the template.
            pos.y = pos.y + gapY * i;
            listItems[i].transform.localPosition = pos;

            // 해당 아이템의 정보를 채운다
            listItem_manager listItem = listItems[i].GetComponent<listItem_manager>();
            string labelText = string.Empty;
            // Modes that match none of these checks leave the label empty.
            if (gameInfos20[i].mode == oneGame_infos.MODE.HUMAN1 || gameInfos20[i].mode == oneGame_infos.MODE.HUMAN3) {
                labelText = "MILITIA & WARRIOR";
            }
            if (gameInfos20[i].mode == oneGame_infos.MODE.HUMAN2) {
                labelText = "HUMAN & HUMAN";
            }
            if (gameInfos20[i].mode == oneGame_infos.MODE.KNIGHT_MONSTER) {
                labelText = "KNIGHT & MONSTER";
            }
            if (gameInfos20[i].mode==oneGame_infos.MODE.MIX) {
                labelText = "ALL STAR";
            }
            listItem.label_status.text =  labelText;
            // Every row starts locked, dimmed to 0.6 alpha, not animated and not clickable.
            listItem.label_status.GetComponent<UIWidget>().alpha = 0.6f;
            listItem.label_open_info.GetComponent<UIWidget>().alpha = 0.6f;
            listItem.label_status.GetComponent<TweenScale>().enabled = false;
            listItem.label_open_info.GetComponent<TweenScale>().enabled = false;
            listItem.label_open_info.text = string.Empty;
            listItem.sprite_lock.gameObject.SetActive(true);
            listItem.sprite_play.gameObject.SetActive(false);
            listItem.gameObject.GetComponent<UIButton>().enabled = false;

            // Only the first two rows of the array are unlocked. Their button calls
            // onClick_toSelect1 or onClick_toSelect2, and a copy of the background is added as a
            // lit border.
            if (i == 0 || i == 1) {
                listItem.is_opend = true;
                listItem.label_status.GetComponent<UIWidget>().alpha = 1f;
                listItem.label_open_info.GetComponent<UIWidget>().alpha = 1f;
                listItem.label_status.GetComponent<TweenScale>().enabled = true;
                listItem.label_open_info.GetComponent<TweenScale>().enabled = true;
                listItem.sprite_play.gameObject.SetActive(true);
                listItem.sprite_lock.gameObject.SetActive(false);
                listItem.gameObject.GetComponent<UIButton>().enabled = true;
                listItem.gameObject.GetComponent<UIButtonMessage>().functionName = "onClick_toSelect" + (i + 1);
                GameObject lightBorder = Instantiate(listItem.spriteBG.gameObject) as GameObject;
                lightBorder.transform.parent = listItem.spriteBG.gameObject.transform.parent;
                lightBorder.transform.localPosition = listItem.spriteBG.gameObject.transform.localPosition;
                lightBorder.transform.localScale = listItem.spriteBG.gameObject.transform.localScale;
            }

            int timeStamp = gameInfos20[i].timeStamp;
            // The coroutine reads this stamp each frame to work out the row's countdown.
            listItem.timeStamp = timeStamp;
        }

        listItem_prefab.SetActiveRecursively(false);
    }

    // Temp Functions	//
    private ArrayList unionArrayList(ArrayList list1, ArrayList list2) {
        // Adds every item of list2 to the end of list1, so the caller's first list is changed and
        // then returned.
        for (int i = 0; i < list2.Count; i++) {
            list1.Add(list2[i]);
        }
        return list1;
    }
}
