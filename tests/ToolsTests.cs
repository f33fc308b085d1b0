// The character creator (Monster_ji), the coffee intro (Intro_coffee) and the movement recorder (Coffee_test).
using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;

public class ToolsTests {
	/// <summary>
	/// Finds a spawned character by its id-named scene object. The null-conditional yields null
	/// when no such object exists, so a missing id fails in the assertions that use it.
	/// </summary>
	static Common_character_manager Character(Game g, int id) {
		return g.Find(id.ToString())?.GetComponent<Common_character_manager>();
	}

	/// <summary>
	/// Loads the roster prefab for an id from Resources under "Characters/". The cast and
	/// GetComponent assume that prefab exists.
	/// </summary>
	static Common_character_manager Roster(int id) {
		return ((GameObject)Resources.Load("Characters/" + id)).GetComponent<Common_character_manager>();
	}

	/// <summary>
	/// Lists the names of the direct children under a slot transform. For example, a militia's
	/// "weapon" slot gives { "tool(Clone)" }.
	/// </summary>
	static string[] Gear(Common_character_manager c, string slot) {
		Transform t = c.transform.Find(slot);
		return Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i).name).ToArray();
	}

	[Fact]
	public void Creator_makes_a_militia_per_index() {
		using var g = new Game(false).Start("Monster_ji");
		// Advances one step so the scene has run once before any input is typed.
		g.Step();
		g.Type("min", "31");
		g.Type("max", "33");
		g.Tap("militia");
		// min 31 and max 33 are inclusive, so exactly three militia exist, and the check after the
		// loop shows that id 34 was never made.
		for (int id = 31; id <= 33; id++) {
			var c = Character(g, id);
			Assert.Equal(Common_character_manager.STATUS.MILITIA, c.status);
			Assert.Contains(c.names, new Man_Name().names);
			Assert.InRange(c.strength, 40, 60);
			Assert.Equal(new[] { "tool(Clone)" }, Gear(c, "weapon"));
			Assert.DoesNotContain("helmet(Clone)", Gear(c, "head"));
			Assert.Null(c.GetComponent<Normal_character_manager>());
		}
		Assert.Null(g.Find("34"));
	}

	// warriors wear a helmet, knights are "Sir" with shoulders and bracers, monsters are the roster's own; strengths in the roster's ranges
	[Fact]
	public void Creator_kinds_match_the_roster_and_a_bad_range_makes_nothing() {
		using var g = new Game(false).Start("Monster_ji");
		g.Step();
		// A non-numeric min with max 5 must make no character from any of the three buttons.
		g.Type("min", "x");
		g.Type("max", "5");
		g.Tap("militia");
		g.Tap("knight");
		g.Tap("monster");
		Assert.DoesNotContain(Engine.SceneObjects, o => o.GetComponent<Common_character_manager>() != null);

		g.Type("min", "301");
		g.Type("max", "320");
		g.Tap("warrior");
		g.Type("min", "751");
		g.Type("max", "770");
		g.Tap("knight");
		g.Type("min", "851");
		g.Tap("monster");
		// Range(31, 868) covers ids 31 through 898. The roster is grouped by status so that each
		// kind's strength bounds come from its own prefabs.
		var roster = Enumerable.Range(31, 868).Select(Roster).ToLookup(r => r.status);
		// Checks ids 301 to 320 (warriors) and 751 to 770 (knights), twenty of each.
		foreach (int id in Enumerable.Range(301, 20).Concat(Enumerable.Range(751, 20))) {
			var c = Character(g, id);
			Assert.Equal(Roster(id).status, c.status);
			Assert.InRange(c.strength, roster[c.status].Min(r => r.strength), roster[c.status].Max(r => r.strength));
		}
		Assert.Contains("helmet(Clone)", Gear(Character(g, 301), "head"));
		var knight = Character(g, 751);
		Assert.StartsWith("Sir ", knight.names);
		Assert.Matches("shoulder_L_lvl[1-9]\\(Clone\\)", Gear(knight, "shoulderL").Single());
		Assert.Matches("brace_R_lvl[1-9]\\(Clone\\)", Gear(knight, "braceR").Single());
		for (int id = 851; id <= 898; id++) {
			var c = Character(g, id);
			// Monsters copy name, strength and status from their roster prefab exactly, compared
			// together as one tuple.
			Assert.Equal((Roster(id).names, Roster(id).strength, Roster(id).status), (c.names, c.strength, c.status));
			Assert.NotNull(c.transform.Find("root"));
		}
		Assert.Null(g.Find("899"));
	}

	[Fact]
	public void Intro_plays_refreshes_exits_and_to_game_is_not_built() {
		using var g = new Game(false).Start("Intro_coffee");
		g.Seconds(2.5f);
		// After 2.5 seconds the title and downObjs tweens have reached 0, compared to three
		// decimal places.
		Assert.Equal(0, g.Find("title").transform.localPosition.x, 3);
		Assert.Equal(0, g.Find("downObjs").transform.localPosition.y, 3);
		Assert.True(g.Find("logo1").GetComponent<TweenPosition>().enabled);
		g.Tap("refresh");
		g.Step();
		// Refresh puts the title back at its start of -600 and stops the logo1 tween.
		Assert.Equal(-600, g.Find("title").transform.localPosition.x);
		Assert.False(g.Find("logo1").GetComponent<TweenPosition>().enabled);
		g.Seconds(1.5f);
		g.Tap("toGame");
		g.Step();
		Assert.True(g.Logged("2_gameCoffee"));
		// toGame only logs its target scene; the loaded level remains the intro.
		Assert.Equal("Intro_coffee", Application.loadedLevelName);
		g.Tap("exit");
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void Recorder_records_stops_replays_and_sets_the_time_scale() {
		using var g = new Game(false).Start("Coffee_test");
		GameObject wander = g.Find("wander0");
		g.Seconds(2);
		Assert.NotEqual(Vector3.zero, wander.transform.localPosition);
		// Sets is_stop on the saves component of 0_SceneManager, and the call is expected to
		// return null.
		Assert.Null(Player.Set("0_SceneManager", "saves.is_stop", "true"));
		g.Step();
		Vector3 stopped = wander.transform.localPosition;
		g.Seconds(1);
		Assert.Equal(stopped, wander.transform.localPosition);
		ArrayList[] recorded = g.Find("0_SceneManager").GetComponent<saves>().arrayList;
		// The two recorded lists, for wander0 and wander1, must hold the same number of positions.
		Assert.Equal(recorded[0].Count, recorded[1].Count);
		Player.Set("0_SceneManager", "loads.is_load", "true");
		// After four steps the replay has placed each wanderer at its recorded entry at index 3.
		g.Step(4);
		Assert.Equal((Vector3)recorded[0][3], wander.transform.localPosition);
		Assert.Equal((Vector3)recorded[1][3], g.Find("wander1").transform.localPosition);
		g.Seconds(2);
		Assert.Contains("end", g.Log);
		Assert.False(g.Find("0_SceneManager").GetComponent<loads>().is_load);

		// Sets tileScale to 2 and then is_refresh, which applies that value to Time.timeScale.
		Player.Set("0_SceneManager", "record_test_manager.tileScale", "2");
		Player.Set("0_SceneManager", "record_test_manager.is_refresh", "true");
		g.Step();
		Assert.Equal(2f, Time.timeScale);
	}
}
