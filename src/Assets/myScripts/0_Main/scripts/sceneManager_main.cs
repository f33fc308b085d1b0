/*
 * Start reuses or creates the persistent "0_user" object, sets the title characters idling, then
 * waits for the downloader coroutine before choosing what happens next. On a failed download it
 * shows an error and quits; a user who has not seen the prolog is marked and sent to the prolog
 * scene; anyone else gets the "TOUCH TO START" label, whose click runs OnClick_nextScene to
 * animate out and load the menu.
 */
using UnityEngine;
using System.Collections;

public class sceneManager_main : MonoBehaviour {
	public GameObject prefabUser;
	public GameObject character_parentObj;
	public GameObject titleObj;
	public UILabel labelBelow;

	public GameData_downloader downloader;

	private user_glad user;

	IEnumerator Start() {
		// load user obj, if not exist, make one
		GameObject userObj = GameObject.Find("0_user");
		if(userObj == null){
			userObj = (GameObject) Instantiate(prefabUser);
			userObj.name = "0_user";
		}
		user = userObj.GetComponent<user_glad>();
		// play Idle ani
		for(int i =0; i < character_parentObj.transform.childCount; i++){
			GameObject characterObj = character_parentObj.transform.GetChild(i).gameObject;
			Animation anis = characterObj.GetComponent<Animation>();
			anis.CrossFade("Idle");
			// A random speed between 0.9 and 1.1 per character keeps their idle loops from moving
			// in lockstep.
			anis["Idle"].speed = Random.Range(0.9f,1.1f);
		}

		// load game data

		yield return StartCoroutine(downloader.IEnum_Download_datas(labelBelow, false));

		if(downloader.is_failed){
			labelBelow.text = "NETWORK ERROR...";
			// The three second pause keeps the error message on screen before quitting.
			yield return new WaitForSeconds(3);
			print("Quit");
			Application.Quit();
			yield break;
		}
		
		// if this user is first, goto prolog scene
		if(user.is_showed_prolog == false){
			yield return null;
			// Setting the flag before leaving means the next run of Start on this user skips the
			// prolog.
			user.is_showed_prolog = true;
			user.refresh_infos();

			Resources.UnloadUnusedAssets();
			Application.LoadLevel("0_prolog");
			yield break;
		}

		labelBelow.text = "TOUCH TO START";
		// The label only becomes clickable once loading succeeded, so a touch cannot reach the
		// menu early.
		labelBelow.gameObject.GetComponent<BoxCollider>().enabled = true;
		labelBelow.gameObject.GetComponent<TweenAlpha>().enabled = true;

		yield return null;
	}

	IEnumerator OnClick_nextScene(GameObject btnObj){
		// Disabling the collider first stops repeated taps during the tween from starting a second
		// transition.
		btnObj.GetComponent<BoxCollider>().enabled = false;

		LeanTweenJ.Move_local_z(character_parentObj, 4.3f, 0.3f, LeanTweenType.easeInSine);
		LeanTweenJ.Move_local_x(titleObj, -850f, 0.3f, LeanTweenType.easeInSine);
		LeanTweenJ.Move_local_x(labelBelow.gameObject, 800f, 0.3f, LeanTweenType.easeInSine);

		// 0.31 seconds is just past the 0.3 second tweens, so the scene changes after they finish.
		yield return new WaitForSeconds(0.31f);

		user.set_igaWorks(true, true, "app_start");

		Resources.UnloadUnusedAssets();
		Application.LoadLevel("1_Menu");

		yield return null;
	}
}
