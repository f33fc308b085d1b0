/*
 * Fetches a server timestamp and turns it into today's and tomorrow's UTC dates. It makes sure the
 * data zip for today, and during UTC hour 23 also for tomorrow, is downloaded and unzipped into
 * STATICS.localPath. The flow is timestamp, then download, then unzip, and each failed request
 * sets is_failed and stops the coroutine. Callers read is_failed after yielding on a coroutine.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class GameData_downloader : MonoBehaviour
{
	/// <summary>
	/// Set true by any failed request; nothing in this class resets it.
	/// </summary>
	public bool is_failed;
	public int standard_timeStamp;

	public IEnumerator IEnum_Download_time()
	{
		WWW www = new WWW(STATICS.timeStamp);
		yield return www;
		if(www.error != null){
			is_failed = true;
			www.Dispose();
			yield break;
		}
		// The response body must be an integer count of seconds, or Convert.ToInt32 throws.
		standard_timeStamp = System.Convert.ToInt32(www.text);
		print ("checking now: "+standard_timeStamp);
		www.Dispose();
	}


	public IEnumerator IEnum_Download_datas(UILabel labelMSG = null,bool is_save_timeStamp_to_user = false)
	{
		int fileNum = getFile_num();
		// Empties the whole temporary cache directory once it holds more than 52 files.
		if(fileNum > 52){
			deleteFiles();
		}
		yield return null;

		
		WWW www = new WWW(STATICS.timeStamp);
		yield return www;
		if(www.error != null){
			is_failed = true;
			www.Dispose();
			yield break;
		}
		int timeStamp = System.Convert.ToInt32(www.text);

		if(is_save_timeStamp_to_user){
			user_glad user = GameObject.Find("0_user").GetComponent<user_glad>();
			user.standard_timeStamp = timeStamp;
			user.standard_deviceTime = System.DateTime.Now;
		}

		
		print (www.text);
		print (timeStamp);
		www.Dispose();
		
		System.DateTime standardTime = new System.DateTime(1970,1,1,0,0,0);
		// The timestamp counts seconds from 1970-01-01 00:00, so adding it yields the current UTC
		// time.
		System.DateTime nowUTC_Time = standardTime.AddSeconds(timeStamp);
		System.DateTime tomorrowUTC_Time = nowUTC_Time.AddHours(24);		
		
		print (nowUTC_Time);
		print (tomorrowUTC_Time);
		print (Application.temporaryCachePath);
		
		string today_fileName = make_date_str(nowUTC_Time.Year,nowUTC_Time.Month,nowUTC_Time.Day);
		string tomorrow_fileName = make_date_str(tomorrowUTC_Time.Year,tomorrowUTC_Time.Month,tomorrowUTC_Time.Day);
		
		print (today_fileName);
		print (tomorrow_fileName);

		// A "<date>1.dat" file marks that day's data as already present; if it is missing, the
		// archive is downloaded and unzipped.
		string today_filePath = STATICS.localPath+today_fileName+"1.dat";
		string tomorrow_filePath = STATICS.localPath+tomorrow_fileName+"1.dat";
		
		if(System.IO.File.Exists(today_filePath) == false){
			print ("download #1");
			if(labelMSG != null)labelMSG.text = "DOWNLOADING (700KB)...";
			yield return StartCoroutine(Downlad_File(today_fileName));
			if(is_failed){
				yield break;
			}
		}
		// Tomorrow's archive is fetched only during UTC hour 23.
		if(
			System.IO.File.Exists(tomorrow_filePath) == false &&
			nowUTC_Time.Hour>=23){
			print ("download #2");
			if(labelMSG != null)labelMSG.text = "DOWNLOADING (700KB)....";
			yield return StartCoroutine(Downlad_File(tomorrow_fileName));
			if(is_failed){
				yield break;
			}
		}
		


		// The same .dat check is repeated because the download writes only the .zip; unzipping it
		// is what produces the extracted files.
		if(
			System.IO.File.Exists(today_filePath) == false
			){
			today_fileName = STATICS.localPath+today_fileName+".zip";
			ZipUtil.Unzip(today_fileName, STATICS.localPath);
		}
		
		if( 
			System.IO.File.Exists(tomorrow_filePath) == false &&
			nowUTC_Time.Hour>=23){
			tomorrow_fileName = STATICS.localPath+tomorrow_fileName+".zip";
			ZipUtil.Unzip(tomorrow_fileName, STATICS.localPath);
		}
		

		yield return null;

	}

	private int getFile_num(){
		DirectoryInfo di = new DirectoryInfo(Application.temporaryCachePath);
		// Counts only top-level files, not subfolders.
		FileInfo[] files = di.GetFiles();
		print (files.Length);
		return files.Length;
	}

	private void deleteFiles(){
		DirectoryInfo di = new DirectoryInfo(Application.temporaryCachePath);
		FileInfo[] files = di.GetFiles();
		for(int i = 0;i<files.Length;i++){
			files[i].Delete();
			
		}
	}

	private IEnumerator Downlad_File(string fileName)
	{
		
		WWW www = new WWW(STATICS.download_url+fileName+".zip");
		yield return www;
		if(www.error != null){
			is_failed = true;
			www.Dispose();
			yield break;
		}
		// Saves the archive under the same name it has on the server.
		System.IO.File.WriteAllBytes(STATICS.localPath+fileName+".zip", www.bytes);
		www.Dispose();

		yield return null;
		
	}
	
	/// <summary>
	/// Zero-pads month and day to give yyyyMMdd; month 3, day 7 give the year followed by "0307".
	/// </summary>
	private string make_date_str(int year, int month,int day){
		string year_str = year.ToString();
		string month_str = month.ToString();
		string day_str = day.ToString();
		
		if(month<10){
			month_str = "0" + month_str;
		}
		if(day<10){
			day_str = "0"+day_str;
		}
		return (year_str + month_str + day_str);
	}
}
