/*
 * Builds one tournament record for eight characters. It fills all_characters with random ids
 * chosen by mode and gives each character a luck value. It then runs the three-round knockout 1000
 * times to count wins and final appearances, and runs it once more in luck-weighted mode to set
 * the stored result. set_fight pairs the eight into four fights, then two, then one, passing each
 * winner's HP and luck forward through winner_infos. Every run overwrites the round arrays and
 * winners on the same oneGame_infos, while win_number and second_number keep accumulating.
 */
using UnityEngine;

public class makeOne_game {

	public oneGame_infos make_newOne(oneGame_infos oneGame){

		JRandom Jrand = new JRandom();

		string[] char_strs = null;

		// Every MODE value has a branch, so char_strs is set for each mode. Its strings are later
		// parsed as ids and used as resource names under Characters/.
		if(oneGame.mode == oneGame_infos.MODE.HUMAN1 || oneGame.mode == oneGame_infos.MODE.HUMAN3){
			char_strs = Jrand.getRandoms(350,8,31);
		}
		
		if(oneGame.mode == oneGame_infos.MODE.HUMAN2){
			char_strs = Jrand.getRandoms(448,8,301);
		}

		if(oneGame.mode == oneGame_infos.MODE.KNIGHT_MONSTER){
			char_strs = Jrand.getRandoms(148,8,751);
		}

		if(oneGame.mode == oneGame_infos.MODE.MIX){
			char_strs = Jrand.getRandoms(499,8,301);

			string[] monster_strs = Jrand.getRandoms(48,1,851);           // select one monster
			// Random.Range with int bounds excludes the upper value, so the monster can replace
			// any slot from 0 to 7.
			char_strs[Random.Range(0,char_strs.Length)] = monster_strs[0];
		}

		oneGame.all_characters = new int[char_strs.Length];
		for(int i = 0; i< oneGame.all_characters.Length; i++){
			oneGame.all_characters[i] = System.Convert.ToInt32(char_strs[i]);
		}

		// Luck must be assigned before any fight, because set_fight reads oneGame.lucky for every
		// round-one player.
		oneGame = get_Characters_luckys(oneGame);

		oneGame.win_number = new int[char_strs.Length];
		oneGame.second_number = new int[char_strs.Length];
		
		// These 1000 runs use is_luck_mode false, so each exchange is a 50/50 parity draw. Each
		// run adds one to win_number for the champion and one to second_number for both finalists.
		for(int i = 0; i < 1000; i++){
			oneGame = set_fight(oneGame, is_set_rate:true);
		}
		
		MonoBehaviour.print(
			string.Empty +
			char_strs[0]+"("+oneGame.win_number[0]+"), "+
			char_strs[1]+"("+oneGame.win_number[1]+"), "+
			char_strs[2]+"("+oneGame.win_number[2]+"), "+
			char_strs[3]+"("+oneGame.win_number[3]+"), "+
			char_strs[4]+"("+oneGame.win_number[4]+"), "+
			char_strs[5]+"("+oneGame.win_number[5]+"), "+
			char_strs[6]+"("+oneGame.win_number[6]+"), "+
			char_strs[7]+"("+oneGame.win_number[7]+"), "
		);

		MonoBehaviour.print(
			string.Empty +
			char_strs[0]+"("+oneGame.second_number[0]+"), "+
			char_strs[1]+"("+oneGame.second_number[1]+"), "+
			char_strs[2]+"("+oneGame.second_number[2]+"), "+
			char_strs[3]+"("+oneGame.second_number[3]+"), "+
			char_strs[4]+"("+oneGame.second_number[4]+"), "+
			char_strs[5]+"("+oneGame.second_number[5]+"), "+
			char_strs[6]+"("+oneGame.second_number[6]+"), "+
			char_strs[7]+"("+oneGame.second_number[7]+"), "
		);

		// The stored rounds and winners come from this last run, the only luck-weighted one. It
		// leaves the tallies unchanged.
		oneGame = set_fight(oneGame, is_set_rate:false, is_luck_mode:true);

		return oneGame;
	}

