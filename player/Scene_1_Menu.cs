// 1_Menu: gold and status, the menu popup (game list, status, money, monster), the status, money and join popups,
// the ranking list, the exit popup and the menu's tutorial.
using UnityEngine;

public static partial class Scenes {
	static void Build_1_Menu() {
		GameObject manager = Obj("0_SceneManager");
		var menu = Add<SceneManager_Menu>(manager);
		menu.cameraObj = Obj("Camera_Roto");
		menu.baseUI_cameraObj = Obj("Camera_UI");
		Add<Jstrech>(Obj("backdrop"));

		// Built first because this one loading object is handed to the menu, the join popup and
		// the ranking shower, and it starts hidden.
		GameObject loading = Obj("loading");
		Add<LoadingObj_manager>(loading).label_loading_msg = Label("loading_msg", loading);
		loading.SetActive(false);
		menu.loadingObj = loading;

		menu.lowBtns = Obj("lowBtns");
		menu.lowBtns.transform.localPosition = new Vector3(-200, 0, 0);
		// The ranking button is kept so the join popup can reach it through rankingBtn.
		GameObject ranking = Button("ranking", menu.lowBtns, manager, "onClick_show_ranking");
		Button("exit", menu.lowBtns, manager, "onClick_exit");
		// Menu_hiddenLabel gives back a label that is already inactive with its text set; only its
		// GameObject is stored here.
		menu.noMoneyObj = Menu_hiddenLabel("noMoney", null, "YOU HAVE NO GOLD").gameObject;
		menu.label_money = Label("label_money", null);
		menu.label_status = Label("label_status", null);

		menu.popup_exitPrefab = Prefab("popup_exit");
		Add<Popup_exit_manager>(menu.popup_exitPrefab);
		// Both answers go to the popup's own object, where Popup_exit_manager sits, not to the
		// scene manager.
		Button("exit_yes", menu.popup_exitPrefab, menu.popup_exitPrefab, "onClick_yes");
		Button("exit_no", menu.popup_exitPrefab, menu.popup_exitPrefab, "onClick_no");

		// the menu popup
		GameObject popupMenu = menu.popup_menu = Menu_popup("popup_menu");
		var menuManager = Add<Popup_menu_manager>(popupMenu);
		menuManager.label_netWorking_error = Menu_hiddenLabel("label_netWorking_error", popupMenu, "NETWORK ERROR");
		Add<JTweenAlpha>(menuManager.label_netWorking_error.gameObject);
		// Game list goes to the scene manager, while status, money and monster are handled by
		// Popup_menu_manager on the popup itself.
		Button("gamelist", popupMenu, manager, "Show_gameList");
		Button("status", popupMenu, popupMenu, "onClick_status");
		Button("money", popupMenu, popupMenu, "onClick_money");
		Button("monster", popupMenu, popupMenu, "onClick_monster");

		// the status popup
		GameObject popupStatus = menu.popup_status = Menu_popup("popup_status");
		var status = Add<Popup_status_manager>(popupStatus);
		status.label_slave_num = Label("status_slaves", popupStatus);
		status.label_status = Label("status_rank", popupStatus);
		status.label_bet_limit = Label("status_limit", popupStatus);
		status.label_my_money = Label("status_gold", popupStatus);
		status.label_noMoney = Menu_hiddenLabel("status_noMoney", popupStatus, "NOT ENOUGH GOLD");
		Add<JTweenAlpha>(status.label_noMoney.gameObject);
		status.slder_status = Add<UISlider>(Obj("status_slider", popupStatus));
		status.btn_buy = Button("buy", popupStatus, popupStatus, "IEnum_onClick_buy_slave");
		Label("Label", status.btn_buy);
		Button("status_close", popupStatus, popupStatus, "onClick_close");
		// UIButtonMessage calls its target by name, so each function name must match the receiving
		// method's spelling exactly, "onClick_hlep" included.
		Button("help", popupStatus, popupStatus, "onClick_hlep");

		// the money popup
		GameObject popupMoney = menu.popup_money = Menu_popup("popup_money", false);
		var money = Add<PopupMoney_manager>(popupMoney);
		money.btnsObj = Obj("money_btns", popupMoney);
		Button("ads", money.btnsObj, popupMoney, "onClick_ads_select");
		Button("money_monster", money.btnsObj, popupMoney, "onClick_monster");
		Button("money_close", money.btnsObj, popupMoney, "unShow_popup");
		money.ad_selectObj = Obj("ad_select", popupMoney);
		// The offer label hangs from the popup, not from ad_selectObj, so hiding the yes / no
		// group leaves it active.
		money.label_earnMent = Label("ad_offer", popupMoney);
		Button("ad_yes", money.ad_selectObj, popupMoney, "onClick_ad_yes");
		Button("ad_no", money.ad_selectObj, popupMoney, "onClick_ad_no");
		money.ad_selectObj.SetActive(false);
		money.labelDeny = Menu_hiddenLabel("ad_deny", popupMoney, "NO MORE ADS TODAY").gameObject;
		Add<JTweenAlpha>(money.labelDeny);
		money.dimdObj = Obj("money_dimd", popupMoney);
		// The dimming object's collider starts off, so it blocks no taps until it is enabled.
		Add<BoxCollider>(money.dimdObj).enabled = false;

		// the join popup
		GameObject popupJoin = menu.popup_join = Menu_popup("popup_join");
		var join = Add<JoinManager>(popupJoin);
		join.loadingObj = loading;
		join.input_home = Add<UIInput>(Obj("input_home", popupJoin));
		join.input_nickname = Add<UIInput>(Obj("input_nickname", popupJoin));
		join.labelMSG = Label("join_msg", popupJoin);
		join.rankingBtn = ranking;
		Button("join_ok", popupJoin, popupJoin, "onClick_ok");
		Button("join_close", popupJoin, popupJoin, "onClick_close");

		// the ranking list
		var shower = join.rankingShower = Add<RankingShower_manager>(manager);
		shower.loadingObj = loading;
		shower.popup_bg = Obj("ranking_bg");
		shower.popup_bg.transform.localPosition = new Vector3(0, 550, 0);
		Add<BoxCollider>(Obj("dimd", shower.popup_bg)).enabled = false;
		shower.popup_fg = Obj("ranking_fg", shower.popup_bg);
		// popup_fg is a child of popup_bg, so its 550 adds to the parent's 550 and puts it 1100
		// above the scene origin.
		shower.popup_fg.transform.localPosition = new Vector3(0, 550, 0);
		shower.scrollBar = Add<UIScrollBar>(Obj("ranking_scroll", shower.popup_fg));
		shower.labelMyranking = Label("my_ranking", shower.popup_fg);
		// The row template is a live child of the list, not a Prefab, and carries
		// RankingItem_manager with its three labels.
		shower.itemPrefab = Obj("ranking_item", shower.popup_fg);
		var item = Add<RankingItem_manager>(shower.itemPrefab);
		item.labelRanking = Label("item_rank", shower.itemPrefab);
		item.labelIdentity = Label("item_nick", shower.itemPrefab);
		item.label_gold = Label("item_gold", shower.itemPrefab);
		Button("ranking_close", shower.popup_fg, manager, "IEnum_unshow_rankingList");
		// Deactivating the backdrop also hides popup_fg and the row template beneath it.
		shower.popup_bg.SetActive(false);

		// the tutorial: slides in from the right; the second step waits for next
		menu.tutorialObj = Tutorial(
			Menu_tutorialStep("THIS IS YOUR GOLD AND YOUR STATUS.", 1f, false, new Vector3(-300, 200, 0), 90f),
			Menu_tutorialStep("TAP GAME LIST TO BET ON THE NEXT TOURNAMENT.", 0.5f, true, new Vector3(0, 50, 0), 0f),
			Menu_tutorialStep("BUY SLAVES TO RAISE YOUR STATUS AND BETTING LIMIT.", 1f, false, new Vector3(0, -50, 0), 0f)).gameObject;

		// Unlike 0_Main, this downloader is not stored in any manager field.
		Add<GameData_downloader>(Obj("0_GameData_downloader"));
	}

