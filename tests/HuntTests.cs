// The monster hunt (4_hunter1, 4_hunter2).
using System.Linq;
using UnityEngine;
using Xunit;

public class HuntTests {
	static sceneManager_hunt Hunt(Game g) => g.Find("0_SceneManager").GetComponent<sceneManager_hunt>();

	/// <summary>
	/// Monsters are the objects tagged CHARACTER.
	/// </summary>
	static int Monsters() => Engine.SceneObjects.Count(o => o != null && o.tag == "CHARACTER");

	/// <summary>
	/// The scene has loaded, or at least its load has been logged.
	/// </summary>
	static bool ToMenu(Game g) => Application.loadedLevelName == "1_Menu" || g.Logged("Level '1_Menu'");

	// waits for the slider to be past the mark (or not), shoots, steps until the button is back; true when the result label showed
	static bool Shoot(Game g, bool timely) {
		var hunt = Hunt(g);
		var slider = hunt.sliderManager.GetComponent<UISlider>();
		// Steps until "slider at or past the mark" equals timely, for at most 300 frames.
		for (int i = 0; i < 300 && slider.value >= hunt.standard_slider_value != timely; i++) g.Step();
		g.Tap("shoot");
		bool shown = false;
		// Waits up to 600 frames for the shoot button to return, and notes whether the result
		// label was ever scaled past half.
		for (int i = 0; i < 600 && !g.Find("shoot").activeSelf; i++) {
			g.Step();
			shown |= hunt.resultLabel_obj.transform.localScale.x > 0.5f;
		}
		Assert.True(g.Find("shoot").activeSelf && hunt.centerObj.activeSelf);
		return shown;
	}

	[Fact]
	public void Hunt_job() {
		using var g = new Game(false).Start("4_hunter1");
		var hunt = Hunt(g);
		Transform cam = hunt.cam3d.transform;
		g.Seconds(2);
		Assert.Equal("44", g.Label("remainTime"));   // the tutorial is open
		g.Tap("tutorial_no");
		float y = cam.localPosition.y;
		g.Seconds(2);
		Assert.InRange(int.Parse(g.Label("remainTime")), 41, 43);
		Assert.NotEqual(y, cam.localPosition.y);      // sways by itself
		var sway = cam.GetComponent<hunt_camera_manager>();   // stopped and started again, as a shot does: one sway, not two
		// The first loop stops as the camera starts falling, the second as it turns up again.
		do { y = cam.localPosition.y; g.Step(); } while (cam.localPosition.y >= y);
		do { y = cam.localPosition.y; g.Step(); } while (cam.localPosition.y <= y);   // just turned up
		sway.stopAni();
		g.Seconds(0.5f);
		sway.start_Ani();
		// For 1.4 s after the restart the camera may only rise.
		for (double end = Engine.Now + 1.4; Engine.Now < end;) {
			y = cam.localPosition.y;
			g.Step();
			Assert.True(cam.localPosition.y >= y);
		}
		Player.Drag(700, 240, 100, 240);
		Assert.Equal(40, cam.localEulerAngles.y, 2);  // limit
		Player.Drag(100, 240, 440, 240);
		Assert.Equal(6, cam.localEulerAngles.y, 2);   // on the second monster right of centre

		var slider = hunt.sliderManager.GetComponent<UISlider>();
		// Over 60 frames the slider must sweep almost the whole range from 0 to 1.
		var values = Enumerable.Range(0, 60).Select(i => { g.Step(); return slider.value; }).ToArray();
		Assert.True(values.Max() > 0.95f && values.Min() < 0.05f);

		int monsters = Monsters();
		// A kill shows no result label; it pays 10, so 1000 becomes 1010.
		Assert.False(Shoot(g, true));
		Assert.True(g.Logged("Label: + 10"));
		Assert.Equal(1010, g.User.myGold);
		Assert.Equal(1010, PlayerPrefs.GetInt("myGold"));
		Assert.Equal(1, hunt.killNum);
		Assert.Equal(monsters - 1, Monsters());

		g.Tap("help");
		Assert.True(g.Logged("OpenURL: https://www.facebook.com/"));
		// Half a second left, so the next second ends the hunt.
		hunt.remainTime = 0.5f;
		g.Seconds(1);
		Assert.True(ToMenu(g));
	}

	[Fact]
	public void Shots_too_early_miss_and_hits_paying_more_per_kill() {
		using var g = new Game(false).Start("4_hunter2");
		g.User.status = user_glad.STATUS.MERCHANT;   // standard 50, plus 5 a kill
		var hunt = Hunt(g);
		g.Seconds(1);

		Assert.True(Shoot(g, false));                // too early, aimed at nothing
		// Exactly one log entry equals "failed".
		Assert.Single(g.Log, "failed");
		Assert.Single(g.Log, "resultLabel: MISS");   // printed when it pops up, not at load
		Assert.True(Shoot(g, true));                 // in time, straight ahead: between the monsters
		Assert.Single(g.Log, "failed");
		Assert.Equal(2, g.Log.Count(l => l == "resultLabel: MISS"));
		// Misses pay nothing, so the gold is still 1000.
		Assert.Equal(1000, g.User.myGold);

		// Aims at the second monster right of centre.
		hunt.cam3d.transform.localEulerAngles = new Vector3(0, 6, 0);
		Assert.True(Shoot(g, false));                // aimed, too early
		Assert.Equal(2, g.Log.Count(l => l == "failed"));
		Assert.False(Shoot(g, true));
		hunt.cam3d.transform.localEulerAngles = new Vector3(0, -18, 0);
		Assert.False(Shoot(g, true));
		Assert.Equal(new[] { "Label: + 50", "Label: + 55" }, g.Log.Where(l => l.StartsWith("Label: +")));
		// 1000 + 50 + 55.
		Assert.Equal(1105, g.User.myGold);
		Assert.Equal(2, hunt.killNum);

		g.Tap("close");
		g.Step();
		Assert.True(ToMenu(g));
	}
}
