// Test helper: one day's test-mode fight files (hour 0 holds the games, hours 1-23 are empty) made by the project's own
// tool (5_DBCheck: makeOneDay_fights with is_testMODE) and handed to the server stand-in. Call it before Start(scene):
// it loads 5_DBCheck. The files stay in the client's cache folder too.
using System;
using System.IO;
using UnityEngine;
using Xunit;

public sealed partial class Game {
	public void MakeFights(DateTime day) {
		Player.Start("5_DBCheck");
		// Player.Set, like Player.Tap, gives null on success and an error text otherwise.
		Assert.Null(Player.Set("0_SceneManager", "makeOneDay_fights.is_testMODE", "true"));
		// Start and end are the same day, so the tool makes exactly that day's 24 hour files.
		foreach (string end in new[] { "start", "end" }) {
			Type(end + "_year", day.Year.ToString());
			Type(end + "_month", day.Month.ToString());
			Type(end + "_day", day.Day.ToString());
		}
		Tap("make");
		Step();
		for (int hour = 0; hour < 24; hour++) {
			// The hour is not zero-padded: 10 Dec 2026 at hour 5 gives "202612105.dat".
			string file = day.ToString("yyyyMMdd") + hour + ".dat";
			File.Copy(Path.Combine(Application.temporaryCachePath, file), Path.Combine(Data, "server", file), true);
		}
	}

	// the day's files fetched as 1_Menu's game list button does (GameData_downloader, the server time kept), then 2_FightList
	public void FightList() {
		var downloader = new GameObject("0_GameData_downloader").AddComponent<GameData_downloader>();
		downloader.StartCoroutine(downloader.IEnum_Download_datas(null, true));
		Step(5);
		Start("2_FightList");
	}

	// server time now = stamp (the countdowns follow user.standard_timeStamp)
	public void At(int stamp) {
		User.standard_timeStamp = stamp;
		User.standard_deviceTime = DateTime.Now;
	}
}
