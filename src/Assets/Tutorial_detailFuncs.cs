/*
 * Plays a list of tutorial steps set in the inspector, reusing the arrow, bar, next button and
 * label that Tutorial_manager on the same object holds. Start copies those references. After that,
 * IEnum_show_tutorial runs each step in turn: an optional eased move and rotate of the arrows and
 * bar, the typed message, a delay, and an optional pause. A pause lasts until onClick_next clears
 * is_pausing. When the steps end, the tutorial is torn down in a way that depends on the current
 * scene name.
 */
using UnityEngine;
using System.Collections;

public class Tutorial_detailFuncs : MonoBehaviour {
	public TUTORIALS[] tutorials;
	
	private Tutorial_manager tutorialManager;
	private JTyping_Ani jtypingAni;
	
	private GameObject ArrowObj;
	private GameObject ArrowObj2;
	private GameObject barObj;
	
	private GameObject nextBtn;
	private bool is_pausing = false;
	
	/// <summary>
	/// One step's settings: the message, the wait after typing, whether to animate and pause, the
	/// arrow and bar targets, and the animation durations.
	/// </summary>
	[System.Serializable]
	public class TUTORIALS {
		public string message;
		public float delayTime;
		public bool is_with_ani;
		public bool is_pause;
		public Vector3 pos_arrow;
		public Vector3 pos_arrow2;
		public float angleZ_arrow;
		public float angleZ_arrow2;
		public Vector3 pos_bar;
		public float arrow_aniTime;
		public float bar_aniTime;
	}
	
	void Start () {
		tutorialManager = GetComponent<Tutorial_manager>();
		
		ArrowObj = tutorialManager.arrowObj;
		// arrowObj2 may be absent, and every later use of ArrowObj2 checks it for null.
		if (tutorialManager.arrowObj2 != null) {
			ArrowObj2 = tutorialManager.arrowObj2;	
		}
		
		barObj = tutorialManager.barObj;
		
		nextBtn = tutorialManager.btnNext;
		
		jtypingAni = tutorialManager.labelMent.gameObject.GetComponent<JTyping_Ani>();
	}
	
	public IEnumerator IEnum_show_tutorial() {
		for (int i=0; i<tutorials.Length; ++i) {
			
			
			if (tutorials[i].is_with_ani) {
				LeanTweenJ.Move_local(ArrowObj, tutorials[i].pos_arrow, tutorials[i].arrow_aniTime, LeanTweenType.easeInOutSine);
				LeanTweenJ.Move_local(barObj, tutorials[i].pos_bar, tutorials[i].bar_aniTime, LeanTweenType.easeInOutSine);
				
				LeanTweenJ.Rotate_z(ArrowObj, tutorials[i].angleZ_arrow, tutorials[i].arrow_aniTime, LeanTweenType.easeInOutSine);
				
				if (ArrowObj2 != null) {
					LeanTweenJ.Move_local(ArrowObj2, tutorials[i].pos_arrow2, tutorials[i].arrow_aniTime, LeanTweenType.easeInOutSine);
					LeanTweenJ.Rotate_z(ArrowObj2, tutorials[i].angleZ_arrow2, tutorials[i].arrow_aniTime, LeanTweenType.easeInOutSine);
				}
				
				// Waits for the longer of the two animations before typing. Example: arrow 0.8 s
				// and bar 1.2 s give a 1.2 s wait.
				if (tutorials[i].arrow_aniTime > tutorials[i].bar_aniTime) {
					yield return new WaitForSeconds(tutorials[i].arrow_aniTime);
				} else {
					yield return new WaitForSeconds(tutorials[i].bar_aniTime);
				}
			}
			
			// Runs the typing animation as a nested coroutine, so the delay below starts only
			// after the message is fully typed.
			yield return StartCoroutine(jtypingAni.IEnum_play_typingAni(tutorials[i].message, 0.1f));
			
			yield return new WaitForSeconds(tutorials[i].delayTime);
			
			// Shows the next button and polls once per frame. onClick_next hides the button and
			// clears is_pausing, and then the label is emptied before the next step.
			if (tutorials[i].is_pause) {
				is_pausing = true;
				nextBtn.SetActiveRecursively(true);
				while (true) {
					if (!is_pausing) {
						jtypingAni.gameObject.GetComponent<UILabel>().text = string.Empty;
						break;
					}
					
					yield return null;
				}
			}
			
		}
		
		// In the menu scene the whole tutorial object is destroyed. In the select and hunt scenes,
		// teardown goes through Tutorial_manager.onClick_no.
		if (Application.loadedLevelName == "1_Menu") {
			DestroyImmediate(gameObject);
			tutorialManager.isShowing = false;
		}
		if (Application.loadedLevelName == "2_Select" || Application.loadedLevelName == "4_hunter1") {
			StartCoroutine(tutorialManager.onClick_no(nextBtn));
			tutorialManager.isShowing = false;
		}
		
		yield return null;
	}
	
	private void onClick_next(GameObject btnObj) {
		btnObj.SetActiveRecursively(false);
		is_pausing = false;
	}
}
