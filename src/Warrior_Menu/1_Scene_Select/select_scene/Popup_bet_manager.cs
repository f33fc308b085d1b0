/*
 * Runs the betting popup on the character select screen. Showing it activates the popup, writes
 * the user's bet maximum into the input's label and calls the shared popup component. The OK
 * handler parses the typed amount and checks it against that maximum and the user's gold. On
 * success it records the bet on the user and scene manager, hides the selection buttons and the
 * popup, and starts an endless animation loop for the chosen character. That loop stalls once the
 * scene's remaining-time label reads below 10.
 */
using UnityEngine;
using System.Collections;

public class Popup_bet_manager : MonoBehaviour {

    public UIInput input;
    public UILabel label_warning;

    SceneManager_select sceneManager;
    user_glad user;

    /// <summary>
    /// Caches the user and scene manager by object name; onClick_ok and the animation coroutines
    /// read sceneManager, so they need this to have run.
    /// </summary>
    void Start() {
        user = GameObject.Find("0_user").GetComponent<user_glad>();
        sceneManager = GameObject.Find("0_SceneManager").GetComponent<SceneManager_select>();
    }

    public IEnumerator IEnum_show_this() {
        gameObject.SetActiveRecursively(true);
        set_input_inis();


        label_warning.text = string.Empty;


        GetComponent<Popup_base_component>().Show();


        yield return null;

    }

    public IEnumerator IEnum_unShow_this() {
        GetComponent<Popup_base_component>().unShow();
        // The 0.71 second wait comes after unShow is called and before the input is cleared and
        // the SpriteDimd child's collider is turned off.
        yield return new WaitForSeconds(0.71f);
        input.value = string.Empty;

        transform.Find("SpriteDimd").GetComponent<BoxCollider>().enabled = false;
    }



    void set_input_inis() {
        user_glad user = GameObject.Find("0_user").GetComponent<user_glad>();
        // Shows the limit as the input's label text, e.g. "MAX :  1000" for a maximum of 1000.
        input.label.text = "MAX :  " +  user.get_bet_maximum().ToString();

    }

    IEnumerator onClick_ok(GameObject btnObj) {

        // Disabled while the handler runs so repeated taps cannot submit twice; every branch
        // enables it again one frame later.
        btnObj.GetComponent<BoxCollider>().enabled = false;
        user_glad user = GameObject.Find("0_user").GetComponent<user_glad>();

        string input_value = input.value.Trim();
        int bet_mount = 0;

        // Anything that fails to parse, including values beyond Int32 range, leaves bet_mount at
        // 0. That case falls into the final else, which clears the input with no warning; zero and
        // negative numbers go there too.
        if (input_value != string.Empty && can_convert(input_value)) {
            bet_mount = System.Convert.ToInt32(input_value);
            print(bet_mount);
        }

        if (bet_mount > 0) {
            print(user.get_bet_maximum());
            print(bet_mount);

            // Checks run in order, maximum first, then gold. Example: input " 500 " with a maximum
            // of 1000 and 300 gold trims to 500, passes the maximum and fails the gold check.
            if (user.get_bet_maximum() < bet_mount) {
                input.value = string.Empty;
                label_warning.text = "You exceed the maximum limit.";
            } else if (bet_mount > user.myGold) {
                input.value = string.Empty;
                label_warning.text = "Not enough gold!";
            } else {

                // 배팅을 한다
                label_warning.text = string.Empty;

                sceneManager.btnLeft.SetActiveRecursively(false);
                sceneManager.btnRight.SetActiveRecursively(false);
                sceneManager.btnSelect.SetActiveRecursively(false);

                LeanTweenJ.Move_local_x(sceneManager.moneyInfos, 140, 0.5f, LeanTweenType.easeInOutSine);

                user.betGold = bet_mount;
                sceneManager.is_betted = true;
                // Gold is not subtracted here; the label shows the balance with the pending bet in
                // brackets, e.g. "300 (-100)".
                sceneManager.label_myCoin.text = user.myGold.ToString() + " (-" + user.betGold.ToString() + ")";

                StartCoroutine(IEnum_unShow_this());

                sceneManager.selected_particle.SetActiveRecursively(true);
                sceneManager.selected_particle.transform.parent = sceneManager.gameObject.transform;


                
                StartCoroutine(IEnum_show_animations());
                sceneManager.show_waiting_obj(10f);

            }
        } else {
            input.value = string.Empty;
            label_warning.text = string.Empty;
        }

        yield return null;

        btnObj.GetComponent<BoxCollider>().enabled = true;

    }

