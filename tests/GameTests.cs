// 3_Game: the tournament from 2_Select's bet to the menu, and the rules it rests on
// (HP and heal, combos and multipliers, earnings).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using UnityEngine;
using Xunit;

public class GameTests {
	/// <summary>
	/// Clock for the real-game test: MakeFights builds fights for its Date, and At later sets
	/// server time to its Unix seconds.
	/// </summary>
	static readonly DateTime Day = new DateTime(2026, 12, 10, 0, 2, 0, DateTimeKind.Utc);

	/// <summary>
	/// Steps up to seconds * 30 frames and stops as soon as done is true, then asserts done. A
	/// condition that is never reached fails the test instead of hanging; the default of 200 allows
	/// 6000 steps.
	/// </summary>
	static void Until(Game g, Func<bool> done, float seconds = 200) {
		for (int i = 0; i < seconds * 30 && !done(); i++) g.Step();
		Assert.True(done());
	}

	// to the earnings popup
	static void End(Game g) {
		// Waiting for ENDING first stops a READY mode seen before the tournament ends from ending
		// the wait early.
		Until(g, () => Scene(g).mode == SceneManager_Game.MODE.ENDING);
		Until(g, () => Scene(g).mode == SceneManager_Game.MODE.READY);
		g.Seconds(1);
	}

	static SceneManager_Game Scene(Game g) => g.Find("0_SceneManager").GetComponent<SceneManager_Game>();
	/// <summary>
	/// Gladiators are looked up by roster id under the Characters object, so these helpers only
	/// work while 3_Game is loaded.
	/// </summary>
	static GameObject Gladiator(int id) => GameObject.Find("Characters/" + id);
	static Character_fighting_manager Fighter(int id) => Gladiator(id).GetComponent<Character_fighting_manager>();

	// a made-up game of roster ids 31..38 (strengths 42 60 44 42 56 44 53 41): round 1 pairs 31-32, 33-34, 35-36, 37-38,
	// then the winners in order; each fight's hits ('A' the first player, 'B' the second), the last hitter wins
	static Game Made(params string[] hits) {
		var g = new Game(server: false).Start("2_Select");
		int[] ids = { 31, 32, 33, 34, 35, 36, 37, 38 };
		var fights = new oneFight_infos[7];
		for (int i = 0; i < 7; i++) {
			// For i from 4, a and b are the winners of fights 2i-8 and 2i-7: i = 4 takes fights 0
			// and 1, i = 5 takes fights 2 and 3, and i = 6 takes the round-2 fights 4 and 5. So
			// hits must hold exactly seven strings, in that order.
			int a = i < 4 ? ids[2 * i] : fights[2 * i - 8].winner, b = i < 4 ? ids[2 * i + 1] : fights[2 * i - 7].winner;
			// Only the last letter decides the winner; every letter also becomes a fightsList
			// entry, true for a hit by A.
			bool aWins = hits[i].Last() == 'A';
			fights[i] = new oneFight_infos { playerA = (short)a, playerB = (short)b, winner = (short)(aWins ? a : b), looser = (short)(aWins ? b : a),
				fightsList = new ArrayList(hits[i].Select(h => (object)(h == 'A')).ToList()) };
		}
		// winner and second_winner come from the final, fights[6]; the three slices split the
		// seven fights into rounds of 4, 2 and 1.
		g.User.oneGameInfo = new oneGame_infos { timeStamp = 100000, all_characters = ids, lucky = new byte[] { 100, 90, 80, 70, 60, 100, 90, 80 },
			win_number = new[] { 0, 10, 5, 5, 8, 5, 5, 5 }, second_number = new[] { 5, 5, 5, 5, 4, 5, 5, 5 },
			round1_games = fights[..4], round2_games = fights[4..6], round3_games = fights[6..], winner = fights[6].winner, second_winner = fights[6].looser };
		return g;
	}

