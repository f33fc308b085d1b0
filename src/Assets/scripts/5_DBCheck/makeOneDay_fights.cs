/*
 * Creates every game for one day and writes them to 24 binary files, one per hour, under
 * Application.temporaryCachePath. Games start at seconds 0 and 30 of each minute, giving 2880 per
 * day. is_testMODE skips hours after the first, leaving 120 games, though all 24 files are still
 * written.
 */
using System.Collections;
using System.IO;
using System;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public class makeOneDay_fights : MonoBehaviour {
	public string savePath;

	public bool is_testMODE;

	public void make_oneDay(int year, int month, int day ){

		ArrayList[] list_24 = new ArrayList[24];
		int mode_number = 0;
		
		TimeStamp_manager stampManager = new TimeStamp_manager();

		for(int i = 0; i < 24; i++){ //hours
			list_24[i] = new ArrayList();

			for(int j = 0; j < 60; j++){ // minutes

				// k only takes 0 and 30, since 60 fails k < 40.
				for(int k = 0; k < 40; k+= 30){ // seconds

					// Games are skipped before mode_number advances, so test mode does not shift
					// the mode rotation.
					if(is_testMODE == true && i >= 1){
						continue;
					}

					oneGame_infos oneGame = new oneGame_infos();
					
					DateTime now = new DateTime(year, month, day, i, j, k);
					oneGame.timeStamp = stampManager.dateTime_to_stamp(now);

					oneGame.mode = (oneGame_infos.MODE) mode_number;
					oneGame.betMODE = oneGame_infos.BET_MODE.MODE1;

					if(oneGame.mode == oneGame_infos.MODE.MIX){
						oneGame.betMODE = oneGame_infos.BET_MODE.MODE2;
					}

					// Minute 0 overrides both earlier settings, MIX included, with MODE3.
					if(j == 0){
						oneGame.betMODE = oneGame_infos.BET_MODE.MODE3;
					}

					makeOne_game manager = new makeOne_game();
					oneGame = manager.make_newOne(oneGame);

					list_24[i].Add(oneGame);
					
					MonoBehaviour.print(
						year.ToString()+"."+
						month.ToString()+"."+
						day.ToString()+"."+
						i.ToString()+"."+
						j.ToString()+" "+
						oneGame.mode.ToString()
						);

					mode_number++;
					if(mode_number == 5){ // 0, 1, 2, 3, 4 (5que)
						mode_number = 0;
					}
				}
				
			}
		}// END OF FOR i

		// Month and day are padded to two digits but the hour is not, so hours 1 and 11 give names
		// ending in 1.dat and 11.dat. FileMode.Create replaces an existing file with the same
		// name.
		string temp_fileName = year.ToString();
		if(month < 10){
			temp_fileName += "0"+month.ToString();
		}
		else{
			temp_fileName += month.ToString();
		}
		
		if(day < 10){
			temp_fileName += "0"+day.ToString();
		}
		else{
			temp_fileName += day.ToString();
		}
		
		MonoBehaviour.print(Application.temporaryCachePath);
		string[] tempPath = new string[24];
		string tempPath2 = Application.temporaryCachePath+"/"+temp_fileName;
		for(int i = 0; i < 24; i++){
			tempPath[i] = tempPath2+i.ToString()+".dat";
			FileStream fStream = new FileStream(tempPath[i], FileMode.Create);
			BinaryFormatter bFormatter = new BinaryFormatter();
			bFormatter.Serialize(fStream, list_24[i]);
			fStream.Close();
		}
	}
	
}
