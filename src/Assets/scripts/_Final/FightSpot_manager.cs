using UnityEngine;
using System.Collections;

//각 대결 스폿 정보
public class FightSpot_manager : MonoBehaviour {

	public oneFight_infos oneFight_info; // 대결 한 케이스에 대한 정보
	public bool is_finished;

	public Vector3 character_pos1;
	public Vector3 character_pos2;

	public bool is_obj1_arrived;
	public bool is_obj2_arrived;
	
	public GameObject arrival_obj1;
	public GameObject arrival_obj2;

	public GameObject character_obj1;
	public GameObject character_obj2;

	Character_fighting_manager playerA_fightInfo;
	Character_fighting_manager playerB_fightInfo;

	EventManager eventManager;
	user_glad user;

	// Use this for initialization
	void Start () {

		eventManager = GameObject.Find ("0_EventManager").GetComponent<EventManager>();
		user = GameObject.Find ("0_user").GetComponent<user_glad>();
	}

	public IEnumerator IEnum_setFights (){

		// 공격 순서에 대한 Queue
		ArrayList fightList = oneFight_info.fightsList;
		
		// 파티클 매니저 가져오기
		Particle_manager particleManager = GameObject.Find("0_Particle_manager").GetComponent<Particle_manager>();


		yield return new WaitForSeconds (Random.Range (1.1f, 2f));

		// 캐릭터 에니메이션 매니저 가져오기
		character_animation_manager playerA_animations = character_obj1.GetComponent<character_animation_manager>();
		character_animation_manager playerB_animations = character_obj2.GetComponent<character_animation_manager>();

		// 캐릭터 체력 정보 매니저 가져오기
		playerA_fightInfo = character_obj1.GetComponent<Character_fighting_manager>();
		playerB_fightInfo = character_obj2.GetComponent<Character_fighting_manager>();


		// 디티올 설정하기
		for(int i = 0 ; i < fightList.Count ; i ++){
			yield return new WaitForSeconds (Random.Range (0.3f, 0.6f));
		
			bool is_playA_attack = (bool)fightList [i]; // true 면 1P 공격, false 면 2P 공격
			
			// 플레이어A가 공격하는 시나리오라면 A 가 공격, B 가 피격 당하는 에니메이션 출력 + 체력계산
			if(is_playA_attack){
				playerA_animations.set_attack();
				yield return new WaitForSeconds (0.5f);

				StartCoroutine(IEnum_set_comboInfos(character_obj1, character_obj2));

				A_attack_B_setHP();
				playerB_animations.set_hited();

				particleManager.set_hit_particle(character_obj2); // 피격 파티클 보여주기

				yield return new WaitForSeconds (0.33f);
				playerB_animations.set_idle();

				yield return new WaitForSeconds (0.17f);
				playerA_animations.set_idle();


			}
			else{ // 플레이어 B 가 공격하는 시나리오라면 상동
				playerB_animations.set_attack();
				
				
				yield return new WaitForSeconds (0.5f);

				StartCoroutine(IEnum_set_comboInfos(character_obj2, character_obj1));

				B_attack_A_setHP();
				playerA_animations.set_hited();

				particleManager.set_hit_particle(character_obj1); // 피격 파티클 보여주기
				
				yield return new WaitForSeconds (0.33f);
				playerA_animations.set_idle();
				
				yield return new WaitForSeconds (0.17f);
				playerB_animations.set_idle();
			}



		}

		// 해당 스폿에서의 승자가 정해지면 승자 이펙트 실행시키기
		if(character_obj1.name == oneFight_info.winner.ToString ()){
			particleManager.set_winner_particle(character_obj1);
			particleManager.set_looser_particle(character_obj2);

			playerB_animations.set_death();
			
			StartCoroutine(IEnum_set_died(character_obj2));
			yield return new WaitForSeconds(1f);

			// 체력 낮게 남아있고 플레이어가 이겨 있다면 체력 리바운드 하기
			eventManager.set_lowBlood_win(character_obj1, playerA_fightInfo.hp);
			HealA();

			LeanTweenJ.Move_local_y (character_obj2, -10f, 10f, LeanTweenType.easeInSine);	
			LeanTween.scale(character_obj2.GetComponent<Characters_shadow>().myShaodw.gameObject, Vector3.zero, 1f);
			
		}
		else{
			particleManager.set_winner_particle(character_obj2);
			particleManager.set_looser_particle(character_obj1);

			playerA_animations.set_death();

			StartCoroutine(IEnum_set_died(character_obj1));
			yield return new WaitForSeconds(1f);
			
			
			// 체력 낮게 남아있고 플레이어가 이겨 있다면 체력 리바운드 하기
			eventManager.set_lowBlood_win(character_obj2, playerB_fightInfo.hp);
			HealB();

			LeanTweenJ.Move_local_y (character_obj1, -10f, 10f, LeanTweenType.easeInSine);	
			LeanTween.scale(character_obj1.GetComponent<Characters_shadow>().myShaodw.gameObject, Vector3.zero, 1f);
		}



		is_finished = true;

		// 승자 캐릭터에 파티클 효과 넣어주고 
		// 패자 캐릭터는 넘어져하게 하기

		yield return null;
	}
	
	void A_attack_B_setHP(){
		

		int attack_point = playerA_fightInfo.strength - playerB_fightInfo.strength;
		if(attack_point> 7){
			playerB_fightInfo.hp = playerB_fightInfo.hp - attack_point;
		}
		else{
			playerB_fightInfo.hp = playerB_fightInfo.hp - 7;
		}
	}
	
	void B_attack_A_setHP(){
		
		int attack_point = playerB_fightInfo.strength - playerA_fightInfo.strength;
		if(attack_point> 7){
			playerA_fightInfo.hp = playerA_fightInfo.hp - attack_point;
		}
		else{
			playerA_fightInfo.hp = playerA_fightInfo.hp - 7;
		}
	}
	
	
	// did Heal
	void HealA(){
		playerA_fightInfo.hp += 15;
		if(playerA_fightInfo.hp > playerA_fightInfo.strength){
			playerA_fightInfo.hp = playerA_fightInfo.strength;
		}
	}
	
	void HealB(){
		playerB_fightInfo.hp += 15;
		if(playerB_fightInfo.hp > playerB_fightInfo.strength){
			playerB_fightInfo.hp = playerB_fightInfo.strength;
		}
	}

	// 내 캐릭터라면 달라짐.
	IEnumerator IEnum_set_died(GameObject character){

		if(character == user.now_character){
			StartCoroutine(eventManager.IEnum_set_died(character));
		}
		
		yield return null;
	}

	IEnumerator IEnum_set_comboInfos(GameObject attack_character, GameObject hited_character){
		
		
		if(attack_character == user.now_character){
			StartCoroutine(eventManager.IEnum_set_Combo_plus());
		}
		if(hited_character == user.now_character){
			StartCoroutine(eventManager.IEnum_set_Combo_cancel());
		}
		
		yield return null;
	}
}
