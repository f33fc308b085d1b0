/*
 * Stages the tournament for SceneManager_Game. It plays the opening camera sequence, places eight
 * characters, and fills the fight spots for each round from user.oneGameInfo. It starts one fight
 * coroutine per spot and polls until every spot reports is_finished, then hides the losers. Rounds
 * 2 and 3 first shrink the spot array to its leading two or one spots and clear their flags, then
 * refill them. The spots keep the same FightSpot_manager objects from round to round.
 */
using UnityEngine;
using System.Collections;

public class DetailFunc_Game : MonoBehaviour {

	/// <summary>
	/// Scratch counters for IEnum_fighting_end_check, reset at the start of every per-frame pass.
	/// </summary>
	int finish_count;
	int end_i;

	// 시작 에니메이션
	public IEnumerator IEnum_OpeningAnimation (Camera mainCam, GameObject welcomeLabel, GameObject roundLabel)
	{
		// The camera starts close and side-on with an orthographic size of 1. Camera45_controler
		// stays disabled for the scripted sequence and is re-enabled after the rotation tweens
		// finish.
		mainCam.transform.eulerAngles = new Vector3(27.4f, 78.4f, 0f);
		mainCam.orthographicSize = 1f;
		mainCam.gameObject.GetComponent<Camera45_controler>().enabled = false;
		yield return new WaitForSeconds(0.5f);
		LeanTweenJ.Move_local_x(welcomeLabel, 0f, 0.7f, LeanTweenType.easeOutSine);
		yield return new WaitForSeconds(3f);
		LeanTweenJ.Move_local_x(welcomeLabel, 1000f, 0.7f, LeanTweenType.easeOutSine);
		StartCoroutine(IEnum_camera_orthographicSize(mainCam, 4f, 0.5f));
		yield return new WaitForSeconds(0.5f);
		LeanTweenJ.Rotate_x(mainCam.gameObject, 45f, 1.5f, LeanTweenType.easeInOutSine);
		LeanTweenJ.Rotate_y(mainCam.gameObject, 45f, 1.5f, LeanTweenType.easeInOutSine);
		// Starts from about 4 after the earlier zoom and moves toward 2 over roughly 4 seconds. It
		// is still running after this coroutine returns at about 2.1 seconds.
		StartCoroutine(IEnum_camera_orthographicSize(mainCam, 2f, 4f));
		yield return new WaitForSeconds(2.1f);
		mainCam.gameObject.GetComponent<Camera45_controler>().enabled = true;
		roundLabel.GetComponent<UILabel>().text = "READY";
		roundLabel.SetActive(true);
		yield return null;
		yield return null;
	}
	
	// 캐릭터 초기 위치 값 넣어주기 -> 배치 끝낸 이후에
	public void set_characters_iniPos(){

		user_glad user = GameObject.Find ("0_user").GetComponent<user_glad>();
		Character_arranger_manager arranger = GameObject.Find ("0_Character_arranger").GetComponent<Character_arranger_manager>();

		
		GameObject Characters = GameObject.Find("Characters");
		Characters.transform.localPosition = Vector3.zero;
		Characters.transform.localEulerAngles = Vector3.zero;

		// The fixed count of 8 requires all_characters, poses and angles to hold at least eight
		// entries each.
		for(int i = 0 ; i < 8 ; i++){
			user.all_characters[i].transform.localPosition = arranger.poses[i];
			user.all_characters[i].transform.localEulerAngles = arranger.angles[i];
			
			// Each character gets an empty child at its own origin as its Interaction_Chase
			// target. The set_roundN methods read it back through m_chaseObject as the spot's
			// arrival objects.
			GameObject arrivalObj = new GameObject ("arrival_obj");
			arrivalObj.transform.parent = user.all_characters[i].transform;
			arrivalObj.transform.localPosition = Vector3.zero;

			user.all_characters[i].GetComponent <PathAgentComponent>().Init();
			user.all_characters[i].AddComponent<Interaction_Chase>();
			user.all_characters[i].GetComponent<Interaction_Chase> ().m_chaseObject = arrivalObj;

		}

		
		Particle_manager particle_manager = GameObject.Find("0_Particle_manager").GetComponent<Particle_manager>();
		particle_manager.set_myCharacter_particle (user.now_character);

	}
	
	
	/// <summary>
	/// Fills spots 0 to 3 from round1_games. Characters are looked up by a GameObject name equal to
	/// playerA or playerB as text. Each found character must already carry Interaction_Chase, or
	/// reading m_chaseObject fails.
	/// </summary>
	public void set_round1_fightSpot_information(user_glad user, FightSpot_manager[] fightSpots){
		for(int i = 0 ; i < 4 ; i++){
			fightSpots[i].oneFight_info = user.oneGameInfo.round1_games[i];

			fightSpots[i].character_obj1 = GameObject.Find(user.oneGameInfo.round1_games[i].playerA.ToString());
			fightSpots[i].character_obj2 = GameObject.Find(user.oneGameInfo.round1_games[i].playerB.ToString());
			
			fightSpots[i].arrival_obj1 = fightSpots[i].character_obj1.GetComponent<Interaction_Chase> ().m_chaseObject;
			fightSpots[i].arrival_obj2 = fightSpots[i].character_obj2.GetComponent<Interaction_Chase> ().m_chaseObject;
		}
	}
	
