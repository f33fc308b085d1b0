/*
 * Shows a ranking list to joined players; players who have not joined see the join popup instead.
 * For joined players, onClick_show_ranking runs the RankingNetWorker's record update and ranking
 * fetch in order. If either sets is_failed, it stops with a retry message. Otherwise it builds one
 * row per JSON entry and slides the list in. IEnum_unshow_rankingList slides the list out,
 * destroys the rows and re-enables the opening button. listItems and rankingBtn are set while
 * showing and read while hiding, so hiding assumes the list was shown.
 */
using UnityEngine;
using System.Collections;
using System;

public class RankingShower_manager : MonoBehaviour {

    public GameObject loadingObj;
    public GameObject popup_bg;
    public GameObject popup_fg;

    public UIScrollBar scrollBar;

    public GameObject itemPrefab;
    public UILabel labelMyranking;

    GameObject rankingBtn;
    RankingNetWorker rankingNetworker;
    SceneManager_Menu sceneManager;
    user_glad user;

    GameObject dimdObj;
    /// <summary>
    /// Rows built by IEnum_makeList, kept so destroyItemList can remove them.
    /// </summary>
    GameObject[] listItems;

    void Start() {
        // popup_bg must have a direct child named dimd.
        dimdObj = popup_bg.transform.Find("dimd").gameObject; 
        GameObject userObj = GameObject.Find("0_user");
        sceneManager = GameObject.Find("0_SceneManager").GetComponent<SceneManager_Menu>();
        user = userObj.GetComponent<user_glad>();
        rankingNetworker = userObj.GetComponent<RankingNetWorker>();
    }

    public IEnumerator onClick_show_ranking(GameObject btnObj) {
        // The button stays disabled until a failure path or the hide routine enables it again.
        btnObj.GetComponent<BoxCollider>().enabled = false;

        if (!user.is_joined) { 
           // if isn't , can't see ranking list;
            sceneManager.popup_join.GetComponent<Popup_base_component>().Show();
            yield break;
        }

        user.set_igaWorks(false, true, "show_ranking");

        rankingBtn = btnObj;
        loadingObj.GetComponent<LoadingObj_manager>().label_loading_msg.text = "LOADING RANKING LIST...";
        loadingObj.SetActiveRecursively(true);

        // The record update must finish before the ranking is fetched; both steps report through
        // the shared is_failed flag.
        yield return StartCoroutine(rankingNetworker.IEnum_updateRecord());

        if (rankingNetworker.is_failed) {  // ENUM_UPDATE RECORD ERROR
            // The loading object shows the retry text for 1.5 seconds and then hides.
            yield return StartCoroutine(IEnum_effect_fail());

            btnObj.GetComponent<BoxCollider>().enabled = true;
            yield break;
        }

        yield return StartCoroutine(rankingNetworker.IEnum_getRanking());

        if (rankingNetworker.is_failed) {
            yield return StartCoroutine(IEnum_effect_fail());

            btnObj.GetComponent<BoxCollider>().enabled = true;
            yield break;
        }

        loadingObj.SetActiveRecursively(false);
        popup_bg.SetActiveRecursively(true);

        setMyRanking();
        yield return StartCoroutine(IEnum_makeList());
        // The slide-in is started without waiting for it.
        StartCoroutine(IEnum_show_rankingList());
    }

    IEnumerator IEnum_effect_fail() {
        loadingObj.GetComponent<LoadingObj_manager>().label_loading_msg.text = "TRY AGAIN.....";
        yield return new WaitForSeconds(1.5f);
        loadingObj.SetActiveRecursively(false);
    }

    IEnumerator IEnum_show_rankingList() {
        LeanTweenJ.Move_local_y(popup_fg, 0f, 0.75f, LeanTweenType.easeOutSine);
        LeanTweenJ.Move_local_y(popup_bg, 0f, 0.75f, LeanTweenType.easeOutSine);
        dimdObj.GetComponent< BoxCollider >().enabled = true;
        yield return null;
    }