    /// <summary>
    /// Returns whether Convert.ToInt32 succeeds; format and overflow exceptions both map to false,
    /// so the caller parses the same string twice.
    /// </summary>
    bool can_convert(string inStr) {
        try {
            inStr = inStr.Trim();
            int temps = System.Convert.ToInt32(inStr);
            return true;


        } catch (System.Exception) {
            return false;
        }
    }

    void set_odd_refresh(int betMount, user_glad user) {
        // Each payout is the bet times an odd, truncated toward zero by the int cast: a bet of 100
        // with win_odd 1.5 gives 150, and with second_odd 0.25 gives 25.
        int first = (int)(betMount * user.win_odd);
        int second = (int)(betMount * user.second_odd);

        sceneManager.label_odd.text = "1th :  + " + first.ToString() + " GOLD \r\n";
        sceneManager.label_odd.text += "2th :  + " + second.ToString() + " GOLD ";
    }


    /// <summary>
    /// Cycles the chosen character through four animation steps forever, choosing clips by status.
    /// Militia and warriors play Idle2, Talk, Idle2, then a random Digging or Build1; knights
    /// alternate Idle2 and Jump. Other statuses play nothing, so while time remains each step just
    /// passes a frame. Each step first runs IEnum_ready_for_fight, which can stall the loop.
    /// </summary>
    IEnumerator IEnum_show_animations() {
        
        Common_character_manager characterManager = sceneManager.nowCharacter.GetComponent<Common_character_manager>();
        Animation animation = characterManager.gameObject.transform.Find("root").gameObject.GetComponent<Animation>();

        while (true) {

            yield return StartCoroutine(IEnum_ready_for_fight(animation));
            
            if(characterManager.status == Common_character_manager.STATUS.MILITIA || characterManager.status == Common_character_manager.STATUS.WARRIOR){
                print("idle2");
                animation.CrossFade("Idle2");
                // Integer Random.Range excludes its upper bound, so this waits 2 or 3 seconds;
                // Range(4, 5) below always gives 4.
                yield return new WaitForSeconds(UnityEngine.Random.Range(2, 4));
            }
            
            if (characterManager.status == Common_character_manager.STATUS.KNIGHT ) {
                animation.CrossFade("Idle2");
                yield return new WaitForSeconds(UnityEngine.Random.Range(4, 5));
            }

            
            
            yield return StartCoroutine(IEnum_ready_for_fight(animation));
            
            if (characterManager.status == Common_character_manager.STATUS.MILITIA || characterManager.status == Common_character_manager.STATUS.WARRIOR) {
                animation.CrossFade("Talk");
                yield return new WaitForSeconds(UnityEngine.Random.Range(2, 4));
            }
            
            if (characterManager.status == Common_character_manager.STATUS.KNIGHT ) {
                animation.CrossFade("Jump");
                animation["Jump"].speed = 1;
                yield return new WaitForSeconds(0.833f);
            }
            

            yield return StartCoroutine(IEnum_ready_for_fight(animation));
            
            if (characterManager.status == Common_character_manager.STATUS.MILITIA || characterManager.status == Common_character_manager.STATUS.WARRIOR) {
                animation.CrossFade("Idle2");
                yield return new WaitForSeconds(UnityEngine.Random.Range(2, 4));
            }

            if (characterManager.status == Common_character_manager.STATUS.KNIGHT) {
                animation.CrossFade("Idle2");
                yield return new WaitForSeconds(UnityEngine.Random.Range(4, 5));
            }



            yield return StartCoroutine(IEnum_ready_for_fight(animation));
            
            if (characterManager.status == Common_character_manager.STATUS.MILITIA || characterManager.status == Common_character_manager.STATUS.WARRIOR) {
                // An even roll from 0..99 picks Digging and an odd one picks Build1, an even
                // split.
                if (UnityEngine.Random.Range(0, 100) % 2 == 0)
                    animation.CrossFade("Digging");
                else
                    animation.CrossFade("Build1");

                yield return new WaitForSeconds(UnityEngine.Random.Range(2, 4));
            }

            if (characterManager.status == Common_character_manager.STATUS.KNIGHT) {
                animation.CrossFade("Jump");
                animation["Jump"].speed = 1;
                yield return new WaitForSeconds(0.833f);
            }



        }
        
    }

    /// <summary>
    /// Parses the scene's remaining-time label as an integer. Below 10 it crossfades to Idle and
    /// waits 1,000,000 seconds, which holds the calling loop for the rest of the scene; otherwise
    /// it returns after one frame.
    /// </summary>
    IEnumerator IEnum_ready_for_fight(Animation animation) {

        string timeStr = sceneManager.label_remainTime.text;

        if (System.Convert.ToInt32(timeStr) < 10) {
            animation.CrossFade("Idle");
            yield return new WaitForSeconds(1000000);
        }else{
            yield return null;
        }

    }

}
