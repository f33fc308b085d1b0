/*
 * Finds and reads date-named files in Unity's temporary cache folder, each holding an ArrayList
 * written with BinaryFormatter. is_file and the three-argument loadDB use the same year-month-day
 * name, while the DateTime overload also appends the hour. Both loaders return null on any
 * exception, including a missing file, so callers must check for null.
 */
using System.Collections;
using System.IO;
using System;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public class LoadDB_manager  {
	/// <summary>
	/// Read once when the instance is constructed; every path below joins this folder with a
	/// generated file name.
	/// </summary>
	private string folder_path = Application.temporaryCachePath;

	public bool is_file(string year, string month, string day){
		string file = get_fileName(year, month, day);
		string path = folder_path + "/" + file;
		FileInfo file_fInfo = new FileInfo(path);
		
		if(file_fInfo.Exists){
			return true;
		}
		else{
			return false;
		}
	}

	public ArrayList loadDB(DateTime times){
		ArrayList list = new ArrayList();
		// The hour is appended without padding: month 3, day 7, hour 9 gives year followed by
		// "03079.dat", a name is_file never looks for.
		string file = get_fileName(times.Year.ToString(), times.Month.ToString(), 
			times.Day.ToString(), times.Hour.ToString());
		string path = folder_path + "/" + file;
		MonoBehaviour.print("torrotia, "+path);

		FileInfo file_fInfo = new FileInfo(path);
		if(file_fInfo.Exists){
			MonoBehaviour.print("torrotia, is file");
		}
		else{
			MonoBehaviour.print("torrotia, no file");
		}

		// FileMode.Open throws when the file is absent; the catch turns that into a null result
		// rather than an empty list.
		try{
			using FileStream fStream = new FileStream(path, FileMode.Open);
			BinaryFormatter bFormatter = new BinaryFormatter();
			list = (ArrayList) bFormatter.Deserialize(fStream);
			MonoBehaviour.print(list.Count);
		}
		catch(Exception e){
			MonoBehaviour.print("torrotia, error: ");
			MonoBehaviour.print(e);
			list = null;
		}
		return list;
	}

	public ArrayList loadDB(string year, string month, string day){
		ArrayList list = new ArrayList();
		string file = get_fileName(year, month, day);
		string path = folder_path + "/" + file;

		try{
			using FileStream fStream = new FileStream(path, FileMode.Open);
			BinaryFormatter bFormatter = new BinaryFormatter();
			list = (ArrayList) bFormatter.Deserialize(fStream);
			MonoBehaviour.print(list.Count);
		}
		catch(Exception){
			list = null;
		}
		return list;
	}

	string get_fileName(string year, string month, string day){
		// Single-digit parts get a leading zero: month "3" and day "7" become "03" and "07",
		// giving year followed by "0307.dat".
		if(month.Length == 1) month = "0"+month;
		if(day.Length == 1) day = "0"+day;
		string file = year + month+day + ".dat";
		return file;
	}

	string get_fileName(string year, string month, string day, string hour){
		if(month.Length == 1) month = "0"+month;
		if(day.Length == 1) day = "0"+day;
		string file = year + month+day+hour + ".dat";
		return file;
	}

}
