// The tool scenes: the character creator "Monster_ji" (CreaterScene_manager + Detail_CreaterManager, gear placeholders
// under the Resources paths the creator loads), the coffee intro "Intro_coffee" and the movement recorder "Coffee_test".
using System.Linq;
using UnityEngine;

public static partial class Scenes {
	static void Build_Monster_ji() {
		// Each path gets a placeholder prefab named after its last segment, so the creator finds
		// something at every path it loads. For example, "Normals/Helmets/helmet" gets a prefab
		// named "helmet".
		foreach (string path in new[] { "Normals/Helmets/helmet", "Normals/Hats/hat", "Normals/Beards/beard", "Normals/Hairs/hair",
			"Normals/Tools/tool", "Knight/Weapons_prefabs/weapon", "Knight/Shield/shield" })
			Engine.RegisterResource(path, Prefab(path.Split('/').Last()));
		// This registers 9 levels × 4 parts = 36 paths. For level 3, "Shoulders/shoulder_L_lvl"
		// becomes the path "Knight/Shoulders/shoulder_L_lvl3" with a prefab named
		// "shoulder_L_lvl3".
		for (int lvl = 1; lvl <= 9; lvl++)
			foreach (string part in new[] { "Shoulders/shoulder_L_lvl", "Shoulders/shoulder_R_lvl", "Bracers/brace_L_lvl", "Bracers/brace_R_lvl" })
				Engine.RegisterResource("Knight/" + part + lvl, Prefab(part.Split('/')[1] + lvl));

		GameObject manager = Obj("0_SceneManager");
		var creater = Add<CreaterScene_manager>(manager);
		Add<Detail_CreaterManager>(manager);
		creater.inputMin = Add<UIInput>(Obj("min"));
		creater.inputMax = Add<UIInput>(Obj("max"));

		GameObject normal = Prefab("normal");
		Add<Common_character_manager>(normal);
		var normals = Add<Normal_character_manager>(normal);
		normals.headSlot = Obj("head", normal);
		normals.weaponSlot = Obj("weapon", normal);
		// The normal character has two body slots, each with a Renderer, and a matching pair of
		// materials.
		normals.bodySlot = new[] { Obj("body0", normal), Obj("body1", normal) };
		foreach (GameObject body in normals.bodySlot) Add<Renderer>(body);
		normals.mats = new[] { new Material(), new Material() };
		creater.normal_prefab = normal;

		GameObject knight = Prefab("knight");
		Add<Common_character_manager>(knight);
		var knights = Add<Knight_character_manager>(knight);
		knights.body_slot = Obj("body", knight);
		// Of the knight's slots, only the body gets a Renderer. The rest are bare attachment
		// points.
		Add<Renderer>(knights.body_slot);
		knights.helmet_Slot = Obj("helmet", knight);
		knights.shoulderL_slot = Obj("shoulderL", knight);
		knights.shoulderR_slot = Obj("shoulderR", knight);
		knights.weapon_slot = Obj("weapon", knight);
		knights.shiled_slot = Obj("shield", knight);
		knights.braceL_slot = Obj("braceL", knight);
		knights.braceR_slot = Obj("braceR", knight);
		knights.mats = new[] { new Material(), new Material() };
		creater.knight_prefab = knight;

		creater.monster_prefab = Prefab("monster");
		Add<Common_character_manager>(creater.monster_prefab);
		// These arrays hold 25 zombie prefabs (zombie0 to zombie24) and 23 skeleton prefabs
		// (skeleton0 to skeleton22).
		creater.zombie_prefab = Enumerable.Range(0, 25).Select(i => Prefab("zombie" + i)).ToArray();
		creater.skel_prefab = Enumerable.Range(0, 23).Select(i => Prefab("skeleton" + i)).ToArray();

		Button("militia", null, manager, "onClick_militia");
		Button("warrior", null, manager, "onClick_warrior");
		Button("knight", null, manager, "onClick_knight");
		Button("monster", null, manager, "onClick_monster");

		// The tester's prefab carries one child named "3".
		GameObject sample = Prefab("sample");
		Obj("3", sample);
		Add<tester>(Obj("tester")).prefab = sample;
	}

	static void Build_Intro_coffee() {
		var intro = Add<Intro_coffee_sceneManager>(Obj("0_SceneManager"));
		intro.titleObj = Obj("title");
		// x = -600 puts the title past the screen's left edge at -427.
		intro.titleObj.transform.localPosition = new Vector3(-600, 100, 0);
		intro.downObjs = Obj("downObjs");
		// y = -300 is below the bottom edge at -240. The three buttons under downObjs therefore
		// start where Tap, judging by world position, refuses them as off screen.
		intro.downObjs.transform.localPosition = new Vector3(0, -300, 0);
		intro.logosObj = new[] { Obj("logo0"), Obj("logo1") };
		// The logo tweens start switched off, so the logos stay still until something enables the
		// tweens.
		foreach (GameObject logo in intro.logosObj) Add<TweenPosition>(logo).enabled = false;
		Button("toGame", intro.downObjs, intro.gameObject, "onClick_toGame");
		Button("refresh", intro.downObjs, intro.gameObject, "onClick_refresh");
		Button("exit", intro.downObjs, intro.gameObject, "onClick_exit");
	}

	static void Build_Coffee_test() {
		GameObject manager = Obj("0_SceneManager");
		var save = Add<saves>(manager);
		save.pathObjs = Obj("pathObjs");
		// two wanderers: loads replays them a recorded frame per fixed frame
		save.objs = Enumerable.Range(0, 2).Select(i => Obj("wander" + i, save.pathObjs)).ToArray();
		for (int i = 0; i < 2; i++) {
			// The two wanderers start four units apart, at x = 0 and x = 4.
			save.objs[i].transform.localPosition = new Vector3(i * 4, 0, 0);
			Add<Interaction_Wander>(save.objs[i]);
		}
		// loads gets the same array that saves fills, so both work on the same two wanderers.
		Add<loads>(manager).objs = save.objs;
		Add<record_test_manager>(manager);
	}
}
