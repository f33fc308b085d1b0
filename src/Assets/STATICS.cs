/*
 * Holds shared server endpoint strings and a local cache folder path, read statically by other
 * classes such as RankingNetWorker.
 */
using UnityEngine;

public class STATICS : MonoBehaviour {
	public static string download_url = "http://gamehost.example/apps2015/datas/fantasygladiator/";
	/// <summary>
	/// Built once in the static initializer from Unity's temporary cache folder, with a trailing
	/// slash so file names can be appended.
	/// </summary>
	public static string localPath = Application.temporaryCachePath + "/";
	
	public static string url_join = "http://gamehost.example/phps/fantasy_gladiator/join_member.php";
	public static string url_updateRecord = "http://gamehost.example/phps/fantasy_gladiator/update_record.php";
	public static string url_downloadRanking = "http://gamehost.example/phps/fantasy_gladiator/get_rich_ranking.php";
	public static string timeStamp = "http://timehost.example/phps/timestamp.php";
}
