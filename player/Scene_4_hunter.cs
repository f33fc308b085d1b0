// 4_hunter1 / 4_hunter2 (the monster hunt: aim by dragging, shoot on the timing slider; hunter1 offers the tutorial).
using UnityEngine;

public static partial class Scenes {
	/// <summary>
	/// Random.Range with int bounds excludes the maximum, so hunter1 draws ids 851 to 875 and
	/// hunter2 draws 876 to 898.
	/// </summary>
	static void Build_4_hunter1() { BuildHunt(true, 851, 876); }      // zombies
	static void Build_4_hunter2() { BuildHunt(false, 876, 899); }     // skeletons

	static void BuildHunt(bool tutorial, int firstId, int endId) {
		GameObject manager = Obj("0_SceneManager");
		var hunt = Add<sceneManager_hunt>(manager);
		Add<detailFunc_hunt>(manager);
		var gifts = Add<hunt_giftTable>(manager);
		// The two tables pair by index and have eleven entries each; the 1f makes plusGaps a float
		// array.
		gifts.standards = new[] { 10, 20, 30, 50, 70, 100, 200, 300, 500, 700, 1000 };
		gifts.plusGaps = new[] { 1f, 2, 3, 5, 7, 10, 20, 30, 50, 70, 100 };
		Add<AudioSource>(manager);
		hunt.standard_slider_value = 0.6f;
		hunt.remainTime = 45;

		// the bow's eye, ahead of the 2D layer (which sits at the origin, behind it): sways by itself, aimed by dragging
		hunt.cameraParent = Obj("cameraParent");
		// With cam3d at local z 0.55, the eye sits at z 10.55, the centre of the monsters' ring
		// below.
		hunt.cameraParent.transform.position = new Vector3(0, 0, 10);
		GameObject cam = Obj("cam3d", hunt.cameraParent);
		cam.transform.localPosition = new Vector3(0, 0, 0.55f);
		hunt.cam3d = Add<Camera>(cam);
		var sway = Add<hunt_camera_manager>(cam);
		sway.startY = 0.05f;
		sway.endY = -0.05f;
		sway.leftX = -0.2f;
		sway.rightX = 0.2f;
		sway.aniTime_vertical = 1.5f;
		sway.aniTime_horizontal = 2f;
		hunt.arrow_prefab = Obj("arrow", cam);
		// The arrow is a child of the camera, so it follows the sway and the aim.
		hunt.arrow_prefab.transform.localPosition = new Vector3(0, -0.1f, 0.3f);
		hunt.camControler = Add<hunt_camera_controler>(Obj("camControler"));
		hunt.camControler.targetCam = cam;
		hunt.camControler.speed = 0.1f;
		hunt.camControler.min_y = -40;
		hunt.camControler.max_y = 40;
		hunt.camControler.min_x = -15;
		hunt.camControler.max_x = 15;

		// monsters 8 units ahead, 12 degrees apart, none straight ahead
		for (int i = 0; i < 6; i++) {
			// yaw runs -30, -18, -6, 6, 18, 30 for i = 0 to 5, so the 12-degree steps straddle
			// zero.
			float yaw = -30 + 12 * i, rad = yaw * Mathf.PI / 180;
			// Each id in the range must have a roster row, because Resources.Load finds only what
			// RegisterRoster registered under "Characters/<id>".
			var monster = (GameObject)Object.Instantiate(Resources.Load("Characters/" + Random.Range(firstId, endId)));
			// Dropping "(Clone)" leaves the name as the bare id.
			monster.name = monster.name.Replace("(Clone)", "");
			monster.tag = "CHARACTER";
			// Each monster stands 8 units from the eye; at yaw -30 it lands at x -4, z about
			// 17.48.
			monster.transform.position = new Vector3(8 * Mathf.Sin(rad), 0, 10.55f + 8 * Mathf.Cos(rad));
			// Turning by yaw + 180 faces it back at the eye: at yaw -30 the 150-degree heading
			// points along (0.5, -0.87), toward (0, 10.55).
			monster.transform.eulerAngles = new Vector3(0, yaw + 180, 0);
		}

		// the 2D layer
		hunt.centerObj = Obj("centerObj");
		hunt.sliderManager = Add<AutoSlider_manager>(Obj("sliderManager", hunt.centerObj));
		Add<UISlider>(hunt.sliderManager.gameObject);
		hunt.sliderManager.reference_obj = Obj("reference_obj", hunt.sliderManager.gameObject);
		hunt.sliderManager.ani_time = 1f;
		UILabel result = Label("resultLabel", null, "MISS");
		hunt.resultLabel_obj = result.gameObject;
		// Scale zero keeps the "MISS" label invisible until it is scaled up.
		hunt.resultLabel_obj.transform.localScale = Vector3.zero;
		Add<JTweenScale>(hunt.resultLabel_obj);
		hunt.label_reaminTime = Label("remainTime", null);
		hunt.died_particle = Prefab("died_particle");
		hunt.plusGold_obj = Obj("plusGold_obj");
		hunt.plusGold_obj.transform.localPosition = new Vector3(600, 0, 0);
		Label("Label", hunt.plusGold_obj);
		hunt.loadingObj = Obj("loadingObj");
		Add<Mymoney_manager>(Label("label_gold", null).gameObject);
		Button("shoot", null, manager, "onClick_shoot");
		Button("close", null, manager, "onClick_close");
		Button("help", null, manager, "onClick_help");
		// hunter2 leaves tutorialManager unset.
		if (tutorial) hunt.tutorialManager = HuntTutorial();
	}

	// slides in once (PlayerPrefs "4_hunter1_tutoril_show"); the remaining time stands while it shows
	static Tutorial_manager HuntTutorial() {
		// The first two steps pause and animate; the last only shows its message after 1.5
		// seconds.
		return Tutorial(
			new Tutorial_detailFuncs.TUTORIALS { message = "DRAG TO AIM AT A MONSTER.", delayTime = 1, is_pause = true,
				is_with_ani = true, pos_arrow = new Vector3(0, 100, 0), pos_bar = new Vector3(0, 100, 0), arrow_aniTime = 0.5f, bar_aniTime = 0.5f },
			new Tutorial_detailFuncs.TUTORIALS { message = "SHOOT WHEN THE GAUGE IS HIGH.", delayTime = 1, is_pause = true,
				is_with_ani = true, pos_arrow = new Vector3(300, -150, 0), angleZ_arrow = -90, pos_bar = new Vector3(300, -150, 0), arrow_aniTime = 0.5f, bar_aniTime = 0.5f },
			new Tutorial_detailFuncs.TUTORIALS { message = "EVERY KILL PAYS MORE!", delayTime = 1.5f });
	}
}
