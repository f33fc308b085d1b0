// 1_Menu: menu, status, money, join, ranking, tutorial, game list.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using UnityEngine;
using Xunit;

public class MenuTests {
	/// <summary>
	/// Loads 1_Menu on the given Game and waits 2.5 s. The tests then expect popup_menu at y 0, so
	/// the wait covers its entry. Because it returns the same Game, it also reloads the menu in the
	/// middle of a test.
	/// </summary>
	static Game Menu(Game g) {
		g.Start("1_Menu");
		g.Seconds(2.5f);
		return g;
	}

	// a member registered on the server as another phone would
	static void Member(Game g, string nick, string home, int gold) {
		// Posts the join form straight to the server's endpoint, without going through the client,
		// and requires the reply body to be exactly "success".
		using var http = new HttpClient();
		var form = new FormUrlEncodedContent(new Dictionary<string, string> { ["nickname"] = nick, ["hometown"] = home, ["gold"] = gold.ToString() });
		Assert.Equal("success", http.PostAsync(g.Server.BaseUrl + "/phps/fantasy_gladiator/join_member.php", form).Result.Content.ReadAsStringAsync().Result);
	}

	/// <summary>
	/// Marks the user as joined by setting its fields directly, so opening the ranking skips the
	/// join popup.
	/// </summary>
	static void Joined(Game g, string nick) {
		g.User.is_joined = true;
		g.User.nickName = nick;
	}

	/// <summary>
	/// Popups in these tests sit at local y 0 when shown and at -600 when moved away.
	/// </summary>
	static float Y(Game g, string name) => g.Find(name).transform.localPosition.y;
	/// <summary>
	/// False both when no object has the name and when it exists but is inactive.
	/// </summary>
	static bool Active(Game g, string name) => g.Find(name) != null && g.Find(name).activeInHierarchy;
	/// <summary>
	/// The ranking button's collider is off while its panel or the join popup is open, and on again
	/// after closing.
	/// </summary>
	static bool Collider(Game g, string name) => g.Find(name).GetComponent<BoxCollider>().enabled;