	public void set_round2_fightSpot_information(user_glad user, FightSpot_manager[] fightSpots){
		for(int i = 0 ; i < 2 ; i++){
			fightSpots[i].oneFight_info = user.oneGameInfo.round2_games[i];

			fightSpots[i].character_obj1 = GameObject.Find(user.oneGameInfo.round2_games[i].playerA.ToString());
			fightSpots[i].character_obj2 = GameObject.Find(user.oneGameInfo.round2_games[i].playerB.ToString());
			
			fightSpots[i].arrival_obj1 = fightSpots[i].character_obj1.GetComponent<Interaction_Chase> ().m_chaseObject;
			fightSpots[i].arrival_obj2 = fightSpots[i].character_obj2.GetComponent<Interaction_Chase> ().m_chaseObject;
		}
	}
	
	public void set_round3_fightSpot_information(user_glad user, FightSpot_manager[] fightSpots){
		for(int i = 0 ; i < 1 ; i++){
			fightSpots[i].oneFight_info = user.oneGameInfo.round3_games[i];

			fightSpots[i].character_obj1 = GameObject.Find(user.oneGameInfo.round3_games[i].playerA.ToString());
			fightSpots[i].character_obj2 = GameObject.Find(user.oneGameInfo.round3_games[i].playerB.ToString());
			
			fightSpots[i].arrival_obj1 = fightSpots[i].character_obj1.GetComponent<Interaction_Chase> ().m_chaseObject;
			fightSpots[i].arrival_obj2 = fightSpots[i].character_obj2.GetComponent<Interaction_Chase> ().m_chaseObject;
		}
	}
	
	/// <summary>
	/// Each spot's fight runs as its own coroutine on this component. All spots fight at the same
	/// time, and this method returns without waiting.
	/// </summary>
	public void start_fights(FightSpot_manager[] fightSpots){
		for(int i = 0 ; i < fightSpots.Length ; i++){
			
			StartCoroutine(fightSpots[i].IEnum_setFights());
		}
	}

	/// <summary>
	/// Checks once per frame and returns when the count of finished spots equals the array length.
	/// For example, with 4 spots and 3 finished it keeps waiting. An empty array returns after one
	/// frame.
	/// </summary>
	public IEnumerator IEnum_fighting_end_check(FightSpot_manager[] fightSpots){
		while(true){
			yield return null;
			finish_count = 0;

			end_i = 0;
			while(end_i < fightSpots.Length){

				if(fightSpots[end_i].is_finished){
					finish_count ++;
				}
				end_i ++;
			}

			if(finish_count == fightSpots.Length){
				break;
			}
		}
	}