    /// <summary>
    /// btnObj may be null. rankingBtn, saved when the list was shown, is enabled at the end either
    /// way.
    /// </summary>
    public IEnumerator IEnum_unshow_rankingList(GameObject btnObj) {
        
        if (btnObj != null)  btnObj.GetComponent<BoxCollider>().enabled = false;
        LeanTweenJ.Move_local_y(popup_fg, 550f, 0.75f, LeanTweenType.easeInSine);
        LeanTweenJ.Move_local_y(popup_bg, 550f, 0.75f, LeanTweenType.easeInSine);
        // Waits for the full 0.75-second tween before disabling the dim collider, destroying the
        // rows and hiding the background.
        yield return new WaitForSeconds(0.75f);
        dimdObj.GetComponent< BoxCollider >().enabled = false;
        destroyItemList();
        popup_bg.SetActiveRecursively(false);
        if (btnObj != null)  btnObj.GetComponent<BoxCollider>().enabled = true;
        rankingBtn.GetComponent<BoxCollider >().enabled = true;
    }

    void destroyItemList() {
        // Requires IEnum_makeList to have run, since listItems is only assigned there.
        for (int i = 0; i < listItems.Length; i++) {
            DestroyImmediate(listItems[i]);
        }
    }


    IEnumerator IEnum_makeList() {
        yield return null;
        // Json_txt must decode to a list of tables whose nickname, hometown and gold values are
        // strings. List order gives the rank.
        ArrayList rankingArray = (ArrayList)NGUIJson.jsonDecode(rankingNetworker.Json_txt);
        listItems = new GameObject[rankingArray.Count];
        // The template is activated so its clones start active, then deactivated again after the
        // loop.
        itemPrefab.SetActiveRecursively(true);

        for (int i = 0; i < rankingArray.Count; i++) {
            Hashtable rankTable = (Hashtable)rankingArray[i];
            string rank = (i+1).ToString();
            string nickName = (string)rankTable["nickname"];
            string homeTown = (string)rankTable["hometown"];
            string gold = (string)rankTable["gold"];
            print (rank + " " + nickName + " " + homeTown + " " + gold);

            GameObject temp = GameObject.Instantiate(itemPrefab) as GameObject;
            temp.transform.parent = itemPrefab.transform.parent;
            temp.transform.localScale = itemPrefab.transform.localScale;
            Vector3 pos_prefab = itemPrefab.transform.localPosition;
            temp.transform.localPosition = pos_prefab;
            Vector3 pos = pos_prefab;
            // Rows stack 80 units apart below the template, so the third row (i = 2) sits 160
            // units lower.
            pos.y = pos.y - 80 * i;
            temp.transform.localPosition = pos;

            temp.GetComponent<RankingItem_manager>().labelRanking.text = rank + ".";
            temp.GetComponent<RankingItem_manager>().labelIdentity.text = nickName + " of " + homeTown;

            // A blank hometown shows only the nickname, without " of ".
            if (homeTown.Trim() == string.Empty) {
                temp.GetComponent<RankingItem_manager>().labelIdentity.text = nickName;
            }
            temp.GetComponent<RankingItem_manager>().label_gold.text = gold;
            listItems[i] = temp;
        }
        itemPrefab.SetActiveRecursively(false);
        // The scroll bar is reset to 0 after each rebuild.
        scrollBar.value = 0f;
        yield return null;
    }

    void setMyRanking() {
        labelMyranking.text = "MY RANKING :  ";
        // Ranks ending in 11, 12 or 13 take "th": 11 gives 11th and 112 gives 112th. Otherwise the
        // last digit decides, so 21 gives 21st, 102 gives 102nd and 23 gives 23rd.
        bool isTeen = rankingNetworker.myRanking % 100 >= 11 && rankingNetworker.myRanking % 100 <= 13;

        if (!isTeen && rankingNetworker.myRanking % 10 == 1) {
            labelMyranking.text += rankingNetworker.myRanking.ToString() + "st";
        } else if (!isTeen && rankingNetworker.myRanking % 10 == 2) {
            labelMyranking.text += rankingNetworker.myRanking.ToString() + "nd";
        } else if (!isTeen && rankingNetworker.myRanking % 10 == 3) {
            labelMyranking.text += rankingNetworker.myRanking.ToString() + "rd";
        } else {
            labelMyranking.text += rankingNetworker.myRanking.ToString() + "th";
        }
    }
} // end of class
