/*
 * Plays out one duel between two character prefabs as single random hits until one side's HP
 * reaches zero or below, recording each exchange and the winner. The attacker of each exchange is
 * chosen by the parity of a plain 0..99 draw or by get_random's luck-weighted result. The classes
 * below hold one duel, a whole tournament, and a winner carried between rounds. Fields marked
 * NonSerialized are left out when a BinaryFormatter writes these objects.
 */
using System.Collections;
using UnityEngine;

public class Simulate_one_fights  {
	private enum MODE{
		A_ATTACK,
		B_ATTACK
	}
	private MODE mode;

	public oneFight_infos set_fight_detail(oneFight_infos oneFight_info, 
		int A_HP = 0, int B_HP = 0,
		bool is_set_rate = false, bool is_luck_mode = false, byte A_luck = 100, byte B_luck = 100){

		GameObject A = Resources.Load("Characters/"+oneFight_info.playerA.ToString()) as GameObject;
		GameObject B = Resources.Load("Characters/"+oneFight_info.playerB.ToString()) as GameObject;
		Common_character_manager A_infos = A.GetComponent<Common_character_manager>();
		Common_character_manager B_infos = B.GetComponent<Common_character_manager>();

		oneFight_info.fightsList = new ArrayList();

		// Round-one callers pass no HP, so both fighters start at their strength.
		if(A_HP == 0 && B_HP == 0){
			A_HP = A_infos.strength;
			B_HP = B_infos.strength;
		}

		while(true){
			int temp = 0;
			if(is_luck_mode){
				temp = get_random(A_luck, B_luck);
			}
			else{
				temp = Random.Range(0, 100);
			}
			
			if(temp % 2 == 0){
				mode = MODE.A_ATTACK;
			}
			else{
				mode = MODE.B_ATTACK;
			}

			if(mode == MODE.A_ATTACK){
				oneFight_info.fightsList.Add(true);

				// Damage is the strength gap, with a floor of 7. With strengths 30 and 20, the
				// stronger fighter deals 10 and the weaker deals 7.
				int temp_damage = A_infos.strength - B_infos.strength;
				if(temp_damage <= 7){
					temp_damage = 7;
				}

				B_HP -= temp_damage;
			}
			else{
				oneFight_info.fightsList.Add(false);
				
				int temp_damage = B_infos.strength - A_infos.strength;
				
				if(temp_damage <= 7){
					temp_damage = 7;
				}

				A_HP -= temp_damage;
			}

			// Only the defender's HP changes in an exchange, so at most one of these checks can
			// pass. The winner heals 15 up to its strength: 5 HP left with strength 40 becomes 20.
			if(A_HP <= 0){ // B win
				oneFight_info.winner = oneFight_info.playerB;
				oneFight_info.looser = oneFight_info.playerA;
				oneFight_info.winnerHP = (short) (B_HP+15);

				if(oneFight_info.winnerHP > B_infos.strength){
					oneFight_info.winnerHP = (short) B_infos.strength;
				}

				oneFight_info.winnerLuck = oneFight_info.playerB_luck;
				break;
			}

			if(B_HP <= 0){ // A win
				oneFight_info.winner = oneFight_info.playerA;
				oneFight_info.looser = oneFight_info.playerB;
				oneFight_info.winnerHP = (short) (A_HP+15);
				if(oneFight_info.winnerHP > A_infos.strength){
					oneFight_info.winnerHP = (short) A_infos.strength;
				}

				oneFight_info.winnerLuck = oneFight_info.playerA_luck;
				break;
			}
		}
		
		if(is_set_rate == false){
			MonoBehaviour.print("winner: "+oneFight_info.winner+
				" hp: "+oneFight_info.winnerHP+
				", looser: "+oneFight_info.looser+
				"///A: "+oneFight_info.playerA+
				", B: "+oneFight_info.playerB+
				" "+TrueFalse_array_to_strs(oneFight_info.fightsList)
			);
		}
		return oneFight_info;
	}

	string TrueFalse_array_to_strs(ArrayList list){
		string msg = string.Empty;
		for(int i = 0; i < list.Count; i++){
			bool aTemp = (bool) list[i];
			if(aTemp == true) msg += "T";
			else msg += "F";
		}
		return msg;
	}

	/// <summary>
	/// Returns 2 (even, so A attacks) with odds A_luck/(A_luck+B_luck), and 1 otherwise. With luck
	/// 80 and 60, draws 0–79 out of 0–139 favour A, about 57%.
	/// </summary>
	int get_random(int A_luck, int B_luck){
		int whole_luck = A_luck + B_luck;
		int randomValue = Random.Range(0,whole_luck);
		if(randomValue < A_luck){
			return 2;
		}
		else{ // randomValue >= A_luck
			return 1;
		}
	}
}
[System.Serializable]
public class oneFight_infos{
	public short playerA;
	public short playerB;

	[System.NonSerialized]
	public byte playerA_luck;
	[System.NonSerialized]
	public byte playerB_luck;

	public short winner;
	public short looser;
	public ArrayList fightsList;
	public short winnerHP;
	[System.NonSerialized]
	public byte winnerLuck;
}
[System.Serializable]
public class oneGame_infos{
	/// <summary>
	/// makeOneDay_fights casts a counter from 0 to 4 to MODE, so this order sets the mode rotation.
	/// </summary>
	public enum MODE{
		MIX, HUMAN1, HUMAN2, KNIGHT_MONSTER, HUMAN3
	}
	public enum BET_MODE{
		MODE1, MODE2, MODE3, MODE4, MODE5
	}

	public int timeStamp;

	public MODE mode;
	public BET_MODE betMODE;
	public int[] all_characters;

	public int[] win_number; 
	public int[] second_number;

	public byte[] lucky;

	public oneFight_infos[] round1_games;
	public oneFight_infos[] round2_games;
	public oneFight_infos[] round3_games;

	public int winner;
	public int second_winner;
}
public class winner_infos{
	public int winner;
	public int winner_hp;
	public byte winnerLuck;
}
