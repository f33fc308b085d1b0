/*
 * Plays a scripted intro once when the scene starts, then loads the 0_Main scene. Start is one
 * coroutine that runs four title-and-quote segments, moves the camera, and then shows a run of
 * speaker lines. Yielding on a nested coroutine holds the sequence until that helper finishes.
 * Both helpers clear labelMent first, so typed text never carries over between steps. The fixed
 * waits are sized to the tween durations passed to LeanTweenJ, so changing a duration usually
 * means changing its matching wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class prolog_manager : MonoBehaviour {
	public GameObject cameraObj;
	public UILabel labelTitle;
	public UILabel labelMent;

	public GameObject ceoObj;

	IEnumerator Start () {
		// Requires an object named 0_user with an Admob_muiltiManager in the scene.
		// GameObject.Find returns null otherwise, and the sequence stops with an exception.
		GameObject.Find("0_user").GetComponent<Admob_muiltiManager>().unshow_bannerAD();

		yield return null;

		yield return StartCoroutine(labelMent.GetComponent<JTyping_Ani>().IEnum_play_typingAni("FANTASY GLADIATOR", 0.1f));
		yield return new WaitForSeconds(0.3f);
		labelMent.text = string.Empty;

		// Tilts the camera to 7.2 degrees on x over 1.5 s. The 1.5 s wait that follows matches
		// this duration, so the first title appears only after the tilt ends.
		LeanTweenJ.Rotate_x(cameraObj, 7.2f, 1.5f, LeanTweenType.easeInOutSine);
		yield return new WaitForSeconds(1.5f);

		labelTitle.text = "MILITIA";
		LeanTweenJ.Move_local_y(labelTitle.gameObject, 200f, 1f, LeanTweenType.easeOutSine);

		yield return new WaitForSeconds(1.5f);
		yield return StartCoroutine(labelMent.GetComponent<JTyping_Ani>().IEnum_play_typingAni("WE FIGHT FOR FREEDOM!\r\nWE MUST DEFEND OUR FREEDOM!", 0.1f));
		yield return new WaitForSeconds(1f);

		// Each segment ends the same way: the quote is cleared, the title is lifted to 280, and
		// the camera turns on y to 0, then 90, then 180 before the next title is set.
		yield return StartCoroutine(IEnum_camera_rotate(0f));

		labelTitle.text = "WARRIOR";
		LeanTweenJ.Move_local_y(labelTitle.gameObject, 200f, 1f, LeanTweenType.easeOutSine);

		yield return new WaitForSeconds(1.5f);
		yield return StartCoroutine(labelMent.GetComponent<JTyping_Ani>().IEnum_play_typingAni("WE FIGHT FOR KINGDOM!\r\nWE WERE BORN FOR BATTLE!", 0.1f));
		yield return new WaitForSeconds(1f);

		yield return StartCoroutine(IEnum_camera_rotate(90f));

		labelTitle.text = "KNIGHT";
		LeanTweenJ.Move_local_y(labelTitle.gameObject, 200f, 1f, LeanTweenType.easeOutSine);

		yield return new WaitForSeconds(1.5f);
		yield return StartCoroutine(labelMent.GetComponent<JTyping_Ani>().IEnum_play_typingAni("WE FIGHT FOR HONOR!\r\nWE SHOULD NOT DISGRACE OUR FAMILY NAME!", 0.1f));
		yield return new WaitForSeconds(1f);

		yield return StartCoroutine(IEnum_camera_rotate(180f));

		labelTitle.text = "MONSTER";
		LeanTweenJ.Move_local_y(labelTitle.gameObject, 200f, 1f, LeanTweenType.easeOutSine);

		yield return new WaitForSeconds(1.5f);
		yield return StartCoroutine(labelMent.GetComponent<JTyping_Ani>().IEnum_play_typingAni("SKREEEE...\r\nSKREEEEEEE....", 0.1f));
		yield return new WaitForSeconds(1f);
		labelMent.text = string.Empty;

		LeanTweenJ.Move_local_y(labelTitle.gameObject, 280f, 0.5f, LeanTweenType.easeInSine);
		LeanTweenJ.Move_local_y(cameraObj, 4.7f, 1f, LeanTweenType.easeInOutSine);

		yield return new WaitForSeconds(1f);
		// Both tweens run together for 2 s, and the wait below matches them, so the title appears
		// only after the camera has stopped.
		LeanTweenJ.Move_local(cameraObj, new Vector3(-19.78f, 1.21f, -3.48f), 2f, LeanTweenType.easeInOutSine);
		LeanTweenJ.Rotate_local(cameraObj, new Vector3(7.2f, 228.95f, 0.5f), 2.0f, LeanTweenType.easeInOutSine);

		yield return new WaitForSeconds(2f);
		labelTitle.text = "PRESIDENT  OF  GLADIATORS  LEAGUE";
		LeanTweenJ.Move_local_y(labelTitle.gameObject, 200f, 1f, LeanTweenType.easeOutSine);
		yield return new WaitForSeconds(1f);

		// ceoObj needs a child named root with an Animation holding Talk and Idle clips.
		// Transform.Find returns null if root is missing. Talk stays active through the lines
		// below until Idle is cross-faded in.
		ceoObj.transform.Find("root").gameObject.GetComponent<Animation>().CrossFade("Talk");

		yield return StartCoroutine(IEnum_ceoSpeaking("EVERYONE HAS THEIR \r\nOWN REASONS FOR FIGHTS."));
		yield return StartCoroutine(IEnum_ceoSpeaking("THEY HAD FOUGHT BRAVELY \r\nFOR HUNDREDS OF YEARS."));
		yield return StartCoroutine(IEnum_ceoSpeaking("BUT SINCE KINGDOM \r\nHAVE ACCEPTED CAPITALISM,"));
		yield return StartCoroutine(IEnum_ceoSpeaking("HUMAN SOCIEY\r\nWAS CHANGED DRAMATICALLY."));

		yield return StartCoroutine(IEnum_ceoSpeaking("AND IT ALSO MADE PEACE IN KINGDOM."));
		yield return StartCoroutine(IEnum_ceoSpeaking("WITH KING'S PERMISSION, \r\nI MADE THIS - GLADIATORS LEAGUE."));
		yield return StartCoroutine(IEnum_ceoSpeaking("AND MANY HUMANS \r\nWANT TO BECOME PLAYERS OF IT."));

		yield return StartCoroutine(IEnum_ceoSpeaking("BECAUSE THEY STRONGLY BELIEVE THAT IT CAN \r\nMAKE THEM SUCCESS IN THIS CAPITALIST SOCIEY."));
		yield return StartCoroutine(IEnum_ceoSpeaking("WE HAVE THOUSANDS OF HUMAN PLAYERS."));
		yield return StartCoroutine(IEnum_ceoSpeaking("AND HUNDREDS OF MONSTER SLAVES\r\n ALSO TAKE PART IN GLADIATORS LEAGUE."));

		yield return StartCoroutine(IEnum_ceoSpeaking("BROTHER! BET YOUR MONEY ON YOUR \r\nFAVORITE WARRIOR! AND BE A RICHMAN."));
		yield return StartCoroutine(IEnum_ceoSpeaking("MONEY WILL MAKE YOU STRONGER."));
		yield return StartCoroutine(IEnum_ceoSpeaking("WELCOME TO THE GLADIATORS LEAGUE."));

		ceoObj.transform.Find("root").gameObject.GetComponent<Animation>().CrossFade("Idle");

		yield return new WaitForSeconds(1f);

		onClick_skip();
	}

	/// <summary>
	/// This transition between segments lasts 1.5 s. The 0.5 s title tween and the 1.5 s camera
	/// turn start together, and the wait covers the longer one.
	/// </summary>
	IEnumerator IEnum_camera_rotate(float toAngle){
		labelMent.text = string.Empty;
		LeanTweenJ.Move_local_y(labelTitle.gameObject, 280f, 0.5f, LeanTweenType.easeInSine);
		LeanTweenJ.Rotate_y(cameraObj, toAngle, 1.5f, LeanTweenType.easeInOutSine);
		
		yield return new WaitForSeconds(1.5f);
	}

	/// <summary>
	/// Types one speaker line at 0.075, where the segment quotes use 0.1, then holds it for 1 s.
	/// The next call clears it.
	/// </summary>
	IEnumerator IEnum_ceoSpeaking(string msg){
		labelMent.text = string.Empty;
		
		yield return StartCoroutine(labelMent.GetComponent<JTyping_Ani>().IEnum_play_typingAni(msg, 0.075f));
		yield return new WaitForSeconds(1f);
	}

	/// <summary>
	/// Called at the end of Start. It frees assets that are no longer referenced, then loads the
	/// scene 0_Main.
	/// </summary>
	void onClick_skip(){
		Resources.UnloadUnusedAssets();
		Application.LoadLevel("0_Main");
	}
}
