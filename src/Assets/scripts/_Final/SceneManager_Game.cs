/*
 * Runs the match scene as a state machine. Start gathers references, fills the header UI, places
 * characters unless test mode is on, plays the opening, and then hands control to IEnum_Operating.
 * That loop checks mode every frame and runs one whole phase per match, and each phase sets the
 * next mode. Rounds use four, two and one fight spots through DetailFunc_Game. The obstacle grid
 * rasterizes every frame only while characters walk to their spots. The match ends with the winner
 * effect and the earnings popup and then idles in READY.
 */
using UnityEngine;
using System.Collections;

public class SceneManager_Game : MonoBehaviour {

	/// <summary>
	/// READY is the enum's zero value and no loop branch handles it, so it serves as the idle state
	/// at the end. OPENING is set only by Start and is likewise not handled by the loop.
	/// </summary>
	public enum MODE{
	READY,
	OPENING, // 초기에 내 캐릭터를 보여주기
	ROUND1_START,
	ROUND1_FIGHTING,
	ROUND1_END,
	ROUND2_START,
	ROUND2_FIGHTING,
	ROUND2_END,
	ROUND3_START,
	ROUND3_FIGHTING,
	ENDING,
	}

	public MODE mode;
	/// <summary>
	/// Must hold at least four spots for round 1. Rounds 2 and 3 replace it with arrays holding its
	/// first two spots, then its first spot.
	/// </summary>
	public FightSpot_manager[] FightSpots;
	public GameObject welcomeLabel;
	public GameObject roundLabel;
	public Camera mainCam;

	public FootPrint_manager footPrints;

	public UILabel labelODD;
	public UILabel label_multiply;
	public UILabel label_event;
	public popup_earning_manager popup_earning;
	public GameObject popup_continue;
	public UITexture textFace;
	public UILabel label_myMoney;
	public UILabel label_characterName;


	user_glad user;
	DetailFunc_Game detailFuncs;
	Character_control_manager control_manager;
	EventManager eventManager;
	
	ObstacleGridComponent obstacleManager;


    /// <summary>
    /// Unity runs a Start that returns IEnumerator as a coroutine, so the opening can be awaited
    /// before the rounds begin.
    /// </summary>
    IEnumerator Start () {
    	
		obstacleManager = GameObject.Find("PathGridWithObstacles").GetComponent<ObstacleGridComponent>();

		DestroyImmediate(GameObject.FindGameObjectWithTag ("FOCUS_CAMERA"));


		// Keeps the device screen from dimming during the match.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		eventManager = GameObject.Find ("0_EventManager").GetComponent<EventManager>();
		user = GameObject.Find ("0_user").GetComponent<user_glad>();
		user.gameObject.GetComponent<Admob_muiltiManager> ().request_initialAD ();
		
		textFace.mainTexture = user.facePic_texture;
		label_myMoney.text = user.myGold.ToString ();
		label_characterName.text = user.now_character.GetComponent<Common_character_manager> ().names;
		
		mode = MODE.OPENING;
		detailFuncs = GetComponent<DetailFunc_Game> ();
		control_manager = GetComponent<Character_control_manager> ();

		detailFuncs.set_oddInfo ();

		// In test mode the placement step is skipped. The Interaction_Chase components that the
		// round setups read must then already be on the characters.
		if (!user.is_testMode) {
			detailFuncs.set_characters_iniPos ();
		}

		yield return StartCoroutine (detailFuncs.IEnum_OpeningAnimation (mainCam, welcomeLabel, roundLabel));


		mode = MODE.ROUND1_START;

		// Started without waiting, so Start ends here while the phase loop keeps running.
		StartCoroutine (IEnum_Operating ());		
	}