	/// <summary>
	/// When character_obj1's name matches the recorded winner, character_obj2 is hidden. In every
	/// other case character_obj1 is hidden.
	/// </summary>
	public void Set_unvisible_looser(FightSpot_manager[] fightSpots){
		
		for(int i = 0 ; i < fightSpots.Length ; i++){
			if(fightSpots[i].character_obj1.name == fightSpots[i].oneFight_info.winner.ToString()){
				fightSpots[i].character_obj2.SetActiveRecursively(false);
				
			}
			else{
				fightSpots[i].character_obj1.SetActiveRecursively(false);
				
			}
		}
	}
	
	/// <summary>
	/// Keeps references to spots 0 and 1 and clears their finish and arrival flags. Without the
	/// reset, the end check would see is_finished still true from round 1 and return at once.
	/// </summary>
	public FightSpot_manager[] reset_fightSpots_forRound2(FightSpot_manager[] fightSpots){
		FightSpot_manager[] R2_fightSpots = new FightSpot_manager[2];
		R2_fightSpots[0] = fightSpots[0];
		R2_fightSpots[1] = fightSpots[1];

		for(int i = 0 ; i < 2 ; i++){
			R2_fightSpots[i].is_finished = false;

			R2_fightSpots[i].is_obj1_arrived = R2_fightSpots[i].is_obj2_arrived = false;
		}

		return R2_fightSpots;
	}


	/// <summary>
	/// Round 3 uses only spot 0, with its flags cleared the same way.
	/// </summary>
	public FightSpot_manager[] reset_fightSpots_forRound3(FightSpot_manager[] fightSpots){
		FightSpot_manager[] R3_fightSpots = new FightSpot_manager[1];
		R3_fightSpots[0] = fightSpots[0];

		R3_fightSpots[0].is_finished = false;
		
		R3_fightSpots[0].is_obj1_arrived = R3_fightSpots[0].is_obj2_arrived = false;

		return R3_fightSpots;
	}

	public void set_winner_effect(oneGame_infos oneGame_info){

		// The overall winner is found by name, gets both last-one particles, and turns 90 degrees
		// on y over one second.
		GameObject winner = GameObject.Find (oneGame_info.winner.ToString ());

		Particle_manager particle_manager = GameObject.Find("0_Particle_manager").GetComponent<Particle_manager>();
		particle_manager.set_lastOne_particle (winner);

		LeanTweenJ.Rotate_y (winner, 90f, 1f, LeanTweenType.easeInOutSine);

	}
	
	/// <summary>
	/// Moves the size in linear per-frame steps of (target - start) * deltaTime / ani_time and
	/// clamps on overshoot. Example: zooming 1 to 4 over 0.5 s at 60 fps adds about 0.1 per frame,
	/// so it reaches 4 in about 30 frames.
	/// </summary>
	IEnumerator IEnum_camera_orthographicSize(Camera cam, float targetValue, float ani_time){
		float firstValue = cam.orthographicSize;
		float deltas = 0f;
		float deltavValue = 0f;
		while(true){
			deltas = Time.deltaTime;
			deltavValue = (targetValue - firstValue) * deltas/ani_time;
			cam.orthographicSize += deltavValue;
			
			if(targetValue > firstValue && cam.orthographicSize > targetValue){
				cam.orthographicSize = targetValue;
				break;
			}
			else if(targetValue < firstValue && cam.orthographicSize < targetValue){
				cam.orthographicSize = targetValue;
				break;
			}
			
			yield return null;
		}
	}

	// 승리자 배당 정보 입력
	public void set_oddInfo(){
	
		// Needs SceneManager_Game on the same GameObject. It writes two lines, the first-place odd
		// and the second-place odd, separated by CRLF.
		SceneManager_Game sceneManager = GetComponent<SceneManager_Game>();
		user_glad user = GameObject.Find ("0_user").GetComponent<user_glad>();

		sceneManager.labelODD.text = "1st :  X " + user.win_odd.ToString() + "\r\n";
		sceneManager.labelODD.text += "2nd :  X " + user.second_odd.ToString();
	}
}
