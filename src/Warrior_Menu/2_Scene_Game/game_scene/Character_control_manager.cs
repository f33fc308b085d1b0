/*
 * Walks the game scene's characters to their fight spots and runs the pre-fight countdown.
 * let_characters_moveTo_spot places each spot's two chase targets and configures steering and
 * rigidbody constraints. It then polls every frame until every character is within 0.05 units of
 * its target, freezing each one and turning the pair to 90 and 270 degrees as they arrive.
 * let_character_attack3 plays three attack beats under a 3, 2, 1, GO countdown on the given label.
 */
using UnityEngine;
using System.Collections;

public class Character_control_manager : MonoBehaviour {

    /// <summary>
    /// Recounted from zero on each check, so it always reflects the current arrival flags.
    /// </summary>
    int arrivedNum;


    float x1, x2, z1, z2, squared_distance;

    public IEnumerator let_characters_moveTo_spot() {
        user_glad user = GameObject.Find("0_user").GetComponent<user_glad>();
        SceneManager_Game sceneManager = GetComponent<SceneManager_Game>();


        
        FightSpot_manager[] fightSpots = sceneManager.FightSpots;
        for (int i = 0; i < fightSpots.Length; i++) {
            // Each character chases its own m_chaseObject; parenting that object to the spot at
            // character_pos sets where the steering agent walks.
            fightSpots[i].arrival_obj1 = fightSpots[i].character_obj1.GetComponent<Interaction_Chase>().m_chaseObject;
            fightSpots[i].arrival_obj1.transform.parent = sceneManager.FightSpots[i].transform;
            fightSpots[i].arrival_obj1.transform.localPosition = fightSpots[i].character_pos1;
            Set_moving_ini_info(fightSpots[i].character_obj1);


            fightSpots[i].arrival_obj2 = fightSpots[i].character_obj2.GetComponent<Interaction_Chase>().m_chaseObject;
            fightSpots[i].arrival_obj2.transform.parent = sceneManager.FightSpots[i].transform;
            fightSpots[i].arrival_obj2.transform.localPosition = fightSpots[i].character_pos2;
            Set_moving_ini_info(fightSpots[i].character_obj2);
        }

        yield return new WaitForSeconds(0.2f);
        for (int i = 0; i < user.all_characters.Length; i++) {
            user.all_characters[i].GetComponent<Set_Direction>().enabled = true;

            character_animation_manager animationManager = user.all_characters[i].GetComponent<character_animation_manager>();
            
            // Adds the animation manager if it is missing, so set_walk always has a component to
            // call.
            if (animationManager == null) {
                user.all_characters[i].AddComponent<character_animation_manager>();
            }
            user.all_characters[i].GetComponent<character_animation_manager>().set_walk();
        }

        float distance = 0;
        while (true) {
            for (int i = 0; i < fightSpots.Length; i++) {

                if (fightSpots[i].is_obj1_arrived == false) {
                    distance = get_distance(fightSpots[i].character_obj1, fightSpots[i].arrival_obj1);


                    // Uses the same 0.05 threshold as m_arrivalDistance in Set_moving_ini_info,
                    // measured on X and Z only. Example: offsets of 0.03 and 0.04 give exactly
                    // 0.05, which does not count as arrived yet.
                    if (distance < 0.05) {
                        fightSpots[i].is_obj1_arrived = true;
                        fightSpots[i].character_obj1.GetComponent<Set_Direction>().enabled = false;
                        set_character_moving(fightSpots[i].character_obj1, false);
                        // The first character of a pair turns to 90 degrees and the second to 270,
                        // so they face opposite ways.
                        LeanTweenJ.Rotate_y(fightSpots[i].character_obj1, 90, 0.6f, LeanTweenType.easeInOutSine);

                        // Added only on arrival; Set_moving_ini_info removes any earlier one
                        // first, so this code leaves at most one per character.
                        fightSpots[i].character_obj1.AddComponent<FootprintComponent>();
                        fightSpots[i].character_obj1.GetComponent<character_animation_manager>().set_idle();


                    }
                }


                if (fightSpots[i].is_obj2_arrived == false) {
                    distance = get_distance(fightSpots[i].character_obj2, fightSpots[i].arrival_obj2);

                    if (distance < 0.05) {
                        fightSpots[i].is_obj2_arrived = true;
                        fightSpots[i].character_obj2.GetComponent<Set_Direction>().enabled = false;
                        set_character_moving(fightSpots[i].character_obj2, false);
                        LeanTweenJ.Rotate_y(fightSpots[i].character_obj2, 270, 0.6f, LeanTweenType.easeInOutSine);
                        fightSpots[i].character_obj2.AddComponent<FootprintComponent>();
                        fightSpots[i].character_obj2.GetComponent<character_animation_manager>().set_idle();
                    }
                }

                arrivedNum = 0;
                for (int j = 0; j < fightSpots.Length; j++) {
                    if (fightSpots[j].is_obj1_arrived == true && fightSpots[j].is_obj2_arrived == true) {
                        arrivedNum++;
                    }
                }

                // Checked inside the per-spot loop, so the coroutine ends as soon as the last pair
                // arrives, without finishing that pass.
                if (arrivedNum == fightSpots.Length) {
                    yield break;
                }



            }

            yield return null;

        }
    }