	// a popup that slides up from below the screen (Popup_base_component, BoxCollider when its script uses one)
	static GameObject Menu_popup(string name, bool collider = true) {
		// startY repeats the -600 set on the transform, so the slide begins from where the popup
		// sits and rises to y 0 at speed 0.5.
		GameObject popup = Obj(name);
		popup.transform.localPosition = new Vector3(0, -600, 0);
		if (collider) Add<BoxCollider>(popup);
		var slide = Add<Popup_base_component>(popup);
		slide.startY = -600;
		slide.endY = 0;
		slide.speed = 0.5f;
		return popup;
	}

	// a notice that shows later (its text is set while hidden, so it is not printed at load)
	static UILabel Menu_hiddenLabel(string name, GameObject parent, string text) {
		UILabel label = Label(name, parent);
		label.gameObject.SetActive(false);
		label.text = text;
		return label;
	}

	static Tutorial_detailFuncs.TUTORIALS Menu_tutorialStep(string message, float delay, bool pause, Vector3 arrow, float angle) {
		// Every step built here animates, and both its arrow and bar animations take half a
		// second; only message, delay, pause, arrow position and angle vary.
		return new Tutorial_detailFuncs.TUTORIALS {
			message = message, delayTime = delay, is_pause = pause, is_with_ani = true,
			pos_arrow = arrow, angleZ_arrow = angle, pos_bar = arrow, arrow_aniTime = 0.5f, bar_aniTime = 0.5f,
		};
	}
}