	// 2_Select at 30 s before the game: bet on gladiator `pick`, then on to 3_Game
	static void Bet(Game g, int pick, int bet) {
		g.At(g.User.oneGameInfo.timeStamp - 30);
		g.Seconds(1);
		g.Tap("tutorial_no");
		var select = g.Find("0_SceneManager").GetComponent<SceneManager_select>();
		// Pages right one gladiator per second until the picked one shows; pick must be in the
		// game's roster, or the loop never ends.
		while (select.nowCharacter.name != pick.ToString()) {
			g.Tap("right");
			g.Seconds(1);
		}
		g.Tap("select");
		g.Seconds(1);
		g.Type("bet_input", bet.ToString());
		g.Tap("bet_ok");
		g.Seconds(1);
		// After the bet, time jumps to the stamp, and 3_Game must load within 10 seconds (300
		// steps) or Until fails.
		g.At(g.User.oneGameInfo.timeStamp);
		Until(g, () => Application.loadedLevelName == "3_Game", 10);
	}

	[Fact]
	public void Tournament_from_the_bet_to_the_menu() {
		using var g = new Game(clock: Day);
		// The fight files are made before the member joins; joining with 1000 gold means the 100
		// bet leaves the 900 checked once 3_Game loads.
		g.MakeFights(Day.Date);
		using (var http = new HttpClient()) {
			var form = new FormUrlEncodedContent(new Dictionary<string, string> { ["nickname"] = "Tester", ["hometown"] = "Rome", ["gold"] = "1000" });
			Assert.Equal("success", http.PostAsync(g.Server.BaseUrl + "/phps/fantasy_gladiator/join_member.php", form).Result.Content.ReadAsStringAsync().Result);
		}
		g.FightList();
		g.User.nickName = "Tester";
		g.At((int)(Day - DateTime.UnixEpoch).TotalSeconds);
		g.Step(3);
		// Tapping the listed game fills User.oneGameInfo, read just below; betting on its winner
		// sends the final checks down the paid path.
		g.Tap("game(Clone)");
		g.Step(3);
		var game = g.User.oneGameInfo;
		Bet(g, game.winner, 100);

		var scene = Scene(g);
		g.Step();
		Assert.Null(GameObject.FindGameObjectWithTag("FOCUS_CAMERA"));
		Assert.Equal("900", g.Label("gold"));
		// The 1 is xUnit's decimal-place precision, not a tolerance in degrees: both angles are
		// rounded to one decimal before comparing.
		Assert.All(g.User.all_characters, c => Assert.Equal(c.transform.localPosition.z < 0 ? 0 : 180, c.transform.localEulerAngles.y, 1));   // both rows face the spots (z = 0)
		Until(g, () => scene.mode == SceneManager_Game.MODE.ROUND1_FIGHTING);
		// The whole countdown is compared, so a label set twice or skipped fails here.
		Assert.Equal(new[] { "READY", "3", "2", "1", "GO!" }.Select(t => "roundLabel: " + t), g.Log.Where(l => l.StartsWith("roundLabel: ")));
		foreach (var spot in scene.FightSpots) {   // round 1's pairs stand on their spots
			// Once ROUND1_FIGHTING starts, each fighter must stand within 0.05 units of its spot
			// position plus its offset.
			Assert.InRange(Vector3.Distance(spot.transform.position + spot.character_pos1, spot.character_obj1.transform.position), 0, 0.05f);
			Assert.InRange(Vector3.Distance(spot.transform.position + spot.character_pos2, spot.character_obj2.transform.position), 0, 0.05f);
		}
		End(g);
		// After the tournament, only the two finalists are still active; both sides are sorted, so
		// their order does not matter.
		Assert.Equal(new[] { game.winner, game.second_winner }.OrderBy(i => i), g.User.all_characters.Where(c => c.activeSelf).Select(c => int.Parse(c.name)).OrderBy(i => i));
		Assert.True(Fighter(game.second_winner).hp <= 0 && Gladiator(game.second_winner).transform.position.y < 0);
		// The winner's HP is min(strength, winnerHP of the final), the same cap the heal test
		// checks.
		Assert.Equal(Fighter(game.winner).hp, Math.Min(Fighter(game.winner).strength, (int)game.round3_games[0].winnerHP));
		// 100 is the bet; the int cast drops any fraction before both the label and the gold are
		// checked.
		int got = (int)(g.User.win_odd * 100 * g.User.odd_multiply);
		Assert.Equal("YOU GOT " + got + " GOLD", g.Label("earning_result"));
		Assert.Equal(0f, g.Find("popup_earning").transform.localPosition.y, 1);
		g.Tap("collect");
		g.Seconds(0.5f);
		Assert.Equal("1_Menu", Application.loadedLevelName);
		Assert.Null(GameObject.Find("Characters"));
		Assert.Null(GameObject.Find("1_PathComponents"));
		// Collecting pays into both PlayerPrefs and the server's member record: the 900 left after
		// the bet plus the earnings.
		Assert.Equal(900 + got, PlayerPrefs.GetInt("myGold"));
		Assert.Equal(900 + got, g.Server.Members["Tester"].gold);
		Assert.True(g.Logged("show ini ads"));
	}

