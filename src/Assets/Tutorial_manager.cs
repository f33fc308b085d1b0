/*
 * Runs the tutorial prompt and panel for a scene, showing it at most once per scene through a
 * PlayerPrefs flag unless the user's test mode forces it at start. show_tutorial sets the flag,
 * opens the panel and slides it in. IEnum_readyTutorial puts up the yes/no question. onClick_yes
 * hands off to Tutorial_detailFuncs after a 1.5 s transition, while onClick_no and onClick_exit
 * slide the panel out and destroy it. Each click handler logs an event through
 * user_glad.set_igaWorks, tagged with the scene name.
 */
using UnityEngine;
using System.Collections;

public class Tutorial_manager : MonoBehaviour {
	public GameObject rootObj;
	public GameObject btnExit;
	public GameObject btnNext;
	public GameObject btnYes;
	public GameObject btnNo;
	public UILabel labelMent;
	public GameObject barObj;
	public GameObject dimdObj;
	public GameObject arrowObj;
	public GameObject arrowObj2;
	
	public bool isShowing = false;
	
	private Tutorial_detailFuncs detailFunc;
	private user_glad user;
	
	/// <summary>
	/// The user object is looked up by the name "0_user". In test mode the prompt is readied, and
	/// show_tutorial still opens the panel only if the scene's flag is unset.
	/// </summary>
	IEnumerator Start () {
		user = GameObject.Find("0_user").GetComponent<user_glad>();
		
		detailFunc = GetComponent<Tutorial_detailFuncs>();	
		
		if (user.is_tutorial_testMode) {
			rootObj.SetActiveRecursively(true);
			
			yield return StartCoroutine(IEnum_readyTutorial());
	
			show_tutorial();
			
			isShowing = true;
		}
	}

	
	public bool show_tutorial () {
		// The key is the scene name plus "_tutoril_show", holding the string "TRUE" or "FALSE". It
		// is set before anything is shown, so the tutorial is offered only once per scene. Returns
		// whether it was shown this time.
		if (PlayerPrefs.GetString(Application.loadedLevelName  + "_tutoril_show", "FALSE") == "FALSE") {
			PlayerPrefs.SetString(Application.loadedLevelName + "_tutoril_show", "TRUE");
			isShowing = true;
			rootObj.SetActiveRecursively(true);
			
			StartCoroutine(IEnum_readyTutorial());
			
			LeanTweenJ.Move_local_x(gameObject, 0, 1.5f, LeanTweenType.easeOutSine);
			
			return true;
		} 
		
		return false;
	}
	
	/// <summary>
	/// Resets the panel to the question state: yes and no visible, next and exit hidden, the dimmer
	/// at 0.5, and the arrows hidden until the player accepts.
	/// </summary>
	public IEnumerator IEnum_readyTutorial () {
		labelMent.text = "WOULD YOU LIKE TO SEE A TUTORIAL?";
		
		btnYes.SetActiveRecursively(true);
		btnNo.SetActiveRecursively(true);
		
		btnNext.SetActiveRecursively(false);
		btnExit.SetActiveRecursively(false);
		
		dimdObj.GetComponent<UIWidget>().alpha = 0.5f;
		
		arrowObj.SetActive(false);
		if (arrowObj2 != null) {
			arrowObj2.SetActive(false);
		}
		
		yield return null;
	}
	
	/// <summary>
	/// The 1.5 s wait comes before the exit button and arrows appear. After that, the step sequence
	/// runs as a separate coroutine.
	/// </summary>
	private IEnumerator onClick_yes(GameObject btnObj) {
		user.set_igaWorks(true, false, "show_yes_tutorial_"+Application.loadedLevelName);
		
		print("click yes");
		
		btnYes.SetActiveRecursively(false);
		btnNo.SetActiveRecursively(false);
		
		labelMent.text = string.Empty;
		
		dimdObj.GetComponent<UIWidget>().alpha = 0.4f;
		
		yield return new WaitForSeconds(1.5f);
		
		btnExit.SetActiveRecursively(true);
		
		arrowObj.SetActive(true);
		if (arrowObj2 != null) {
			arrowObj2.SetActive(true);
		}
		
		yield return null;
		
		StartCoroutine(detailFunc.IEnum_show_tutorial());
	}
	
	public IEnumerator onClick_no(GameObject btnObj) {
		user.set_igaWorks(true, false, "show_no_tutorial_"+Application.loadedLevelName);
		
		// Turning off the collider stops the same button from starting this sequence again.
		btnObj.GetComponent<BoxCollider>().enabled = false;
		
		if (Application.loadedLevelName == "1_Menu") {
			LeanTweenJ.Move_local_x(gameObject, 1030, 1.5f, LeanTweenType.easeInSine);
		
			yield return new WaitForSeconds(1.5f);
			
			DestroyImmediate(gameObject);
		}
		
		// In these scenes the teardown goes on through onClick_exit. onClick_exit calls back into
		// onClick_no only in the menu scene, so the two never call each other in a loop.
		if (Application.loadedLevelName == "2_Select" || Application.loadedLevelName == "4_hunter1") {
			btnExit.SetActiveRecursively(false);
			
			isShowing = false;
			
			StartCoroutine(onClick_exit(btnObj));
		}
		
		yield return null;
	}
	
	/// <summary>
	/// In the select and hunt scenes it slides the panel to local x 1030 over 1.5 s, then destroys
	/// it. Reached from onClick_no, it logs an exit event after the "no" event.
	/// </summary>
	private IEnumerator onClick_exit (GameObject btnObj) {
		user.set_igaWorks(true, false, "show_exit_tutorial_"+Application.loadedLevelName);
		
		if (Application.loadedLevelName == "1_Menu") {
			StartCoroutine(onClick_no(btnObj));
		}
		if (Application.loadedLevelName == "2_Select" || Application.loadedLevelName == "4_hunter1") {
			LeanTweenJ.Move_local_x(gameObject, 1030, 1.5f, LeanTweenType.easeInSine);
		
			isShowing = false;
			
			yield return new WaitForSeconds(1.5f);
			
			DestroyImmediate(gameObject);
		}
		
		yield return null;
	}

}