	private oneGame_infos set_fight(oneGame_infos oneGame, bool is_set_rate = false, bool is_luck_mode = false){
		oneGame.round1_games = new oneFight_infos[4];
		winner_infos[] round1_winners = new winner_infos[4];

		int round1_winners_idx = 0;
		int temp_player_idx = 0;
		JRandom Jrand = new JRandom();
		// temp_randoms sets the pairing order: fight i takes positions 2i and 2i+1. Its values
		// therefore have to be indexes from 0 to 7 into all_characters and lucky.
		int[] temp_randoms = Jrand.getRandoms(8, 8);

		for(int i = 0; i < oneGame.round1_games.Length; i++){
			oneGame.round1_games[i] = new oneFight_infos();
			
			oneGame.round1_games[i].playerA = (short) oneGame.all_characters[temp_randoms[temp_player_idx]];
			byte temp_Alucky = oneGame.round1_games[i].playerA_luck = oneGame.lucky[temp_randoms[temp_player_idx]];
			temp_player_idx++;

			oneGame.round1_games[i].playerB = (short) oneGame.all_characters[temp_randoms[temp_player_idx]];
			byte temp_Bluky = oneGame.round1_games[i].playerB_luck = oneGame.lucky[temp_randoms[temp_player_idx]];
			temp_player_idx++;

			Simulate_one_fights simulater = new Simulate_one_fights();
			oneGame.round1_games[i] = simulater.set_fight_detail(oneGame.round1_games[i],
				is_set_rate:is_set_rate,
				is_luck_mode:is_luck_mode,
				A_luck:temp_Alucky,
				B_luck:temp_Bluky);

			round1_winners[round1_winners_idx] = new winner_infos();
			round1_winners[round1_winners_idx].winner = oneGame.round1_games[i].winner;
			round1_winners[round1_winners_idx].winner_hp = oneGame.round1_games[i].winnerHP;
			round1_winners[round1_winners_idx].winnerLuck = oneGame.round1_games[i].winnerLuck;
			round1_winners_idx++;
		}
		
		oneGame.round2_games = new oneFight_infos[2];
		winner_infos[] round2_winners = new winner_infos[2];

		temp_player_idx = 0;
		round1_winners_idx = 0;

		for(int i = 0; i < oneGame.round2_games.Length; i++){
			oneGame.round2_games[i] = new oneFight_infos();
			
			oneGame.round2_games[i].playerA = (short) round1_winners[temp_player_idx].winner;
			byte temp_Alucky = oneGame.round2_games[i].playerA_luck = round1_winners[temp_player_idx].winnerLuck;
			// Round-two fighters start from HP carried over from round one instead of full
			// strength.
			int temp_Awinner_hp = round1_winners[temp_player_idx].winner_hp;
			temp_player_idx++;
			
			oneGame.round2_games[i].playerB = (short) round1_winners[temp_player_idx].winner;
			byte temp_Bluky = oneGame.round2_games[i].playerB_luck = round1_winners[temp_player_idx].winnerLuck;
			int temp_Bwinner_hp = round1_winners[temp_player_idx].winner_hp;
			temp_player_idx++;
			
			Simulate_one_fights simulater = new Simulate_one_fights();
			oneGame.round2_games[i] = simulater.set_fight_detail(oneGame.round2_games[i],
				A_HP:temp_Awinner_hp,
				B_HP:temp_Bwinner_hp,
				is_set_rate:is_set_rate,
				is_luck_mode:is_luck_mode,
				A_luck:temp_Alucky,
				B_luck:temp_Bluky);

			round2_winners[round1_winners_idx] = new winner_infos();
			round2_winners[round1_winners_idx].winner = oneGame.round2_games[i].winner;
			round2_winners[round1_winners_idx].winner_hp = oneGame.round2_games[i].winnerHP;
			round2_winners[round1_winners_idx].winnerLuck = oneGame.round2_games[i].winnerLuck;
			round1_winners_idx++;
		}

		oneGame.round3_games = new oneFight_infos[1];
		oneGame.round3_games[0] = new oneFight_infos();

		oneGame.round3_games[0].playerA = (short) round2_winners[0].winner;
		byte temp_Aluck = oneGame.round3_games[0].playerA_luck = round2_winners[0].winnerLuck;

		oneGame.round3_games[0].playerB = (short) round2_winners[1].winner;
		byte temp_Bluck = oneGame.round3_games[0].playerB_luck = round2_winners[1].winnerLuck;

		Simulate_one_fights simulater2 = new Simulate_one_fights();
		oneGame.round3_games[0] = simulater2.set_fight_detail(oneGame.round3_games[0],
			A_HP:round2_winners[0].winner_hp,
			B_HP:round2_winners[1].winner_hp,
			is_set_rate:is_set_rate,
			is_luck_mode:is_luck_mode,
			A_luck:temp_Aluck,
			B_luck:temp_Bluck);

		int temp_winner = oneGame.round3_games[0].winner;
		// The final's loser is the runner-up, and is counted in second_number along with the
		// champion.
		int temp_second_winner = oneGame.round3_games[0].looser;
		oneGame.winner = temp_winner;
		oneGame.second_winner = temp_second_winner;

		if(is_set_rate){
			oneGame = set_rate(oneGame, temp_winner, temp_second_winner);
		}
		else{
			MonoBehaviour.print(oneGame.winner);
		}
		return oneGame;
	}

