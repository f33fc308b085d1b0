// 2_Select: the chosen game's 8 gladiators in RandomArrays' order, their odds and condition faces, the bet popup and the
// countdown to the game (SceneManager_select + DetailFunc_select + BtnMessage_reciever). "Characters", the select camera
// and "1_PathComponents" (DontDestoryMe, "PathGridWithObstacles") go on to 3_Game.
using UnityEngine;

public static partial class Scenes {
	/// <summary>
	/// The manager's four scripts share the "0_SceneManager" object, the buttons send their
	/// messages there, and the bet and warning popups start inactive above the screen at y 600.
	/// </summary>
	static void Build_2_Select() {
		GameObject manager = Obj("0_SceneManager");
		var scene = Add<SceneManager_select>(manager);
		Add<DetailFunc_select>(manager);
		Add<BtnMessage_reciever>(manager);
		var randoms = Add<RandomArrays>(manager);
		// Each of the ten arrays holds every index from 0 to 7 exactly once; an edit must keep
		// that, or an index would repeat or be left out.
		randoms.random0 = new[] { 3, 6, 0, 5, 2, 7, 1, 4 };
		randoms.random1 = new[] { 5, 2, 7, 0, 4, 1, 6, 3 };
		randoms.random2 = new[] { 1, 4, 6, 3, 7, 0, 2, 5 };
		randoms.random3 = new[] { 6, 0, 3, 7, 1, 5, 4, 2 };
		randoms.random4 = new[] { 2, 7, 5, 1, 6, 4, 3, 0 };
		randoms.random5 = new[] { 4, 1, 2, 6, 0, 3, 7, 5 };
		randoms.random6 = new[] { 7, 3, 4, 2, 5, 6, 0, 1 };
		randoms.random7 = new[] { 0, 5, 1, 4, 3, 2, 7, 6 };
		randoms.random8 = new[] { 5, 3, 6, 2, 7, 1, 4, 0 };
		randoms.random9 = new[] { 2, 6, 7, 3, 0, 4, 5, 1 };

		GameObject cam = Obj("mainCam");
		cam.tag = "FOCUS_CAMERA";
		cam.transform.localPosition = new Vector3(-29.4f, 0.8f, -4f);
		scene.mainCam = Add<Camera>(cam);
		Add<AudioListener>(cam);
		// An empty container; nothing is put under it here.
		Obj("Characters");

		// the shadow under each gladiator: name and level, HP bar, condition face
		GameObject shadow = Prefab("shadowObj");
		GameObject hp = new GameObject("hp");
		hp.transform.parent = shadow.transform;
		foreach (string part in new[] { "fg", "bg" }) new GameObject(part).transform.parent = hp.transform;
		GameObject shadowName = new GameObject("shadow_name");
		shadowName.transform.parent = shadow.transform;
		GameObject condition = new GameObject("condition");
		condition.transform.parent = shadow.transform;
		var shadowObj = Add<ShadowObj>(shadow);
		shadowObj.hpObj = hp;
		shadowObj.nameObj = shadowName;
		Add<TextMesh>(shadowName);
		Add<Dont_rotation>(shadowName);
		shadowObj.conditionObj = condition;
		Add<Renderer>(condition);
		shadowObj.mats = new Material[5];
		// Names run condition01 to condition05 (i = 0 gives "condition01"); the fixed "0" keeps
		// two digits only while the count stays below 10.
		for (int i = 0; i < 5; i++) shadowObj.mats[i] = new Material { name = "condition0" + (i + 1) };
		scene.shadowObj_prefab = shadow;

		scene.moneyInfos = Obj("moneyInfos");
		scene.label_myCoin = Label("gold", scene.moneyInfos);
		scene.labelName = Label("name", null);
		scene.labelPower = Label("level", null);
		scene.label_odd = Label("odds", null);
		scene.label_remainTime = Label("countdown", null);
		scene.sprite_face = Add<UISprite>(Obj("face"));

		scene.btnLeft = Button("left", null, manager, "IEnum_onClick_left");
		scene.btnRight = Button("right", null, manager, "IEnum_onClick_right");
		scene.btnSelect = Button("select", null, manager, "onClick_select");
		Button("back", null, manager, "onClick_toMenu");

		GameObject bet = Obj("popup_bet");
		bet.transform.localPosition = new Vector3(0, 600, 0);
		var betManager = Add<Popup_bet_manager>(bet);
		// Only startY is set, to the same 600 as the transform; endY keeps the component's
		// default, and the slide runs at speed 0.7.
		var popup = Add<Popup_base_component>(bet);
		popup.startY = 600;
		popup.speed = 0.7f;
		betManager.input = Add<UIInput>(Obj("bet_input", bet));
		// The input's label is a child of the input's own object.
		betManager.input.label = Label("bet_input_label", betManager.input.gameObject);
		betManager.label_warning = Label("bet_warning", bet);
		// This collider stays enabled, unlike the menu's dimming colliders, which start off.
		Add<BoxCollider>(Obj("SpriteDimd", bet));
		Button("bet_ok", bet, bet, "onClick_ok");
		bet.SetActive(false);
		scene.popup_bet = bet;

		scene.popup_warning = Obj("popup_warning");
		scene.popup_warning.transform.localPosition = new Vector3(0, 600, 0);
		// The warning's only button leads back to the menu through the same onClick_toMenu as the
		// back button.
		Button("warning_back", scene.popup_warning, manager, "onClick_toMenu");
		scene.popup_warning.SetActive(false);

		scene.selected_particle = Obj("selected_particle");
		scene.selected_particle.SetActive(false);
		scene.spriteLOADING = Obj("spriteLOADING");
		scene.spriteLOADING.SetActive(false);
		// Unlike the particle and the loading sprite above, the waiting object starts active.
		scene.waiting_others_obj = Obj("waiting_others");

		scene.tutorialManager = SelectTutorial();

		// The photo manager is pointed at the same mainCam object that carries the scene manager's
		// Camera.
		Add<JTaker_photo_manager>(Obj("0_TkaePhoto_manager")).targetCam = cam;
		GameObject path = Obj("1_PathComponents");
		// DontDestoryMe goes on the parent, so the obstacle grid under it is carried along with
		// it.
		Add<DontDestoryMe>(path);
		Add<ObstacleGridComponent>(Obj("PathGridWithObstacles", path));
	}

	// the select scene's tutorial offer: yes -> two typed steps (the second waits for next), no / exit
	static Tutorial_manager SelectTutorial() {
		// Only the first step animates, with its arrow on the left at (-300, 0) and its bar below
		// at (0, -150); the second leaves every position at zero.
		return Tutorial(
			new Tutorial_detailFuncs.TUTORIALS { message = "SEE THE GLADIATORS WITH THE ARROWS.", delayTime = 1f, is_with_ani = true,
				pos_arrow = new Vector3(-300, 0, 0), pos_bar = new Vector3(0, -150, 0), arrow_aniTime = 0.5f, bar_aniTime = 0.5f },
			new Tutorial_detailFuncs.TUTORIALS { message = "TAP SELECT AND BET BEFORE THE COUNTDOWN ENDS.", delayTime = 1f, is_pause = true });
	}
}
