/*
 * Posts the player's record to the server and downloads the ranking, reading the user_glad
 * component that Start caches. Each coroutine clears is_failed, sends a form, and on a network
 * error sets is_failed and stops. On success the ranking reply is split into Json_txt and
 * myRanking.
 */
using UnityEngine;
using System.Collections;

public class RankingNetWorker : MonoBehaviour {
	private user_glad user;
	private int standard_timeStamp;
	
	public bool is_failed;
	public string Json_txt;
	public int myRanking;
	
	void Start () {
		user = GetComponent<user_glad>();
	}
	
	public void update_myRecord() {
		print("update ranking");
		StartCoroutine(IEnum_updateRecord());
	}
	
	/// <summary>
	/// Callers should check is_failed after this coroutine finishes, because an error is reported
	/// only through that flag.
	/// </summary>
	public IEnumerator IEnum_updateRecord() {
		is_failed = false;
		string url = STATICS.url_updateRecord;
		WWWForm form = new WWWForm();
		
		form.AddField("nick_name", user.nickName);
		form.AddField("mygold", user.myGold);
		
		WWW www = new WWW(url, form);
		yield return www;
		
		if(www.error!=null){
			is_failed = true;	
			www.Dispose();
			yield break;
		}
		
		print(www.text);
		
		yield return null;
		
		www.Dispose();
	}
	
	public IEnumerator IEnum_getRanking() {
		is_failed = false;
		string url = STATICS.url_downloadRanking;
		WWWForm form = new WWWForm();
		
		form.AddField("nick_name", user.nickName);
		
		WWW www = new WWW(url, form);
		yield return www;
		
		if(www.error!=null){
			is_failed = true;	
			www.Dispose();
			yield break;
		}	
		
		print(www.text);
		
		get_json_and_ranking(www.text);
		
		
		yield return null;
		
		www.Dispose();
	}
	
	/// <summary>
	/// Expects replies shaped like "json!rank". For "[...]!12\n", the text after the last '!' is
	/// trimmed to "12" and myRanking becomes 12. If there is no '!', con_index is -1, so the whole
	/// text goes to Convert.ToInt32.
	/// </summary>
	private void get_json_and_ranking(string www_txt){
		int con_index = www_txt.LastIndexOf(@"!");
		string ranking_str = www_txt.Substring(con_index+1);
		ranking_str = ranking_str.Trim();
		
		myRanking = System.Convert.ToInt32(ranking_str);
		
		Json_txt = www_txt.Substring(0, con_index);
	}
}