	// game E: 31 wins (1st), 35 second, 33 third (the weaker round-2 loser), 32 out in round 1
	static readonly string[] E = { "BA", "A", "BA", "A", "A", "A", "BBA" };

	[Fact]
	public void Hits_take_the_strength_gap_or_7_and_winners_heal_15_up_to_their_strength() {
		using var g = Made(E);
		Bet(g, 31, 100);
		var scene = Scene(g);
		Until(g, () => scene.mode == SceneManager_Game.MODE.ROUND1_END);
		Assert.Equal("Idle", Gladiator(31).transform.Find("root").GetComponent<Animation>().clip.name);   // a militia stands idle after its win
		Assert.Equal(42 - 18 + 15, Fighter(31).hp);   // 60 - 42 = 18
		// 32 was hit by the weaker 31, so it takes the flat 7.
		Assert.Equal(60 - 7, Fighter(32).hp);
		// 33 won its fight 'A' without being hit, so 44 + 15 is capped back at 44.
		Assert.Equal(44, Fighter(33).hp);
		Assert.Equal(56, Fighter(35).hp);   // 56 - 7 + 15, capped
		// 36 was hit by the stronger 35: 56 - 44 = 12.
		Assert.Equal(44 - 12, Fighter(36).hp);
		// One particle per hit in round 1: 2 + 1 + 2 + 1 letters across the four fights.
		Assert.Equal(6, Engine.SceneObjects.Count(o => o != null && o.name == "hit_particle(Clone)"));
		Assert.Equal("Death", Gladiator(32).transform.Find("root").GetComponent<Animation>().clip.name);
		Assert.True(Gladiator(32).transform.position.y < 0);
		Until(g, () => scene.mode == SceneManager_Game.MODE.ROUND2_START);
		Assert.Equal(new[] { "31", "33", "35", "37" }, g.User.all_characters.Where(c => c.activeSelf).Select(c => c.name).OrderBy(n => n));
		Until(g, () => scene.mode == SceneManager_Game.MODE.ROUND2_END);
		Assert.Equal(42, Fighter(31).hp);   // 39 carried on, + 15, capped
	}

	[Fact]
	public void Combos_count_my_hits_and_multiply_with_the_close_and_perfect_wins() {
		// Fight 0 is ten hits by A, two by B, then two more by A; the round-2 fight 'AA' adds one
		// more combo.
		using var g = Made("AAAAAAAAAABBAA", "A", "A", "A", "AA", "A", "A");
		Bet(g, 31, 100);
		End(g);
		// Range(2, 9) gives COMBO + 2 through + 10 for the first ten hits; B's hits reset the
		// count, so the last two hits give + 2 again.
		var combos = Enumerable.Range(2, 9).Select(n => "event: COMBO + " + n)
			.Concat(new[] { "event: COMBO + 2", "event: You won by a nose", "event: COMBO + 2", "event: A Greate Victory" });
		Assert.Equal(combos, g.Log.Where(l => l.StartsWith("event: ")));
		// The last multiply line, X 18, matches odd_multiply.
		Assert.Equal(new[] { "multiply: X 2", "multiply: X 6", "multiply: X 12", "multiply: X 18" }, g.Log.Where(l => l.StartsWith("multiply: ")));
		Assert.Equal(18f, g.User.odd_multiply);
		// 36000 is 18 times the X 2000 shown for 31 in the earnings test, and 100 x 36000 gives
		// the 3600000 paid.
		Assert.Equal(" X 36000", g.Label("earning_odds1"));
		Assert.Equal("YOU GOT 3600000 GOLD", g.Label("earning_result"));
	}

