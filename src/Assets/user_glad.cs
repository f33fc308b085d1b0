/*
 * Keeps the player's profile and the current game's state on an object that survives scene loads.
 * Awake reads seven PlayerPrefs keys and refresh_infos writes the same keys back, so a field
 * changed elsewhere stays unsaved until refresh_infos runs. refresh_user_status derives status
 * from the slave count, and get_bet_maximum turns that status into a betting limit. now_timeStamp
 * extends a server time stamp by the device clock.
 */
using UnityEngine;
using System.Collections;

public class user_glad : MonoBehaviour {

	public enum STATUS {
		SLAVE = 0,
		PLEBEIAN = 1,
		CITIZEN = 2,
		MERCHANT = 3,
		LANISTA = 4,
		EQUES = 5,
		PATRICIAN = 6,
		SENATOR = 7,
		CONSUL = 8,
		KING = 9,
		EMPEROR = 10
	}

	// saved (PlayerPrefs)
	public string nickName = string.Empty;
	public string homeTown = string.Empty;
	public bool is_joined;
	public int myGold = 1000;
	public int mySlave_num;
	public STATUS status = STATUS.SLAVE;
	public bool is_showed_prolog;

	// slaves needed for each status (from EQUES on, slaves are sold 10 at a time)
	public int[] needed_slave_num = { 0, 1, 3, 6, 10, 20, 40, 70, 110, 160, 220 };
	// betting limit of each status
	public int[] bet_maximum = { 100, 200, 300, 500, 700, 1000, 2000, 3000, 5000, 7000, 10000 };

	// one game
	public GameObject[] all_characters;
	public GameObject now_character;
	public GameObject[] character1234;
	public Texture2D facePic_texture;
	public Texture2D[] facePic_texture1234;
	public oneGame_infos oneGameInfo;
	public ArrayList gameData_List;
	public int betGold;
	public float win_odd;
	public float second_odd;
	public float odd_multiply = 1f;
	public float camera_angle;

	public bool is_from_select;
	public bool is_mute;
	public bool is_testMode;
	public bool is_tutorial_testMode;
	public bool is_won;

	// server time
	public int standard_timeStamp;
	public System.DateTime standard_deviceTime = System.DateTime.Now;

	public double now_timeStamp {
		// Server stamp plus the seconds elapsed on the device since standard_deviceTime: a stamp
		// of 1000 read 30 s later gives 1030.
		get { return standard_timeStamp + (System.DateTime.Now - standard_deviceTime).TotalSeconds; }
	}

	void Awake() {
		DontDestroyOnLoad(this.gameObject);
		load_infos();
	}

	void load_infos() {
		nickName = PlayerPrefs.GetString("nickName", string.Empty);
		homeTown = PlayerPrefs.GetString("homeTown", string.Empty);
		is_joined = PlayerPrefs.GetInt("is_joined", 0) == 1;
		myGold = PlayerPrefs.GetInt("myGold", 1000);
		mySlave_num = PlayerPrefs.GetInt("mySlave_num", 0);
		status = (STATUS)PlayerPrefs.GetInt("status", 0);
		is_showed_prolog = PlayerPrefs.GetInt("is_showed_prolog", 0) == 1;
	}

	public void refresh_infos() {
		PlayerPrefs.SetString("nickName", nickName);
		PlayerPrefs.SetString("homeTown", homeTown);
		PlayerPrefs.SetInt("is_joined", is_joined ? 1 : 0);
		PlayerPrefs.SetInt("myGold", myGold);
		PlayerPrefs.SetInt("mySlave_num", mySlave_num);
		PlayerPrefs.SetInt("status", (int)status);
		PlayerPrefs.SetInt("is_showed_prolog", is_showed_prolog ? 1 : 0);
	}

	public void refresh_user_status() {
		int rank = 0;
		for (int i = 0; i < needed_slave_num.Length; i++) {
			// The last index passed wins; with ascending thresholds that is the highest one
			// reached, and status falls again if mySlave_num drops.
			if (mySlave_num >= needed_slave_num[i]) {
				rank = i;
			}
		}
		status = (STATUS)rank;
	}

	public int get_bet_maximum() {
		return bet_maximum[(int)status];
	}

	// analytics (IGAWorks); the SDK is not part of the project, so the event is only printed
	public void set_igaWorks(bool is_firstTime, bool is_retention, string eventName) {
		print("igaworks: " + eventName + " (first time: " + is_firstTime + ", retention: " + is_retention + ")");
	}
}