	IEnumerator IEnum_Operating(){
		yield return null;

		// 유저 스크립트 가져오기
		user_glad user = GameObject.Find ("0_user").GetComponent<user_glad> ();

		while(true){
			// Yields once per pass, so the READY state costs one idle check per frame. Each branch
			// holds the loop with its own nested yields until its phase is done.
			yield return null;
			// Round 1 Start
			if(mode == MODE.ROUND1_START){	
				detailFuncs.set_round1_fightSpot_information (user, FightSpots);

				footPrints.set_round1s ();

				
				// Grid rasterizing is on only while characters walk. Round 1 turns it off after
				// the attack sequence, while rounds 2 and 3 turn it off once fights start.
				obstacleManager.m_rasterizeEveryFrame = true;
				yield return StartCoroutine(control_manager.let_characters_moveTo_spot());
	
				footPrints.destroy_round1s ();

				yield return new WaitForSeconds(0.5f);
				yield return StartCoroutine(control_manager.let_character_attack3(roundLabel));
				obstacleManager.m_rasterizeEveryFrame = false;
				mode = MODE.ROUND1_FIGHTING;
				
			} // Round 1 Fighting
			else if(mode == MODE.ROUND1_FIGHTING){
				detailFuncs.start_fights (FightSpots);
				yield return StartCoroutine (detailFuncs.IEnum_fighting_end_check(FightSpots));
				yield return new WaitForSeconds(1f);
				mode = MODE.ROUND1_END;

			} // Round 1 End
			else if(mode == MODE.ROUND1_END){
				yield return new WaitForSeconds(1.5f);	
				// Losers are hidden and the combo is cleared, so a streak never carries into the
				// next round.
				detailFuncs.Set_unvisible_looser (FightSpots);
				mode = MODE.ROUND2_START;

				eventManager.combo_Cancel();
			} // Round 2 Start
			else if(mode == MODE.ROUND2_START){
				footPrints.set_round2s ();

				obstacleManager.m_rasterizeEveryFrame = true;
				// The reset must come first because it produces the two-spot array that
				// set_round2_fightSpot_information then fills.
				FightSpots =detailFuncs.reset_fightSpots_forRound2(FightSpots);
				detailFuncs.set_round2_fightSpot_information(user, FightSpots);
				yield return StartCoroutine(control_manager.let_characters_moveTo_spot());
				mode = MODE.ROUND2_FIGHTING;
			} // Round 2 Fight
			else if(mode == MODE.ROUND2_FIGHTING){
				detailFuncs.start_fights(FightSpots);
				footPrints.destroy_round2s();
				
				obstacleManager.m_rasterizeEveryFrame = false;
				yield return StartCoroutine(detailFuncs.IEnum_fighting_end_check(FightSpots));		

				yield return new WaitForSeconds(1f);
				mode = MODE.ROUND2_END;
			} // Round 2 End
			else if(mode == MODE.ROUND2_END){
				yield return new WaitForSeconds(1.5f);	
				detailFuncs.Set_unvisible_looser (FightSpots);
				mode = MODE.ROUND3_START;
				eventManager.combo_Cancel();
			} // Round 3 Start
			else if(mode == MODE.ROUND3_START){

				FightSpots =detailFuncs.reset_fightSpots_forRound3(FightSpots);
				detailFuncs.set_round3_fightSpot_information(user, FightSpots);
				obstacleManager.m_rasterizeEveryFrame = true;
				yield return StartCoroutine(control_manager.let_characters_moveTo_spot());
				mode = MODE.ROUND3_FIGHTING;
			} // Round 3 Fighting
			else if(mode == MODE.ROUND3_FIGHTING){
				detailFuncs.start_fights(FightSpots);
				obstacleManager.m_rasterizeEveryFrame = false;
				yield return StartCoroutine(detailFuncs.IEnum_fighting_end_check(FightSpots));
				yield return new WaitForSeconds(1f);
				// The perfect-win check runs after every fight has finished, so its multiplier is
				// in place before ENDING opens the earnings popup.
				mode = MODE.ENDING;
				
				// 올라운드 보너스 체크
				eventManager.set_perfect_win(user.now_character);

			} // Ending
			else if(mode == MODE.ENDING){
				detailFuncs.set_winner_effect(user.oneGameInfo);
				yield return new WaitForSeconds(1f);
				popup_earning.onClick_show ();			
				// Parks the loop in READY, which no branch matches, so the match runs only once.
				mode = MODE.READY;
			}
		}
	}
	
	public void Show_Round(){}

	/// <summary>
	/// Saves the record, removes the Characters and path-component objects immediately, frees
	/// unreferenced assets, and loads the menu scene.
	/// </summary>
	public void onClick_go_before(){

		user.gameObject.GetComponent<RankingNetWorker> ().update_myRecord();
		GameObject char_obj = GameObject.Find ("Characters");
		if(char_obj != null){
			DestroyImmediate(char_obj);
		}
		DestroyImmediate (GameObject.Find ("1_PathComponents"));
		
		Resources.UnloadUnusedAssets ();
		Application.LoadLevel ("1_Menu");
	}

	/// <summary>
	/// Clears every entry of the user's facePic_texture1234 array when this manager is destroyed.
	/// </summary>
	void OnDestroy(){
		for(int i = 0 ; i < user.facePic_texture1234.Length ; i++){
			user.facePic_texture1234[i]= null;
		}
	}
}
