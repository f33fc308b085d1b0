// 2_FightList and 2_Select: the game list, select & bet, and the rules they rest on
// (the list window and its countdown texts, the odds, the bet rules).
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class SelectTests {
	static readonly DateTime Day = new DateTime(2026, 12, 10, 0, 0, 0, DateTimeKind.Utc);   // test-mode games: 00:00:00, 00:00:30 ... 00:59:30

	/// <summary>
	/// Whole seconds since the Unix epoch, in the same form as the games' timeStamp.
	/// </summary>
	static int Stamp(DateTime t) => (int)(t - DateTime.UnixEpoch).TotalSeconds;

	// 2_FightList at server time `clock`
	static Game FightList(DateTime clock) {
		// The clock goes to the constructor and again to Server.Clock after MakeFights, so the
		// server answers at that time.
		var g = new Game(clock: clock);
		g.MakeFights(clock.Date);
		g.Server.Clock = clock;
		g.FightList();
		g.At(Stamp(clock));
		// A few frames let the list build its items before the tests read them.
		g.Step(3);
		return g;
	}

	static listItem_manager[] Items(Game g) {
		// Items come in scene order, which the tests treat as the order of start times.
		return Engine.SceneObjects.Where(o => o != null && o.name == "game(Clone)").Select(o => o.GetComponent<listItem_manager>()).ToArray();
	}

	// 2_Select with a made-up game of roster ids first..first+7, by default 31..38 (31 % 10 = 1: RandomArrays.random1 = 5,2,7,0,4,1,6,3), 60 s before it starts
	static Game Select(int first = 31) {
		// Runs without a server. The game is made up here and assigned to the user rather than
		// downloaded.
		var g = new Game(server: false).Start("2_Select");
		g.User.oneGameInfo = new oneGame_infos {
			timeStamp = 1000, all_characters = Enumerable.Range(first, 8).ToArray(),
			win_number = new[] { 1, 2, 7, 4, 5, 0, 6, 8 }, second_number = new[] { 1, 2, 3, 4, 5, 0, 6, 8 },
			lucky = new byte[] { 60, 70, 60, 90, 80, 100, 70, 80 } };
		g.At(940);
		g.Seconds(1);
		g.Tap("tutorial_no");
		return g;
	}

	[Fact]
	public void Game_list_shows_coming_games_by_mode_opens_two_and_is_rebuilt() {
		// At 2 min the first listed game is 00:02:30. With modes cycling by index % 5, game 5 is
		// ALL STAR. Only the first two items show the play sprite.
		using var g = FightList(Day.AddMinutes(2));
		var items = Items(g);
		Assert.Equal(new[] { "ALL STAR", "MILITIA & WARRIOR", "HUMAN & HUMAN", "KNIGHT & MONSTER", "MILITIA & WARRIOR" },
			items.Take(5).Select(i => i.label_status.text));
		Assert.Equal(new[] { "20 Secs", "50 Secs", "1 Min", "2 Mins" }, items.Take(4).Select(i => i.label_open_info.text));
		Assert.Equal(new[] { true, true, false }, items.Take(3).Select(i => i.sprite_play.gameObject.activeSelf));

		// At 140 s the 00:02:30 game is 10 s away, so the list is rebuilt starting at 00:03:00, 40
		// s away, shown as "30 Secs".
		g.At(Stamp(Day.AddSeconds(140)));   // the first game 10 s away: rebuilt from the next one
		g.Step(3);
		Assert.Equal(new[] { "MILITIA & WARRIOR", "HUMAN & HUMAN" }, Items(g).Take(2).Select(i => i.label_status.text));
		Assert.Equal("30 Secs", Items(g)[0].label_open_info.text);
		g.Tap("game(Clone)");
		g.Step(3);
		Assert.Equal("2_Select", Application.loadedLevelName);
		// Tapping the first item opens that game, whose stamp is 00:03:00.
		Assert.Equal(Stamp(Day.AddMinutes(3)), g.User.oneGameInfo.timeStamp);
	}

	[Fact]
	public void Select_and_bet_takes_the_gold_and_carries_the_gladiators_to_the_game() {
		using var g = FightList(Day.AddMinutes(2));
		g.Tap("game(Clone)");
		g.Step(3);
		var game = g.User.oneGameInfo;
		var scene = g.Find("0_SceneManager").GetComponent<SceneManager_select>();
		g.At(game.timeStamp - 25);
		g.Seconds(1);
		g.Tap("tutorial_no");
		Assert.Equal("24", g.Label("countdown"));   // whole seconds left of 25 minus a moment
		g.Tap("right");
		g.Seconds(1);
		Assert.Equal(scene.characterObj[1].GetComponent<Common_character_manager>().names, g.Label("name"));

		g.Tap("select");
		g.Seconds(1);
		g.Type("bet_input", "100");
		g.Tap("bet_ok");
		g.Seconds(1);
		// The gold label shows the bet as pending. The gold itself is taken only when the game
		// starts, as the 900 below shows.
		Assert.Equal("1000 (-100)", g.Label("gold"));
		Assert.False(g.Find("right").activeSelf);
		Assert.True(g.Find("waiting_others").transform.localPosition.x < 0);

		g.At(game.timeStamp);
		for (int i = 0; i < 100 && Application.loadedLevelName != "3_Game"; i++) g.Step();
		Assert.Equal("3_Game", Application.loadedLevelName);
		Assert.Equal(900, g.User.myGold);
		Assert.Equal(900, PlayerPrefs.GetInt("myGold"));
		// The gladiator carried to 3_Game is the second in order, the one selected after tapping
		// right.
		Assert.Same(scene.characterObj[1], g.User.now_character);
		Assert.All(g.User.all_characters, c => Assert.True(c != null));
		Assert.Equal(4, g.User.facePic_texture1234.Count(t => t != null));
		Assert.NotNull(GameObject.Find("Characters"));
		Assert.NotNull(GameObject.FindGameObjectWithTag("FOCUS_CAMERA"));
		Assert.NotNull(GameObject.Find("1_PathComponents/PathGridWithObstacles"));
	}

	[Fact]
	public void Game_list_window_countdown_texts_close_and_too_few_games() {
		using (var g = FightList(Day.AddSeconds(139))) {   // listed: gap 10 < s < 1200, 00:02:30 (11 s) .. 00:22:00 (1181 s)
			var items = Items(g);
			// Games every 30 s from 150 s to 1320 s: (1320 - 150) / 30 + 1 = 40.
			Assert.Equal(40, items.Length);
			// Each text counts down to 10 s before the start: 11 s away shows "1 Sec", 41 s shows
			// "31 Secs", and 131 s leaves 121 s, which shows "2 Mins".
			Assert.Equal(new[] { "1 Sec", "31 Secs", "1 Min", "1 Min", "2 Mins" }, items.Take(5).Select(i => i.label_open_info.text));
			Assert.Equal("19 Mins", items.Last().label_open_info.text);
			g.Seconds(0.5f);
			g.Tap("close");
			g.Step(2);
			Assert.Equal("1_Menu", Application.loadedLevelName);
			Assert.InRange(g.User.camera_angle, 1f, 4f);   // the list's camera turns 4.5 degrees a second
		}
		// With only 3 games left in the day, the list goes straight back to the menu.
		using (var g = FightList(Day.AddMinutes(58))) {   // 3 games left in the day's files
			g.Step(2);
			Assert.Equal("1_Menu", Application.loadedLevelName);
		}
	}

	[Fact]
	public void Select_orders_gladiators_by_random_array_with_odds_and_faces() {
		using var g = Select();
		var scene = g.Find("0_SceneManager").GetComponent<SceneManager_select>();
		// Slot i holds all_characters[random1[i]]: 31+5 = 36, 31+2 = 33, 31+7 = 38, and so on.
		Assert.Equal(new[] { "36", "33", "38", "31", "35", "32", "37", "34" }, scene.characterObj.Select(c => c.name));
		var first = scene.characterObj[0].GetComponent<Common_character_manager>();
		Assert.Equal(first.names, g.Label("name"));
		Assert.Equal("LV " + (first.strength - 35), g.Label("level"));
		// The first slot holds index 5, with win_number 0 and second_number 0, and shows X 2000
		// and X 1000.
		Assert.Equal("1st :  X 2000\r\n2nd :  X 1000", g.Label("odds"));   // no wins, no second places
		Assert.Equal("01", g.Find("face").GetComponent<UISprite>().spriteName);
		var shadow = first.GetComponent<Characters_shadow>().myShaodw;
		Assert.Equal(first.names + " (LV" + (first.strength - 35) + ")", shadow.nameObj.GetComponent<TextMesh>().text);
		Assert.Same(shadow.mats[0], shadow.conditionObj.GetComponent<Renderer>().material);

		g.Tap("right");
		g.Seconds(1);
		// The second slot holds index 2, with 7 wins and 3 second places: 1000 / 7 = 142.857 shown
		// as 142.85, and 1000 / 3 as 333.33.
		Assert.Equal("1st :  X 142.85\r\n2nd :  X 333.33", g.Label("odds"));   // 1000 / 7, 1000 / 3, cut to 2 decimals
		Assert.Equal("05", g.Find("face").GetComponent<UISprite>().spriteName);
		g.Tap("left");
		g.Seconds(1);
		Assert.Equal(first.names, g.Label("name"));
		using (var g8 = Select(38))   // 38 % 10 = 8: random8 = 5,3,6,2,7,1,4,0
			Assert.Equal(new[] { "43", "41", "44", "40", "45", "39", "42", "38" },
				g8.Find("0_SceneManager").GetComponent<SceneManager_select>().characterObj.Select(c => c.name));
	}

	[Fact]
	public void Bet_refuses_bad_amounts_and_no_bet_ends_at_the_warning() {
		using var g = Select();
		g.Tap("select");
		g.Seconds(1);
		// The maximum bet is the SLAVE betting limit of 100.
		Assert.Equal("MAX :  100", g.Label("bet_input_label"));
		g.User.myGold = 50;
		// 101 is over the limit. 80 is within it but above the 50 gold. Text, empty input and a
		// negative amount leave the warning empty and place no bet.
		foreach (var (bet, warning) in new[] { ("101", "You exceed the maximum limit."), ("80", "Not enough gold!"), ("ten", ""), ("", ""), ("-100", "") }) {
			g.Type("bet_input", bet);
			g.Tap("bet_ok");
			g.Step(2);
			Assert.Equal(warning, g.Label("bet_warning"));
		}
		Assert.True(g.Find("right").activeSelf);

		// When the start time comes with no bet placed, the warning popup appears. Going back
		// leaves for the menu without the game scene, and the gold is untouched.
		g.At(1000);
		g.Seconds(1.5f);
		Assert.True(g.Find("popup_warning").activeSelf);
		g.Tap("warning_back");
		g.Step(2);
		Assert.Equal("1_Menu", Application.loadedLevelName);
		Assert.Null(GameObject.Find("1_PathComponents"));
		Assert.Equal(50, g.User.myGold);
	}
}
