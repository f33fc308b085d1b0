// 2_FightList: the list of the games 10 s to 20 min ahead (sceneManager_fightList + detailFunc_fighList); the first two
// open 2_Select. The list items are copies of the inactive template "game" (named "game(Clone)").
using UnityEngine;

public static partial class Scenes {
	static void Build_2_FightList() {
		GameObject manager = Obj("0_SceneManager");
		var scene = Add<sceneManager_fightList>(manager);
		Add<detailFunc_fighList>(manager);

		scene.cameraObj = Obj("Camera");
		Add<AudioListener>(scene.cameraObj);

		GameObject list = Obj("list");
		GameObject item = Button("game", list, manager, "");
		var listItem = Add<listItem_manager>(item);
		Add<UIButton>(item);
		listItem.label_status = Label("mode", item);
		listItem.label_open_info = Label("opens_in", item);
		Add<TweenScale>(listItem.label_status.gameObject);
		Add<TweenScale>(listItem.label_open_info.gameObject);
		listItem.sprite_play = Add<UISprite>(Obj("play", item));
		listItem.sprite_lock = Add<UISprite>(Obj("lock", item));
		listItem.spriteBG = Add<UISprite>(Obj("bg", item));
		item.SetActive(false);
		scene.listItem_prefab = item;

		scene.scrollBar = Add<UIScrollBar>(Obj("scrollBar"));
		Button("close", null, manager, "onClcik_close_list");
	}
}
