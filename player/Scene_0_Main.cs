// 0_Main (the title: day's fights download, then the prolog once or TOUCH TO START -> 1_Menu) and 0_prolog (the story).
using UnityEngine;

public static partial class Scenes {
	static void Build_0_Main() {
		GameObject manager = Obj("0_SceneManager");
		var main = Add<sceneManager_main>(manager);
		// UserPrefab caches its result, so every scene that asks for it gets the same "0_user"
		// prefab rather than a new one.
		main.prefabUser = UserPrefab();
		main.character_parentObj = Obj("characters");
		// The same three ids open the prolog's list below; each gets an Animation on its own
		// object under "characters".
		foreach (string id in new[] { "31", "301", "751" })
			Add<Animation>(Obj(id, main.character_parentObj));
		main.titleObj = Obj("title");
		Add<JStretch_vertical>(Obj("backdrop"));
		main.labelBelow = Label("labelBelow", null);
		// The collider and the fade are added switched off, so the label takes no taps and does
		// not fade until something enables them; a tap then reaches the manager as
		// "OnClick_nextScene".
		Add<BoxCollider>(main.labelBelow.gameObject).enabled = false;
		Add<TweenAlpha>(main.labelBelow.gameObject).enabled = false;
		var touch = Add<UIButtonMessage>(main.labelBelow.gameObject);
		touch.target = manager;
		touch.functionName = "OnClick_nextScene";
		main.downloader = Add<GameData_downloader>(Obj("0_GameData_downloader"));
	}

	static void Build_0_prolog() {
		GameObject manager = Obj("0_SceneManager");
		var prolog = Add<prolog_manager>(manager);
		prolog.cameraObj = Obj("Camera");
		prolog.labelTitle = Label("labelTitle", null);
		prolog.labelMent = Label("labelMent", null);
		Add<JTyping_Ani>(prolog.labelMent.gameObject);
		Add<AudioSource>(prolog.labelMent.gameObject);
		prolog.ceoObj = Obj("ceo");
		Add<Animation>(Obj("root", prolog.ceoObj));
		Button("skip", null, manager, "onClick_skip");
		// statuses is read by the same index as ids, so both arrays must keep the same length,
		// since a shorter statuses throws inside the loop; here "851" and "876" both become
		// MONSTER.
		var statuses = new[] { Character_prolog_manager.STATUS.MILITIA, Character_prolog_manager.STATUS.WARRIOR,
			Character_prolog_manager.STATUS.KNIGHT, Character_prolog_manager.STATUS.MONSTER, Character_prolog_manager.STATUS.MONSTER };
		string[] ids = { "31", "301", "751", "851", "876" };
		for (int i = 0; i < ids.Length; i++) {
			GameObject character = Obj(ids[i]);
			Add<Animation>(Obj("root", character));
			Add<Character_prolog_manager>(character).status = statuses[i];
		}
	}
}
