/*
 * Tracks the player's hit streak and bonus wins, multiplies user.odd_multiply for each bonus, and
 * shows event text and a flipping multiplier label. FightSpot_manager raises the combo when the
 * player's character lands a hit and cancels it when that character is hit. SceneManager_Game
 * clears the combo between rounds and checks the perfect win after the last round. The multiplier
 * starts at 1 in Start and only grows from there.
 */
using UnityEngine;
using System.Collections;

// 이벤트 관리
public class EventManager : MonoBehaviour {

	public UILabel label_event;
	public UILabel label_multiPly;

	SceneManager_Game sceneManager;
	user_glad user;

	/// <summary>
	/// Counts consecutive hits by the player's character and runs from 1 to 10 before wrapping.
	/// </summary>
	int combo_num;

	bool is_event_operating;
	bool is_multiply_operating;

	// Use this for initialization
	void Start () {
		combo_num = 0;
		sceneManager = GameObject.Find ("0_SceneManager").GetComponent<SceneManager_Game>();
		user = GameObject.Find ("0_user").GetComponent<user_glad>();

		user.odd_multiply = 1f;
	}

	public IEnumerator IEnum_set_Combo_plus(){

		// combo 정보 리셋: 10 까지만 해두기
		if(combo_num >= 10){
			combo_num = 0;
		}


		combo_num += 1;

		// combo 이벤트 표시 
		if(combo_num >= 2){
			string msg = "COMBO + " + combo_num.ToString();
			// Waits for the text animation, about 0.9 s, before any multiplier bonus. The bonus
			// label therefore appears after the combo text.
			yield return StartCoroutine(IEnum_show_eventAni(msg));
		}
		if(combo_num == 5){
			user.odd_multiply *= 2f;
			yield return StartCoroutine(IEnum_show_eventMultiply("X " + user.odd_multiply.ToString (),0));
		}

		if(combo_num == 10){
			user.odd_multiply *= 3f;
			yield return StartCoroutine(IEnum_show_eventMultiply("X " + user.odd_multiply.ToString (),0));
		}

		yield return null;
			

	}

	public IEnumerator IEnum_set_Combo_cancel(){
		combo_num = 0;
		yield return null;
	}
	
	public void combo_Cancel(){
		combo_num = 0;
	}

	public IEnumerator IEnum_set_died(GameObject character){
		
		// Nothing is shown when the dying character is the recorded winner or second winner.
		// Otherwise "You lost" appears, and after 1.5 s the continue popup opens.
		if(user.oneGameInfo.winner.ToString() == character.name || user.oneGameInfo.second_winner.ToString() == character.name){
			yield break;
		}
		StartCoroutine(IEnum_show_eventAni("You lost", true));


		GameObject secondPlayer = GameObject.Find (user.oneGameInfo.second_winner.ToString ());
		if(character != secondPlayer){
			yield return new WaitForSeconds(1.5f);
			sceneManager.popup_continue.GetComponent<Popup_base_component>().Show();

		}


		yield return null;
	}

	// 체력 없이 이기면 2배 보상
	public void set_lowBlood_win(GameObject winner_obj, int hp){
		// Seven is the smallest damage FightSpot_manager deals per hit. This is called before the
		// winner is healed, so hp is what the fight left. The multiplier doubles, and its label
		// flips after a one-second delay.
		if(winner_obj == user.now_character && hp <= 7){
			
			StartCoroutine(IEnum_show_eventAni("You won by a nose", true));


			user.odd_multiply *= 2f;

			StartCoroutine(IEnum_show_eventMultiply("X " + user.odd_multiply.ToString (),1));
		}
	}

	// 무탈 승리시 1.5배 보상
	public void set_perfect_win(GameObject myCharacter){
		// first winner
		if(myCharacter.name == user.oneGameInfo.winner.ToString () && myCharacter.GetComponent<Character_fighting_manager>().hp == myCharacter.GetComponent<Character_fighting_manager>().strength){
			StartCoroutine(IEnum_show_eventAni("A Greate Victory", true));

			user.odd_multiply *= 1.5f;

			StartCoroutine(IEnum_show_eventMultiply("X " + user.odd_multiply.ToString (), 1));
		}
	}

	/// <summary>
	/// Short timing: scale in over 0.25 s, hold, then scale out over 0.25 s, about 0.9 s in all.
	/// The two-argument overload below uses 0.5 s tweens around a 2 s hold.
	/// </summary>
	IEnumerator IEnum_show_eventAni(string inStr){
		is_event_operating = true;


		label_event.text = inStr;

		StartCoroutine (label_event.gameObject.GetComponent<JTweenScale> ().IEnum_setScale (0.25f, 0f, 1f));
		yield return new WaitForSeconds (0.65f);
		StartCoroutine (label_event.gameObject.GetComponent<JTweenScale> ().IEnum_setScale (0.25f, 1f, 0f));
		yield return new WaitForSeconds (0.25f);
		yield return null; 

		is_event_operating = false;
	}

	
	IEnumerator IEnum_show_eventAni(string inStr, bool is_long){
		is_event_operating = true;

		
		label_event.text = inStr;
		
		StartCoroutine (label_event.gameObject.GetComponent<JTweenScale> ().IEnum_setScale (0.5f, 0f, 1f));
		yield return new WaitForSeconds (2f);
		StartCoroutine (label_event.gameObject.GetComponent<JTweenScale> ().IEnum_setScale (0.5f, 1f, 0f));
		yield return new WaitForSeconds (0.5f);
		yield return null; 
		
		is_event_operating = false;
	}

	/// <summary>
	/// Waits offset whole seconds before starting the flip. It turns the label to 180 degrees while
	/// scaling it to 2, swaps the text at that midpoint, then turns it on to 359.9 while scaling it
	/// back to 1.
	/// </summary>
	IEnumerator IEnum_show_eventMultiply(string inStr, int offset = 0){
		yield return new WaitForSeconds(offset);

		is_multiply_operating = true;
		
		
		LeanTweenJ.Rotate_y (label_multiPly.gameObject, 180f, 0.35f, LeanTweenType.linear);
		LeanTween.scale (label_multiPly.gameObject, (Vector3) new Vector2(2f, 2f), 0.35f);
		yield return new WaitForSeconds (0.35f);
		label_multiPly.text = inStr;
		LeanTweenJ.Rotate_y (label_multiPly.gameObject, 359.9f, 0.35f, LeanTweenType.linear);
		LeanTween.scale (label_multiPly.gameObject, (Vector3) new Vector2(1f, 1f), 0.35f);
		yield return new WaitForSeconds (0.35f);
		
		
		is_multiply_operating = false;
	}
}
