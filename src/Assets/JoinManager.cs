/*
 * Registers a player with a hometown and a nickname. onClick_ok collapses repeated spaces, checks
 * the nickname with input_text_testor, and posts both fields with a starting gold value to the
 * join URL. It then reads the reply text for markers. On success it marks the shared user_glad as
 * joined, stores the names, slides the popup away and opens the ranking list. On every failure
 * path, release_popup hides the loading object and turns this popup's collider off again;
 * onClick_ok turned that collider on when it started.
 */
using UnityEngine;
using System.Collections;
using System;

public class JoinManager : MonoBehaviour {
    public GameObject loadingObj;
    public UILabel labelMSG;
    public UIInput input_home;
    public UIInput input_nickname;

    public GameObject rankingBtn;
    public RankingShower_manager rankingShower;
    SceneManager_Menu sceneManager;
    user_glad user;

    void Start() {
       // Both objects are looked up by name, so they must exist in the scene when this component
       // starts.
       user = GameObject.Find("0_user").GetComponent<user_glad>();
       sceneManager = GameObject.Find("0_SceneManager").GetComponent<SceneManager_Menu>();
    }
	
    IEnumerator onClick_ok() {
        GetComponent<BoxCollider>().enabled = true;
        input_text_testor itt = new input_text_testor();
        // Runs of spaces collapse to one before validation, so "new   york" becomes "new york".
        // The cleaned text is written back into the inputs.
        input_home.value = itt.remove_space(input_home.value);
        input_nickname.value = itt.remove_space(input_nickname.value);

        // Only the nickname is validated; the hometown is posted as typed, apart from space
        // collapsing and trimming. On failure the validator's message is shown and no request is
        // sent.
        if (!itt.text_test(input_nickname.value, "Nickname")) {
            labelMSG.text = itt.result_string;
            release_popup();
            yield break;
        }
        labelMSG.text = string.Empty;
        loadingObj.SetActiveRecursively(true);

        WWWForm form = new WWWForm();
        form.AddField("hometown", input_home.value.Trim());
        form.AddField("nickname", input_nickname.value.Trim());
        form.AddField("gold", 100);

        WWW www = new WWW(STATICS.url_join, form);
        // Yielding the WWW suspends the coroutine until the request completes.
        yield return www;

        if (www.error != null) {
            labelMSG.text = "Try again!";
            release_popup();
            www.Dispose();
            yield break;
        }
        // Replies are matched by substring, and "exsist" is checked before "success", so a reply
        // containing both is treated as a taken nickname.
        if (www.text.IndexOf("exsist") != -1) {
            labelMSG.text = "This nickname already exist. Change your nickname.";
            release_popup();
            www.Dispose();
            yield break;
        }

        if (www.text.IndexOf("success") != -1) {
            user.is_joined = true;
            // The stored values are the space-collapsed inputs; only the posted copies were
            // trimmed as well.
            user.nickName = input_nickname.value;
            user.homeTown = input_home.value;
            user.refresh_infos();

            labelMSG.text = "You've successfully registerd.";
            labelMSG.GetComponent<UIWidget>().color = Color.yellow;

            loadingObj.SetActiveRecursively(false);
            www.Dispose();

            GetComponent<Popup_base_component>().unShow();

            user.set_igaWorks(true, false, "join");                                  

            // The ranking shower now sees is_joined as true, so it loads the list instead of
            // showing the join popup.
            StartCoroutine(rankingShower.onClick_show_ranking(rankingBtn));

        } else {
            // Any reply that contains neither marker counts as a failure.
            labelMSG.text = "Try again!";
            release_popup();
            www.Dispose();
            yield break;
        }
    }

    /// <summary>
    /// Shared cleanup for every failure path in onClick_ok.
    /// </summary>
    void release_popup()
    {
        loadingObj.SetActiveRecursively(false);
        GetComponent<BoxCollider>().enabled = false;
    }

    /// <summary>
    /// Re-enables the ranking button and slides this popup out.
    /// </summary>
    void onClick_close()
    {
        rankingBtn.GetComponent<BoxCollider>().enabled = true;
        GetComponent<Popup_base_component>().unShow();
    }
}

/// <summary>
/// Validates text and keeps the latest failure message in result_string for the caller to display.
/// </summary>
public class input_text_testor {

    public string result_string ;

    public input_text_testor() { }

    /// <summary>
    /// index only names the field in the length message. Length is measured after lowercasing and
    /// trimming, so "  abc " counts as 3 and fails.
    /// </summary>
    public bool text_test(string in_text, string index) 
    {
        in_text = in_text.ToLower();
        in_text = in_text.Trim();

        int textSize = in_text.Length;
        // The bounds are inclusive: 4 and 15 characters both pass.
        if (textSize < 4 || textSize > 15) {
            result_string = index + " must be between 4 and 15 characters long.";
            return false;
        }

        // Each character must be a space, an a–z letter or a digit. Uppercase letters pass because
        // of the earlier ToLower.
        for (int i=0; i<in_text.Length; i++) {

            bool passFlag = false;
            string instr = in_text[i].ToString();

            instr = instr.ToLower();
            // Inner spaces pass, so "ab cd" is accepted.
            if (instr == " ") passFlag = true;

            if (instr == "a") passFlag = true;
            if (instr == "b") passFlag = true;
            if (instr == "c") passFlag = true;
            if (instr == "d") passFlag = true;
            if (instr == "e") passFlag = true;
            if (instr == "f") passFlag = true;
            if (instr == "g") passFlag = true;
            if (instr == "h") passFlag = true;

            if (instr == "i") passFlag = true;
            if (instr == "j") passFlag = true;
            if (instr == "k") passFlag = true;
            if (instr == "l") passFlag = true;
            if (instr == "m") passFlag = true;
            if (instr == "n") passFlag = true;
            if (instr == "o") passFlag = true;
            if (instr == "p") passFlag = true;

            if (instr == "q") passFlag = true;
            if (instr == "r") passFlag = true;
            if (instr == "s") passFlag = true;
            if (instr == "t") passFlag = true;
            if (instr == "u") passFlag = true;
            if (instr == "v") passFlag = true;
            if (instr == "w") passFlag = true;
            if (instr == "x") passFlag = true;
            if (instr == "y") passFlag = true;
            if (instr == "z") passFlag = true;

            if (instr == "1") passFlag = true;
            if (instr == "2") passFlag = true;
            if (instr == "3") passFlag = true;
            if (instr == "4") passFlag = true;
            if (instr == "5") passFlag = true;
            if (instr == "6") passFlag = true;
            if (instr == "7") passFlag = true;
            if (instr == "8") passFlag = true;
            if (instr == "9") passFlag = true;
            if (instr == "0") passFlag = true;

            if (passFlag == false) {
                result_string = "Please input alphanumeric characters only";
                return false;
            }
        } // end of for
        // On success result_string is not touched, so it may still hold an earlier message.
        return true;
    }

    /// <summary>
    /// Replaces repeatedly until no double space remains. Four spaces become two after the first
    /// pass and one after the second; single leading and trailing spaces stay.
    /// </summary>
    public string remove_space(string instr)
    {
        string retstr = instr;
        while (true) {
            if (retstr.IndexOf("  ") == -1) break;
            retstr = retstr.Replace("  ", " ");
        }
        return retstr;   
    }
} // end of class
