/*
 * Reads a year, month and day from three inputs, loads that day's file through LoadDB_manager when
 * it exists, and prints each game's winner, its first round3 game's players, and that game's
 * fights as a T/F string.
 */
using System.Collections;
using UnityEngine;

public class DBCheck_sceneManager : MonoBehaviour {
	public UIInput inputYear;
	public UIInput inputMonth;
	public UIInput inputDay;

	void onClick_Load_dbFiles () {
		string year = inputYear.value.Trim();
		string month = inputMonth.value.Trim();
		string day = inputDay.value.Trim();

		LoadDB_manager dbManager = new LoadDB_manager();
		bool isFile = dbManager.is_file(year, month, day);
		print(isFile);
		ArrayList loadData = null;

		if(isFile){
			loadData = dbManager.loadDB(year, month, day);
			show_db_contents(loadData);
		}
	}

	void show_db_contents(ArrayList list){
		for(int i = 0; i < list.Count; i++){
			// Each entry is cast to oneGame_infos; only index 0 of round3_games is printed.
			oneGame_infos aGame = (oneGame_infos) list[i];
			print("Winner: "+aGame.winner+", AB:"+ aGame.round3_games[0].playerA +" "+
				aGame.round3_games[0].playerB +", "+
				TrueFalse_array_to_strs(aGame.round3_games[0].fightsList));
		}
	}

	string TrueFalse_array_to_strs(ArrayList list){
		string msg = string.Empty;
		for(int i = 0; i < list.Count; i++){
			// Each element is cast to bool and mapped to one letter: true, false, true gives
			// "TFT".
			bool aTemp = (bool) list[i];
			if(aTemp == true) msg += "T";
			else msg += "F";
		}
		return msg;
	}
}