	[Fact]
	public void The_same_event_prints_each_time_it_pops_up() {
		using var g = Made("AA", "A", "A", "A", "AA", "A", "A");
		Bet(g, 31, 100);
		End(g);
		// Fights 0 and 4 are both 'AA', so COMBO + 2 is logged twice: an event with the same text
		// is logged again, not merged.
		Assert.Equal(new[] { "event: COMBO + 2", "event: COMBO + 2", "event: A Greate Victory" }, g.Log.Where(l => l.StartsWith("event: ")));
	}

	/// <summary>
	/// Reads the three ranking rows, name1 to name3, of one label family.
	/// </summary>
	static IEnumerable<string> Labels(Game g, string name) => Enumerable.Range(1, 3).Select(i => g.Label(name + i));
	static float Y(Game g, string name) => g.Find(name).transform.localPosition.y;

	[Fact]
	public void Earnings_pay_1st_and_2nd_by_odds_3rd_the_bet_back_and_at_most_ten_million() {
		using (var g = Made(E)) {
			g.User.status = user_glad.STATUS.EMPEROR;
			// Gold is raised to 20000 so that the 10000 bet fits.
			g.User.myGold = 20000;
			Bet(g, 31, 10000);
			End(g);
			Assert.Equal(new[] { "(LV7) Hector", "(LV21) Balbus", "(LV9) Hector" }, Labels(g, "earning_name"));
			Assert.Equal(new[] { " X 2000", " X 250", " X 1.00" }, Labels(g, "earning_odds"));
			Assert.True(g.Find("earning_name1").GetComponent<TweenScale>().enabled);
			Assert.Same(g.User.facePic_texture1234[2], g.Find("earning_face3").GetComponent<UITexture>().mainTexture);
			Assert.Equal("YOU GOT 10000000 GOLD", g.Label("earning_result"));   // 10000 x 2000, capped
			g.Tap("collect");
			g.Seconds(0.5f);
			Assert.Equal("1_Menu", Application.loadedLevelName);
			// 20000 - 10000 bet + 10000000 paid = 10010000.
			Assert.Equal(10010000, g.User.myGold);
		}
		// 35 finished second and is paid by its odds, 100 x 250 = 25000; 33 finished third and
		// gets its 100 bet back at X 1.00.
		foreach (var (pick, result) in new[] { (35, "YOU GOT 25000 GOLD"), (33, "YOU GOT 100 GOLD") }) {
			using var g = Made(E);
			Bet(g, pick, 100);
			End(g);
			Assert.Equal(result, g.Label("earning_result"));
			Assert.Equal(pick == 33, g.Logged("event: You lost"));   // out in round 2
			g.Tap("collect");
			g.Seconds(0.5f);
			// Split(' ')[2] is the amount in "YOU GOT n GOLD", added to the 900 left after the
			// bet.
			Assert.Equal(900 + int.Parse(result.Split(' ')[2]), g.User.myGold);
		}
		using (var g = Made(E)) {
			Bet(g, 32, 100);
			Until(g, () => g.Logged("event: You lost"));
			Assert.Equal("collect: off screen", Player.Tap("collect"));   // the earnings popup waits above the screen
			// After 2.1 s the continue popup has slid to y 0; tapping continue sends it back to
			// 600, and the tournament runs to its end with no earnings text.
			g.Seconds(2.1f);
			Assert.Equal(0f, Y(g, "popup_continue"), 1);
			g.Tap("continue");
			g.Seconds(1);
			Assert.Equal(600f, Y(g, "popup_continue"), 1);
			// leave sits on the popup that has moved away, so it cannot be tapped.
			Assert.Equal("leave: off screen", Player.Tap("leave"));
			End(g);
			Assert.Equal("", g.Label("earning_result"));
			g.Tap("collect");
			g.Seconds(0.5f);
			// A bettor whose gladiator is out in round 1 gets nothing: gold stays at the 900 left
			// after the bet.
			Assert.Equal((900, "1_Menu"), (g.User.myGold, Application.loadedLevelName));
		}
		using (var g = Made(E)) {   // leave: to the menu at once, the bet lost
			Bet(g, 32, 100);
			Until(g, () => g.Logged("event: You lost"));
			g.Seconds(2.1f);
			// Tapping leave skips the rest of the tournament.
			g.Tap("leave");
			g.Seconds(0.5f);
			Assert.Equal((900, "1_Menu"), (g.User.myGold, Application.loadedLevelName));
		}
	}
}
