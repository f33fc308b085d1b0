// 5_DBCheck (tools): makes a date range's per-hour fight files (Make_fights_manager + makeOneDay_fights) and loads one
// file to print each game's winner and final fight (DBCheck_sceneManager). Files live in the cache folder.
using UnityEngine;

public static partial class Scenes {
	static void Build_5_DBCheck() {
		GameObject manager = Obj("0_SceneManager");
		var check = Add<DBCheck_sceneManager>(manager);
		check.inputYear = Add<UIInput>(Obj("year"));
		check.inputMonth = Add<UIInput>(Obj("month"));
		check.inputDay = Add<UIInput>(Obj("day"));
		Button("load", null, manager, "onClick_Load_dbFiles");

		var make = Add<Make_fights_manager>(manager);
		Add<makeOneDay_fights>(manager);
		make.input_start_year = Add<UIInput>(Obj("start_year"));
		make.input_start_month = Add<UIInput>(Obj("start_month"));
		make.input_start_day = Add<UIInput>(Obj("start_day"));
		make.input_end_year = Add<UIInput>(Obj("end_year"));
		make.input_end_month = Add<UIInput>(Obj("end_month"));
		make.input_end_day = Add<UIInput>(Obj("end_day"));
		make.label_operating_date = Label("operating_date", null);
		Button("make", null, manager, "onClick_makeGames");
	}
}