	[Fact]
	public void Menu_shows_profile_and_exit_popup() {
		using var g = Menu(new Game());
		// A fresh client starts with 1000 gold and the rank SLAVE.
		Assert.Equal("1000", g.Label("label_money"));
		Assert.Equal("YOUR STATUS :  SLAVE", g.Label("label_status"));
		Assert.Equal(0f, Y(g, "popup_menu"), 1);
		g.User.myGold = 250;
		g.User.status = user_glad.STATUS.CITIZEN;
		// The labels follow changes to the user's fields within 0.2 s, with no tap needed.
		g.Seconds(0.2f);
		Assert.Equal("250", g.Label("label_money"));
		Assert.Equal("YOUR STATUS :  CITIZEN", g.Label("label_status"));

		g.Tap("exit");
		Assert.True(Active(g, "popup_exit(Clone)"));
		g.Tap("exit_no");
		// The exit popup is an instantiated clone that is destroyed on no, so Find returns null
		// rather than an inactive object.
		Assert.Null(g.Find("popup_exit(Clone)"));
		Assert.False(Engine.QuitRequested);
		g.Tap("exit");
		g.Tap("exit_yes");
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void Status_buys_a_slave() {
		using var g = Menu(new Game());
		g.Tap("status");
		g.Seconds(1.5f);
		Assert.Equal(0f, Y(g, "popup_status"), 1);
		// Opening the status popup moves the menu popup down to -600 while the status popup slides
		// up to 0.
		Assert.Equal(-600f, Y(g, "popup_menu"), 1);
		Assert.Equal("YOUR SLAVE :  0", g.Label("status_slaves"));
		Assert.Equal("YOUR STATUS :  SLAVE", g.Label("status_rank"));
		Assert.Equal("BETTING LIMITS :  100", g.Label("status_limit"));
		Assert.Equal("1000", g.Label("status_gold"));
		Assert.Equal("SLAVE +1", g.Label("Label"));

		g.Tap("buy");
		g.Seconds(0.2f);
		// At SLAVE one slave costs 100: 1000 becomes 900. The rank rises to PLEBEIAN and the
		// betting limit from 100 to 200. The new gold is also saved in PlayerPrefs.
		Assert.Equal((900, 1), (g.User.myGold, g.User.mySlave_num));
		Assert.Equal("YOUR SLAVE :  1", g.Label("status_slaves"));
		Assert.Equal("YOUR STATUS :  PLEBEIAN", g.Label("status_rank"));
		Assert.Equal("BETTING LIMITS :  200", g.Label("status_limit"));
		Assert.Equal("900", g.Label("status_gold"));
		Assert.Equal(900, PlayerPrefs.GetInt("myGold"));
		g.Tap("buy");
		g.Seconds(0.2f);
		Assert.Equal(0.5f, g.Find("status_slider").GetComponent<UISlider>().value, 3);

		g.Tap("help");
		Assert.True(g.Logged("https://gladiator-help.example/status"));
		g.Tap("status_close");
		g.Seconds(1.5f);
		Assert.Equal(0f, Y(g, "popup_menu"), 1);
	}

	[Fact]
	public void Money_ad_pays_half_the_limit_and_monster_goes_hunting() {
		using var g = Menu(new Game());
		g.Tap("money");
		g.Seconds(1);
		Assert.Equal(0f, Y(g, "popup_money"), 1);
		g.Tap("ads");
		g.Step();
		// The offer is half the betting limit: a SLAVE's limit of 100 gives 50.
		Assert.Equal("WATCH ADS AND EARN $ 50 !", g.Label("ad_offer"));
		Assert.False(Active(g, "ads"));
		g.Tap("ad_no");
		Assert.True(Active(g, "ads"));
		Assert.False(Active(g, "ad_yes"));

		g.Tap("ads");
		g.Step();
		g.Tap("ad_yes");
		g.Seconds(1);
		Assert.True(g.Logged("Unity Ads: ad shown"));
		// 1000 + 50 = 1050. Today's ad count is kept in PlayerPrefs under the key from getTodayStr
		// and rises to 1. After the ad the money popup is back at -600.
		Assert.Equal(1050, g.User.myGold);
		Assert.Equal(1, PlayerPrefs.GetInt(new JTimeManager().getTodayStr()));
		Assert.Equal(-600f, Y(g, "popup_money"), 1);

		g.Tap("money");
		g.Seconds(1);
		g.Tap("money_monster");
		g.Step();
		// money_monster always loads 4_hunter1, while the menu's monster button may load either
		// hunt scene.
		Assert.Equal("4_hunter1", Application.loadedLevelName);
		Menu(g).Tap("monster");
		g.Step();
		Assert.Contains(Application.loadedLevelName, new[] { "4_hunter1", "4_hunter2" });
	}

	[Fact]
	public void Join_registers_and_shows_the_ranking() {
		using var g = Menu(new Game());
		g.Tap("ranking");
		g.Seconds(1);
		Assert.Equal(0f, Y(g, "popup_join"), 1);
		g.Type("input_nickname", "Hero7");
		g.Type("input_home", "Rome");
		g.Tap("join_ok");
		g.Seconds(1);
		// The server stores the hometown with the user's current gold of 1000.
		Assert.Equal(("Rome", 1000), g.Server.Members["Hero7"]);
		Assert.True(g.User.is_joined);
		Assert.Equal("Hero7", PlayerPrefs.GetString("nickName"));
		Assert.Equal("You've successfully registerd.", g.Label("join_msg"));
		Assert.Equal(-600f, Y(g, "popup_join"), 1);
		// The only member ranks 1st.
		Assert.Equal("MY RANKING :  1st", g.Label("my_ranking"));
	}

	[Fact]
	public void Ranking_uploads_gold_lists_members_and_closes() {
		using var g = new Game();
		Member(g, "Alice", "Rome", 3000);
		Member(g, "Me", "Athens", 100);
		Member(g, "Bob", "", 500);
		Menu(g);
		Joined(g, "Me");
		g.Tap("ranking");
		g.Seconds(1);
		// Opening the ranking uploads the client's gold, so Me, registered with 100, now holds
		// 1000 on the server.
		Assert.Equal(1000, g.Server.Members["Me"].gold);
		var rows = Engine.SceneObjects.Where(o => o != null && o.name == "ranking_item(Clone)").Select(o => o.GetComponent<RankingItem_manager>())
			.Select(r => r.labelRanking.text + " " + r.labelIdentity.text + " " + r.label_gold.text);
		// Rows are sorted by gold, highest first. An empty hometown drops the " of ..." part, as
		// in Bob's row.
		Assert.Equal(new[] { "1. Alice of Rome 3000", "2. Me of Athens 1000", "3. Bob 500" }, rows);
		Assert.Equal("MY RANKING :  2nd", g.Label("my_ranking"));
		Assert.Equal(0f, Y(g, "ranking_bg"), 1);
		Assert.False(Collider(g, "ranking"));

		g.Tap("ranking_close");
		g.Seconds(1);
		Assert.False(Active(g, "ranking_bg"));
		Assert.Null(g.Find("ranking_item(Clone)"));
		Assert.True(Collider(g, "ranking"));
	}

	[Fact]
	public void Tutorial_types_its_steps_and_pauses_until_next() {
		using var g = Menu(new Game());
		Assert.Equal("WOULD YOU LIKE TO SEE A TUTORIAL?", g.Label("tutorial_ment"));
		// The first menu visit offers the tutorial and stores TRUE under this key.
		Assert.Equal("TRUE", PlayerPrefs.GetString("1_Menu_tutoril_show"));
		g.Tap("tutorial_yes");
		// After 16 s the last step's text is showing. Earlier texts are only found in the log,
		// because each one replaces the one before.
		g.Seconds(16);
		Assert.Equal("TAP GAME LIST TO BET ON THE NEXT TOURNAMENT.", g.Label("tutorial_ment"));
		Assert.True(g.Logged("tutorial_ment: THIS IS YOUR GOLD AND YOUR STATUS."));
		g.Tap("tutorial_next");
		// tutorial_next hides as soon as it is tapped, and the next step types on by itself.
		Assert.False(Active(g, "tutorial_next"));
		g.Seconds(8);
		Assert.True(g.Logged("tutorial_ment: BUY SLAVES TO RAISE YOUR STATUS AND BETTING LIMIT."));
		// When the tutorial ends, its manager object is destroyed.
		Assert.Null(g.Find("Tutorial_obj(Manager)"));

		Menu(g);
		// A later menu visit in the same run does not offer the tutorial again.
		Assert.False(Active(g, "tutorial_root"));
	}

	[Fact]
	public void Tutorial_no_and_exit_take_it_away() {
		using var g = Menu(new Game());
		g.Tap("tutorial_no");
		g.Seconds(2);
		Assert.Null(g.Find("Tutorial_obj(Manager)"));
		// With the key set to FALSE, the next menu load offers the tutorial again, so tutorial_yes
		// can be tapped and the exit path tried.
		PlayerPrefs.SetString("1_Menu_tutoril_show", "FALSE");
		Menu(g).Tap("tutorial_yes");
		g.Seconds(2);
		g.Tap("tutorial_exit");
		g.Seconds(2);
		Assert.Null(g.Find("Tutorial_obj(Manager)"));
	}

	[Fact]
	public void Game_list_downloads_the_day_and_loads_the_list() {
		using var g = new Game(clock: new DateTime(2025, 6, 1, 12, 0, 0, DateTimeKind.Utc));
		// The server serves a day's hour file named by date plus hour, here hour 0, from its own
		// folder.
		File.WriteAllText(Path.Combine(g.Data, "server", "202506010.dat"), "fights");
		Menu(g).User.myGold = 0;
		g.Tap("gamelist");
		// With no gold, gamelist only shows the noMoney notice. It is gone within 1.6 s and the
		// scene stays 1_Menu.
		Assert.True(Active(g, "noMoney"));
		g.Seconds(1.6f);
		Assert.False(Active(g, "noMoney"));
		Assert.Equal("1_Menu", Application.loadedLevelName);

		g.User.myGold = 500;
		g.Tap("gamelist");
		// Up to 30 frames for the download to finish and 2_FightList to load.
		for (int i = 0; i < 30 && Application.loadedLevelName == "1_Menu"; i++) g.Step();
		Assert.Equal("2_FightList", Application.loadedLevelName);
		Assert.True(g.Logged("loading_msg: LOADING GAME LIST...."));
		// The downloaded hour file is cached under the client's cache folder with the same name.
		Assert.True(File.Exists(Path.Combine(g.Data, "client", "cache", "202506010.dat")));
	}

	// the player's touch: a popup still below the screen, or a button scaled to zero, takes no tap
	[Fact]
	public void Taps_off_screen_or_scaled_to_zero_are_refused() {
		using var g = Menu(new Game());
		foreach (string button in new[] { "buy", "help", "money_monster" })
			Assert.Equal(button + ": off screen", Player.Tap(button));
		g.Step();
		Assert.Equal(("1_Menu", 1000, 0), (Application.loadedLevelName, g.User.myGold, g.User.mySlave_num));
		Assert.False(g.Logged("gladiator-help"));
		// Scaling the parent popup to zero makes even a visible button untappable.
		g.Find("popup_menu").transform.localScale = Vector3.zero;
		Assert.Equal("status: off screen", Player.Tap("status"));
	}

	// rules: slave thresholds, the +10 step from rank 5, not enough gold
	[Fact]
	public void Status_thresholds_ten_slave_step_and_no_gold() {
		using var g = new Game().Start("1_Menu");
		g.User.mySlave_num = 19;
		// 19 slaves with the rank recomputed puts the user one slave short of EQUES.
		g.User.refresh_user_status();
		g.User.myGold = 1100;
		g.Seconds(2.5f);
		g.Tap("status");
		g.Seconds(1.5f);
		g.Tap("buy");
		g.Seconds(0.2f);
		// The first buy adds one slave for 100, which reaches 20 and EQUES: 1100 becomes 1000.
		// From this rank the label offers +10.
		Assert.Equal((user_glad.STATUS.EQUES, 20, 1000), (g.User.status, g.User.mySlave_num, g.User.myGold));
		Assert.Equal("BETTING LIMITS :  1000", g.Label("status_limit"));
		Assert.Equal("SLAVE +10", g.Label("Label"));
		g.Tap("buy");
		g.Seconds(0.2f);
		// A buy at EQUES adds 10 slaves for 1000 gold: 20 becomes 30, 1000 becomes 0. The rank
		// stays EQUES.
		Assert.Equal((user_glad.STATUS.EQUES, 30, 0), (g.User.status, g.User.mySlave_num, g.User.myGold));
		Assert.Equal(0.5f, g.Find("status_slider").GetComponent<UISlider>().value, 3);
		g.Tap("buy");
		g.Step();
		// With 0 gold, buy only shows status_noMoney. Slaves and gold are unchanged after it
		// hides.
		Assert.True(Active(g, "status_noMoney"));
		g.Seconds(2.5f);
		Assert.Equal((30, 0), (g.User.mySlave_num, g.User.myGold));
		Assert.Equal("YOUR SLAVE :  30", g.Label("status_slaves"));
	}

	// rules: six ads a day
	[Fact]
	public void Ads_are_limited_to_six_a_day() {
		using var g = Menu(new Game());
		string today = new JTimeManager().getTodayStr();
		// A count of 6 for today denies the ad. Setting it to 5 below allows it again.
		PlayerPrefs.SetInt(today, 6);
		g.Tap("money");
		g.Seconds(1);
		g.Tap("ads");
		g.Step();
		Assert.True(Active(g, "ad_deny"));
		Assert.False(Active(g, "ad_yes"));
		// While the denial shows, the ads button's collider is off. It is back on after 2.5 s.
		Assert.False(Collider(g, "ads"));
		g.Seconds(2.5f);
		Assert.True(Collider(g, "ads"));
		PlayerPrefs.SetInt(today, 5);
		g.Tap("ads");
		g.Step();
		Assert.True(Active(g, "ad_yes"));
	}

	// rules: nickname 4-15 letters or digits; the server's answers
	[Fact]
	public void Join_refuses_bad_or_taken_nicknames_and_server_failure() {
		using var g = new Game();
		Member(g, "Taken1", "", 100);
		Menu(g).Tap("ranking");
		g.Seconds(1);
		// The cases are 3 letters (too short), 16 letters (too long), an underscore (not
		// alphanumeric) and a name already on the server.
		foreach (var (nick, message) in new[] {
			("abc", "Nickname must be between 4 and 15 characters long."),
			("abcdefghijklmnop", "Nickname must be between 4 and 15 characters long."),
			("ab_cd", "Please input alphanumeric characters only"),
			("Taken1", "This nickname already exist. Change your nickname."),
		}) {
			g.Type("input_nickname", nick);
			g.Tap("join_ok");
			g.Seconds(0.2f);
			Assert.Equal(message, g.Label("join_msg"));
		}
		// With the server stopped, the request fails, the message becomes "Try again!" and the
		// user is not joined.
		g.Server.Stop();
		g.Type("input_nickname", "Hero7");
		g.Tap("join_ok");
		g.Seconds(0.2f);
		Assert.Equal("Try again!", g.Label("join_msg"));
		Assert.False(g.User.is_joined);
		Assert.False(Collider(g, "ranking"));
		// Only closing the join popup turns the ranking collider back on.
		g.Tap("join_close");
		Assert.True(Collider(g, "ranking"));
	}

	// rules: the ordinal of my rank
	[Fact]
	public void Ranking_ordinals() {
		using var g = new Game();
		Member(g, "Me", "", 0);
		// player1..player13 hold 100..1300 gold. Me is uploaded with the client's gold each time
		// the ranking opens. For example, 1250 is beaten only by 1300 and ranks 2nd, while 350 is
		// beaten by 400..1300, ten players, and ranks 11th.
		for (int k = 1; k <= 13; k++) Member(g, "player" + k, "", 100 * k);
		Joined(Menu(g), "Me");
		// 11th to 13th take "th", not "st", "nd" or "rd".
		foreach (var (gold, rank) in new[] { (1350, "1st"), (1250, "2nd"), (1150, "3rd"), (1050, "4th"), (350, "11th"), (250, "12th"), (150, "13th") }) {
			g.User.myGold = gold;
			g.Tap("ranking");
			g.Seconds(1);
			Assert.Equal("MY RANKING :  " + rank, g.Label("my_ranking"));
			g.Tap("ranking_close");
			g.Seconds(1);
		}
	}

	// error paths with the server down: ranking and game list
	[Fact]
	public void Server_down_shows_try_again_and_network_error() {
		// With server false, every request goes to the closed port.
		using var g = Menu(new Game(server: false));
		Joined(g, "Me");
		g.Tap("ranking");
		g.Step();
		// A failed ranking request shows TRY AGAIN..... in the loading message. The loading panel
		// hides within 2 s and the ranking collider comes back on.
		Assert.Equal("TRY AGAIN.....", g.Label("loading_msg"));
		g.Seconds(2);
		Assert.False(Active(g, "loading"));
		Assert.True(Collider(g, "ranking"));

		g.Tap("gamelist");
		g.Seconds(1);
		// A failed game list download shows the network error label for a few seconds, and the
		// menu stays loaded.
		Assert.True(Active(g, "label_netWorking_error"));
		g.Seconds(3.5f);
		Assert.False(Active(g, "label_netWorking_error"));
		Assert.Equal("1_Menu", Application.loadedLevelName);
	}
}