    public IEnumerator let_character_attack3(GameObject labelRound) {

        user_glad user = GameObject.Find("0_user").GetComponent<user_glad>();

        // Trace: the label shows 3 at once, then after each 1.01 second attack beat it shows 2,
        // then 1, then GO! when remainTime reaches 0, for three beats in total.
        int remainTime = 3;

        labelRound.transform.localScale = Vector3.one;
        labelRound.GetComponent<UILabel>().text = remainTime.ToString();
        remainTime--;

        for (int t = 0; t < 3; t++) {

            for (int i = 0; i < user.all_characters.Length; i++) {
                user.all_characters[i].GetComponent<character_animation_manager>().set_attack();
            }

            yield return new WaitForSeconds(1.01f);




            if (remainTime == 0) {
                labelRound.GetComponent<UILabel>().text = "GO!";
                // Done once, at GO, together with starting the label's alpha tween.
                Resources.UnloadUnusedAssets();
                labelRound.GetComponent<JTweenAlpha>().Start_ani(0.6f, 1f, 0f, true);
            } else {

                labelRound.GetComponent<UILabel>().text = remainTime.ToString();

            }



            remainTime--;
        }



        // Everyone returns to idle after the third beat.
        for (int i = 0; i < user.all_characters.Length; i++) {
            user.all_characters[i].GetComponent<character_animation_manager>().set_idle();
        }
        yield return null;
    }

    void Set_moving_ini_info(GameObject characterObj) {

        FootprintComponent footComp = characterObj.GetComponent<FootprintComponent>();
        if (footComp != null) {
            DestroyImmediate(footComp);
        }
        // A zero slowing distance and a 0.05 arrival distance match the arrival check in the
        // polling loop.
        characterObj.GetComponent<SteeringAgentComponent>().m_arrivalDistance = 0.05f;
        characterObj.GetComponent<SteeringAgentComponent>().m_slowingDistance = 0;

        // Speed by status: knights 1.1, monsters 0.5, all others 0.7.
        if (characterObj.GetComponent<Common_character_manager>().status == Common_character_manager.STATUS.KNIGHT) {

            characterObj.GetComponent<SteeringAgentComponent>().m_maxSpeed = 1.1f;

        } else if (characterObj.GetComponent<Common_character_manager>().status == Common_character_manager.STATUS.MONSTER) {

            characterObj.GetComponent<SteeringAgentComponent>().m_maxSpeed = 0.5f;

        } else {
            characterObj.GetComponent<SteeringAgentComponent>().m_maxSpeed = 0.7f;
        }
        set_character_moving(characterObj, true);

    }

    void set_character_moving(GameObject characterObj, bool is_enable_moving) {

        if (is_enable_moving) {
            // While moving, Y position and tilt about X and Z are locked, so the body stays on the
            // ground plane and turns only about Y.
            characterObj.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX |
                                                            RigidbodyConstraints.FreezeRotationZ |
                                                            RigidbodyConstraints.FreezePositionY;

        } else {
            // On arrival all position axes and rotation are frozen, so physics cannot move the
            // character off its spot.
            characterObj.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ |
                                                RigidbodyConstraints.FreezeRotation |
                                                RigidbodyConstraints.FreezePositionY |
                                                RigidbodyConstraints.FreezePositionX;
        }


    }


    /// <summary>
    /// Horizontal distance on the XZ plane; any height difference is ignored.
    /// </summary>
    float get_distance(GameObject obj1, GameObject obj2) {

        x1 = obj1.transform.position.x;
        z1 = obj1.transform.position.z;

        x2 = obj2.transform.position.x;
        z2 = obj2.transform.position.z;

        squared_distance = ((x1 - x2) * (x1 - x2)) + ((z1 - z2) * (z1 - z2));




        return Mathf.Sqrt(squared_distance);
    }

}
