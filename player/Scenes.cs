// The player's scene building: what Unity's scene files and Resources folder held, made in code.
// Each `static void Build_<scene>()` in this partial class (Scene_*.cs) is that scene's loader.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static partial class Scenes {
	/// <summary>
	/// Cache for UserPrefab; cleared in Register so that a new registration builds a fresh prefab.
	/// </summary>
	static GameObject user_prefab;

	/// <summary>
	/// Reflection picks every static method named Build_ with no parameters and registers it under
	/// the rest of its name, so Build_4_hunter1 becomes scene "4_hunter1"; BuildHunt is skipped.
	/// </summary>
	public static void Register() {
		user_prefab = null;
		foreach (var method in typeof(Scenes).GetMethods(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)
			.Where(m => m.Name.StartsWith("Build_") && m.GetParameters().Length == 0)) {
			// CreateDelegate to Action throws unless the method returns void, so every Build_
			// method must return nothing.
			var build = (Action)Delegate.CreateDelegate(typeof(Action), method);
			Engine.RegisterScene(method.Name.Substring("Build_".Length), build);
		}
		RegisterRoster();
	}

	// Resources/Characters/<id>: one prefab per row of the roster file (id, status, strength, name)
	static void RegisterRoster() {
		// Skip(1) drops the header row. Each later row needs four comma-separated fields, a status
		// spelled exactly as an enum member and an integer strength, or parsing throws. A name
		// containing a comma keeps only its first part.
		foreach (string line in File.ReadAllLines(RosterPath()).Skip(1)) {
			string[] c = line.Split(',');
			GameObject character = Prefab(c[0]);
			var manager = Add<Common_character_manager>(character);
			manager.status = (Common_character_manager.STATUS)Enum.Parse(typeof(Common_character_manager.STATUS), c[1]);
			manager.strength = int.Parse(c[2]);
			manager.names = c[3];
			Add<Rigidbody>(character);
			Add<CapsuleCollider>(character);
			Add<SteeringAgentComponent>(character);
			Add<PathAgentComponent>(character);
			Add<Set_Direction>(character).enabled = false;
			Add<Animation>(Obj("root", character));
			// Registered as "Characters/<id>", the path BuildHunt passes to Resources.Load.
			Engine.RegisterResource("Characters/" + c[0], character);
		}
	}

	/// <summary>
	/// Tries the file beside the program first, then
	/// &lt;dir&gt;/src/Assets/Resources/Characters.csv in the current directory and each of its
	/// parents; if none exists, the last path tried is returned and the read fails.
	/// </summary>
	static string RosterPath() {
		string path = Path.Combine(AppContext.BaseDirectory, "Characters.csv");
		for (var dir = new DirectoryInfo(Environment.CurrentDirectory); !File.Exists(path) && dir != null; dir = dir.Parent)
			path = Path.Combine(dir.FullName, "src/Assets/Resources/Characters.csv");
		return path;
	}

	public static GameObject Obj(string name, GameObject parent = null) {
		var obj = new GameObject(name);
		// worldPositionStays false keeps the new object's default local transform, so children
		// start at their parent's origin.
		if (parent != null) obj.transform.SetParent(parent.transform, false);
		return obj;
	}

	public static T Add<T>(GameObject go) where T : Component {
		return go.AddComponent<T>();
	}

	public static GameObject Prefab(string name) {
		return Engine.NewPrefab(name);
	}

	// a button: BoxCollider + UIButtonMessage sending functionName to target
	public static GameObject Button(string name, GameObject parent, GameObject target, string functionName) {
		GameObject button = Obj(name, parent);
		Add<BoxCollider>(button);
		var message = Add<UIButtonMessage>(button);
		message.target = target;
		message.functionName = functionName;
		return button;
	}

	public static UILabel Label(string name, GameObject parent, string text = "") {
		var label = Add<UILabel>(Obj(name, parent));
		label.text = text;
		return label;
	}

	// "Tutorial_obj(Manager)": the offer (yes / no), its typed steps (next, exit), off-screen until shown
	public static Tutorial_manager Tutorial(params Tutorial_detailFuncs.TUTORIALS[] steps) {
		GameObject tutorial = Obj("Tutorial_obj(Manager)");
		// x 1030 parks the tutorial off to the right; its four buttons message the tutorial
		// object, where Tutorial_manager sits.
		tutorial.transform.localPosition = new Vector3(1030, 0, 0);
		var tm = Add<Tutorial_manager>(tutorial);
		tm.rootObj = Obj("tutorial_root", tutorial);
		tm.btnYes = Button("tutorial_yes", tm.rootObj, tutorial, "onClick_yes");
		tm.btnNo = Button("tutorial_no", tm.rootObj, tutorial, "onClick_no");
		tm.btnNext = Button("tutorial_next", tm.rootObj, tutorial, "onClick_next");
		tm.btnExit = Button("tutorial_exit", tm.rootObj, tutorial, "onClick_exit");
		tm.labelMent = Label("tutorial_ment", tm.rootObj);
		Add<JTyping_Ani>(tm.labelMent.gameObject);
		Add<AudioSource>(tm.labelMent.gameObject);
		tm.barObj = Obj("tutorial_bar", tm.rootObj);
		tm.dimdObj = Add<UISprite>(Obj("tutorial_dimd", tm.rootObj)).gameObject;
		tm.arrowObj = Obj("tutorial_arrow", tm.rootObj);
		tm.rootObj.SetActive(false);
		Add<Tutorial_detailFuncs>(tutorial).tutorials = steps;
		return tm;
	}

	// the "0_user" prefab: the player's profile and the services that live on it
	public static GameObject UserPrefab() {
		// Later calls return the cached prefab, so the components below are added only once per
		// registration.
		if (user_prefab != null) return user_prefab;
		user_prefab = Prefab("0_user");
		Add<user_glad>(user_prefab);
		Add<RankingNetWorker>(user_prefab);
		var ads = Add<UnityAds_manager>(user_prefab);
		ads.android_ids = ads.ios_ids = "fantasy_gladiator";
		var admob = Add<Android_Admob_controler>(user_prefab);
		admob.id_banner = "banner";
		admob.id_inis = "interstitial";
		Add<Admob_muiltiManager>(user_prefab);
		return user_prefab;
	}

	public static void EnsureUser() {
		// Found by name, so the clone is renamed from "0_user(Clone)"; otherwise the next check
		// would miss it and make a second user.
		if (GameObject.Find("0_user") != null) return;
		var user = (GameObject)UnityEngine.Object.Instantiate(UserPrefab());
		user.name = "0_user";
	}
}