	/// <summary>
	/// Matches by character id rather than by slot, so an id that appears twice in all_characters
	/// is counted in every matching slot.
	/// </summary>
	private oneGame_infos set_rate(oneGame_infos oneGame, int winner, int second_winner){
		for(int i = 0; i < oneGame.all_characters.Length; i++){
			if(oneGame.all_characters[i] == winner){
				oneGame.win_number[i]++;
			}
			if(oneGame.all_characters[i] == winner || oneGame.all_characters[i] == second_winner){
				oneGame.second_number[i]++;
			}
		}
		return oneGame;
	}

	/// <summary>
	/// Reads exactly eight slots. Each needs a prefab at Characters/&lt;id&gt; with a
	/// Common_character_manager, because Resources.Load returns null for a missing path.
	/// </summary>
	private oneGame_infos get_Characters_luckys(oneGame_infos oneGame_info){
		oneGame_info.lucky = new byte [8];
		for(int i = 0; i < 8; i++){
			string name = oneGame_info.all_characters[i].ToString();
			GameObject origin = Resources.Load("Characters/"+name) as GameObject;
			byte temp_luck = get_lucky(origin.GetComponent<Common_character_manager>().status);
			oneGame_info.lucky[i] = temp_luck;
		}
		
		return oneGame_info;		
	}

	/// <summary>
	/// get_lucky:
	/// use for making 'Odd and Even'
	/// </summary>
	/// <param name="status">Status.</param>
	private byte get_lucky(Common_character_manager.STATUS status){
		// Random.Range excludes its max, so KNIGHT draws 1 to 95 and other statuses draw 1 to 100.
		// Draws 1–70 give 80, 71–80 give 70, 81–90 give 90, 91–95 give 60, and 96–100 give 100. A
		// non-knight gets 80 with 70% odds and 100 with 5% odds. A knight never gets 100.
		int randomValue = 0;
		byte luckValue = 80;

		if(status == Common_character_manager.STATUS.KNIGHT){
			randomValue = Random.Range(1, 96);
		}
		else{
			randomValue = Random.Range(1, 101);

		}

		if(randomValue <= 70){
			luckValue = 80;
		}
		else if(randomValue <= 80){
			luckValue = 70;
		}
		else if(randomValue <= 90){
			luckValue = 90;
		}
		else if(randomValue <= 95){
			luckValue = 60;
		}
		else{ // > 95
			luckValue = 100;
		}

		return luckValue;
	}
}
