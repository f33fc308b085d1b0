// 3_Game: the tournament replayed from the recorded fights (SceneManager_Game + DetailFunc_Game + Character_control_manager),
// the combo / multiplier events (EventManager), the earnings popup (collect) and the continue popup (continue / leave).
// The characters, "Characters", the select camera and "1_PathComponents" arrive from 2_Select.
using UnityEngine;

public static partial class Scenes {
	/// <summary>
	/// Fills the scripts' fields by hand, the way a scene saved in the editor would. Each object
	/// and component must exist before the field that points to it is set, so the order here
	/// follows what each field needs.
	/// </summary>
	static void Build_3_Game() {
		GameObject manager = Obj("0_SceneManager");
		var scene = Add<SceneManager_Game>(manager);
		Add<DetailFunc_Game>(manager);
		Add<Character_control_manager>(manager);

		// four spots in a row, each with its two standing points
		GameObject arena = Obj("FightSpots");
		// The spot centres are x = -3 + 2i, giving -3, -1, 1 and 3. That is a row centred on 0,
		// with two units between spots.
		scene.FightSpots = new FightSpot_manager[4];
		for (int i = 0; i < 4; i++) {
			GameObject spot = Obj("FightSpot" + (i + 1), arena);
			spot.transform.localPosition = new Vector3(-3f + 2f * i, 0, 0);
			var fightSpot = scene.FightSpots[i] = Add<FightSpot_manager>(spot);
			// The two standing points are half a unit either side of the spot, so the two fighters
			// on a spot stand one unit apart.
			fightSpot.character_pos1 = new Vector3(-0.5f, 0, 0);
			fightSpot.character_pos2 = new Vector3(0.5f, 0, 0);
		}

		scene.welcomeLabel = Label("welcomeLabel", null, "WELCOME TO THE ARENA").gameObject;
		// x = -1000 is far past the left edge of the 854-wide screen. PrintLabels still prints the
		// label, because it checks only activity, text and zero scale, not position.
		scene.welcomeLabel.transform.localPosition = new Vector3(-1000, 0, 0);
		scene.roundLabel = Label("roundLabel", null).gameObject;
		Add<JTweenAlpha>(scene.roundLabel);
		// While the label is inactive, PrintLabels skips it. It is printed once it is activated
		// with text.
		scene.roundLabel.SetActive(false);

		GameObject cam = Obj("mainCam");
		cam.transform.localPosition = new Vector3(-5, 5, -5);
		scene.mainCam = Add<Camera>(cam);
		Add<AudioListener>(cam);
		var camControl = Add<Camera45_controler>(cam);
		camControl.targetCamera = cam;
		camControl.moving_weight = 0.01f;
		camControl.enlarge_weight = 0.005f;
		// The camera's start point (-5, 5, -5) lies inside these x and z limits of -8 to -2.
		camControl.minX = camControl.minZ = -8;
		camControl.maxX = camControl.maxZ = -2;

		scene.footPrints = Add<FootPrint_manager>(Obj("footPrints"));
		scene.footPrints.round1_obj = Obj("footPrints_round1", scene.footPrints.gameObject);
		scene.footPrints.round2_obj = Obj("footPrints_round2", scene.footPrints.gameObject);

		scene.labelODD = Label("odds", null);
		scene.textFace = Add<UITexture>(Obj("face"));
		scene.label_myMoney = Label("gold", null);
		scene.label_characterName = Label("name", null);

		GameObject events = Obj("0_EventManager");
		var eventManager = Add<EventManager>(events);
		scene.label_event = eventManager.label_event = Label("event", null);
		// A zero scale hides the label from PrintLabels until something gives it a non-zero scale.
		eventManager.label_event.transform.localScale = Vector3.zero;
		Add<JTweenScale>(eventManager.label_event.gameObject);
		scene.label_multiply = eventManager.label_multiPly = Label("multiply", null);

		// the earnings: the top three's faces, names and odds, and what I got
		GameObject earning = Obj("popup_earning");
		// y = 600 is above the screen's top edge at 240 (half of 480). Until the popup moves down
		// into view, Tap refuses "collect" as off screen.
		earning.transform.localPosition = new Vector3(0, 600, 0);
		var popup = Add<Popup_base_component>(earning);
		popup.startY = 600;
		popup.speed = 0.5f;
		scene.popup_earning = Add<popup_earning_manager>(earning);
		scene.popup_earning.texFaces = new UITexture[3];
		scene.popup_earning.labelName = new UILabel[3];
		scene.popup_earning.labelODDs = new UILabel[3];
		for (int i = 0; i < 3; i++) {
			scene.popup_earning.texFaces[i] = Add<UITexture>(Obj("earning_face" + (i + 1), earning));
			scene.popup_earning.labelName[i] = Label("earning_name" + (i + 1), earning);
			// Each name label's scale tween starts switched off, so it does not run when the scene
			// loads.
			Add<TweenScale>(scene.popup_earning.labelName[i].gameObject).enabled = false;
			scene.popup_earning.labelODDs[i] = Label("earning_odds" + (i + 1), earning);
		}
		scene.popup_earning.label_result = Label("earning_result", earning);
		// "collect" sends its message to the popup object itself, not to the scene manager.
		Button("collect", earning, earning, "IEnum_onClick");

		scene.popup_continue = Obj("popup_continue");
		// This popup also starts at y = 600, so "continue" and "leave" are refused as off screen
		// until it comes into view.
		scene.popup_continue.transform.localPosition = new Vector3(0, 600, 0);
		popup = Add<Popup_base_component>(scene.popup_continue);
		popup.startY = 600;
		popup.speed = 0.5f;
		Button("continue", scene.popup_continue, scene.popup_continue, "unShow");
		// "continue" only closes the popup. "leave" goes to the scene manager instead.
		Button("leave", scene.popup_continue, manager, "onClick_go_before");

		var particles = Add<Particle_manager>(Obj("0_Particle_manager"));
		particles.lastone_particle = Prefab("lastone_particle");
		particles.lastone_particle2 = Prefab("lastone_particle2");
		particles.winner_particle = Prefab("winner_particle");
		particles.looser_particle = Prefab("looser_particle");
		particles.hit_particle = Prefab("hit_particle");
		particles.myCharacter_particle = Prefab("myCharacter_particle");

		// the eight start poses: two rows facing the spots
		var arranger = Add<Character_arranger_manager>(Obj("0_Character_arranger"));
		arranger.poses = new Vector3[8];
		arranger.angles = new Vector3[8];
		for (int i = 0; i < 8; i++) {
			// x runs from -3.5 to 3.5 in steps of one. Even poses sit at z = -1.5 facing 0°, and
			// odd poses at z = 1.5 turned 180°, so the two rows face each other. For example, i =
			// 3 gives (-0.5, 0, 1.5) at 180°.
			arranger.poses[i] = new Vector3(-3.5f + i, 0, i % 2 == 0 ? -1.5f : 1.5f);
			arranger.angles[i] = new Vector3(0, i % 2 == 0 ? 0 : 180, 0);
		}
	}
}
