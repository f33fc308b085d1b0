// The title (0_Main), the prolog (0_prolog), the fight maker and the DB check (5_DBCheck), and the rules they rest on.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests {
	static readonly DateTime Day = new DateTime(2026, 12, 10, 0, 0, 0, DateTimeKind.Utc);

	// a later run of the player: a new world on the same data folder
	static void Restart(Game g) {
		// A new player world on the same data folder, so PlayerPrefs and the cache carry over. The
		// log is cleared so that Logged sees only this run.
		Player.Setup(Path.Combine(g.Data, "client"), g.Server.BaseUrl);
		Player.Output(g.Log.Add);
		g.Log.Clear();
	}

	/// <summary>
	/// Steps up to the given number of frames, stopping as soon as done holds, then asserts it
	/// holds.
	/// </summary>
	static void StepUntil(Func<bool> done, int frames = 6000) {
		for (int i = 0; i < frames && !done(); i++) Engine.Step();
		Assert.True(done());
	}

	[Fact]
	public void Title_downloads_the_day_then_prolog_once_then_touch_to_start() {
		using var g = new Game(clock: Day.AddMinutes(5));
		g.MakeFights(Day);
		// Emptying the cache makes the title download the day's files.
		Directory.Delete(Application.temporaryCachePath, true);
		Directory.CreateDirectory(Application.temporaryCachePath);
		g.Start("0_Main");
		StepUntil(() => Application.loadedLevelName == "0_prolog", 30);
		Assert.True(g.Logged("labelBelow: DOWNLOADING (700KB)..."));
		Assert.True(File.Exists(Path.Combine(Application.temporaryCachePath, "202612100.dat")));
		// The prolog is shown once and the flag records it, so the restarted run below goes to
		// TOUCH TO START instead.
		Assert.Equal(1, PlayerPrefs.GetInt("is_showed_prolog"));

		Restart(g);
		g.Start("0_Main");
		StepUntil(() => g.Label("labelBelow") == "TOUCH TO START", 30);
		// The day is already cached, so the second run downloads nothing.
		Assert.False(g.Logged("download #1"));
		g.Tap("labelBelow");
		// After the first tap, the same button refuses a second one.
		Assert.NotNull(Player.Tap("labelBelow"));
		g.Seconds(0.5f);
		// Either the menu loads, or the log reports the scene is not in this build.
		Assert.True(Application.loadedLevelName == "1_Menu" || g.Logged("not in this build"));
		Assert.True(g.Logged("app_start"));
	}

	[Fact]
	public void Title_without_network_says_error_and_quits() {
		using var g = new Game(server: false);
		g.Start("0_Main");
		StepUntil(() => g.Label("labelBelow") == "NETWORK ERROR...", 30);
		Assert.False(Engine.QuitRequested);
		// About 3 s after the error the player asks to quit.
		g.Seconds(3.1f);
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void Prolog_plays_the_story_back_to_the_title_and_skip_returns_at_once() {
		using var g = new Game(server: false);
		g.Start("0_prolog");
		StepUntil(() => Application.loadedLevelName == "0_Main");
		Assert.True(g.Logged("labelTitle: KNIGHT"));
		Assert.True(g.Logged("labelMent: WELCOME TO THE GLADIATORS LEAGUE."));
		g.Start("0_prolog");
		g.Step();
		g.Tap("skip");
		// Skip returns to the title within one frame.
		g.Step();
		Assert.Equal("0_Main", Application.loadedLevelName);
	}

	[Fact]
	public void Make_fights_writes_hour_files_then_DB_check_prints_each_winner() {
		using var g = new Game(clock: Day);
		g.MakeFights(Day);
		Assert.Equal("2026.12.10", g.Label("operating_date"));
		Assert.Equal(24, Directory.GetFiles(Application.temporaryCachePath, "20261210*.dat").Length);
		ArrayList games = new LoadDB_manager().loadDB(Day);
		// Games start every 30 s with mode index % 5. 120 games × 30 s fill exactly hour 0, so the
		// file for hour 1 loads empty.
		Assert.Equal(120, games.Count);
		int start = new TimeStamp_manager().dateTime_to_stamp(Day);
		for (int i = 0; i < games.Count; i++) {
			var game = (oneGame_infos)games[i];
			Assert.Equal(start + 30 * i, game.timeStamp);
			Assert.Equal((oneGame_infos.MODE)(i % 5), game.mode);
		}
		Assert.Empty(new LoadDB_manager().loadDB(Day.AddHours(1)));

		g.Type("year", "2026");
		g.Type("month", "12");
		g.Type("day", "100");
		g.Tap("load");
		var first = (oneGame_infos)games[0];
		var final = first.round3_games[0];
		string fights = string.Concat(final.fightsList.Cast<bool>().Select(t => t ? "T" : "F"));
		// The check prints one Winner line for each of the 120 games.
		Assert.Equal(120, g.Log.Count(l => l.StartsWith("Winner: ")));
		Assert.Contains($"Winner: {first.winner}, AB:{final.playerA} {final.playerB}, {fights}", g.Log);
		File.Open(Path.Combine(Application.temporaryCachePath, "202612100.dat"), FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();   // hour 0, closed after the check
	}

	[Fact]
	public void Fight_damage_is_the_strength_gap_at_least_7_and_the_winner_heals_15_up_to_strength() {
		using var g = new Game(server: false);
		// 898 (strength 118) against 31 (strength 42); luck 100:0 lets only A attack
		var fight = new Simulate_one_fights().set_fight_detail(new oneFight_infos { playerA = 898, playerB = 31 },
			A_HP: 10, B_HP: 200, is_set_rate: true, is_luck_mode: true, A_luck: 100, B_luck: 0);
		Assert.Equal(new[] { true, true, true }, fight.fightsList.Cast<bool>());
		Assert.Equal(898, fight.winner);
		Assert.Equal(31, fight.looser);
		// A hits for the gap, 118 - 42 = 76, three times: 200, 124, 48, then below zero. The
		// winner heals 10 + 15 = 25, under its strength of 118.
		Assert.Equal(25, fight.winnerHP);
		fight = new Simulate_one_fights().set_fight_detail(new oneFight_infos { playerA = 898, playerB = 31 },
			is_set_rate: true, is_luck_mode: true, A_luck: 0, B_luck: 100);
		Assert.Equal(31, fight.winner);
		// B is the weaker fighter and hits for the floor of 7. Its 42 + 15 is capped at its
		// strength of 42.
		Assert.Equal(42, fight.winnerHP);
		Assert.Equal(17, fight.fightsList.Count);
		// 31 (42) against 300 (40): a gap under 7 hits for 7
		fight = new Simulate_one_fights().set_fight_detail(new oneFight_infos { playerA = 31, playerB = 300 }, is_set_rate: true);
		// The gap 42 - 40 = 2 is under 7, so every hit does 7. The replay checks that nobody
		// attacks after falling to zero.
		int a = 42, b = 40;
		foreach (bool aAttacks in fight.fightsList) {
			Assert.True(a > 0 && b > 0);
			if (aAttacks) b -= 7; else a -= 7;
		}
		Assert.Equal(a > 0 ? 31 : 300, fight.winner);
		Assert.Equal(Math.Min((a > 0 ? a : b) + 15, a > 0 ? 42 : 40), fight.winnerHP);
	}

	[Fact]
	public void A_game_counts_1000_simulated_tournaments_and_records_round_3s_winner() {
		using var g = new Game(server: false);
		var game = new makeOne_game().make_newOne(new oneGame_infos { mode = oneGame_infos.MODE.MIX });
		// win_number has one count for each of the 1000 simulated tournaments.
		Assert.Equal(1000, game.win_number.Sum());
		Assert.Equal(2000, game.second_number.Sum());
		Assert.Single(game.all_characters, c => c >= 851);
		Assert.Equal(new[] { game.round2_games[0].winner, game.round2_games[1].winner },
			new[] { game.round3_games[0].playerA, game.round3_games[0].playerB });
		Assert.Equal(game.round3_games[0].winner, game.winner);
		Assert.Equal(game.round3_games[0].looser, game.second_winner);
	}

	[Fact]
	public void Downloader_fetches_only_missing_days_and_tomorrow_only_from_23_utc() {
		// At 22:59 only today's files are fetched. Tomorrow's zip must not appear before 23:00.
		using var g = new Game(clock: Day.AddHours(22).AddMinutes(59));
		foreach (string day in new[] { "20261210", "20261211" })
			for (int hour = 0; hour < 24; hour++)
				File.WriteAllText(Path.Combine(g.Data, "server", day + hour + ".dat"), "x");
		string cache = Application.temporaryCachePath;
		g.Start("0_Main");
		StepUntil(() => File.Exists(Path.Combine(cache, "2026121023.dat")), 30);
		Assert.False(File.Exists(Path.Combine(cache, "20261211.zip")));

		File.Delete(Path.Combine(cache, "20261210.zip"));
		// After 23:00 tomorrow's files are fetched. Today's zip, deleted above, is not fetched
		// again because the hour files are already cached.
		g.Server.Clock = Day.AddHours(23).AddSeconds(1);
		Restart(g);
		g.Start("0_Main");
		StepUntil(() => File.Exists(Path.Combine(cache, "2026121123.dat")), 30);
		Assert.False(File.Exists(Path.Combine(cache, "20261210.zip")));
	}
}
