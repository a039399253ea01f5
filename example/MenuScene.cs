// The "menu" scene's objects: the menu manager with its panels, the offer pages, the shop and skin shops,
// the lucky wheel, the daily missions, the Facebook buttons, the reward-video buttons and the small UI pieces.
using System.Collections.Generic;
using I2.MiniGames;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>The offer pages by banner id, named as SelectBanner opens them.</summary>
	static readonly string[] OfferPages = { "GemsShop", "StarterPack", "GreatPack", "SuperPack", "BestDeal",
		"ComboPack1", "ComboPack2", "ConnectFacebook", "SpecialDeal", "BestValue", "GoldSub" };

	/// <summary>
	/// MenuManager and FixResolutionMenu share one object, and their fields are filled as each
	/// piece of the menu is made, so each reference points at an object made in this method or in
	/// Persistent.
	/// </summary>
	static void BuildMenu()
	{
		Persistent();
		Obj("DetectFistTime").AddComponent<DetectFistTime>();
		Obj("EventFB").AddComponent<EventFB>();
		Transform canvas = UI("Canvas").transform;
		GameObject menu = UI("MenuManager", canvas);
		MenuManager mm = menu.AddComponent<MenuManager>();
		FixResolutionMenu fix = menu.AddComponent<FixResolutionMenu>();
		fix.transBg = Img("bg", canvas).transform;

		// The chained assignment stores the one RectTransform both as fix.transTopBar and as the
		// local top.
		RectTransform top = fix.transTopBar = Rect("TopBar", canvas);
		mm.recCoin1 = Rect("coin1", top);
		mm.recCoin2 = Rect("coin2", top);
		mm.recHeart = Rect("heart", top);
		mm.imgAvt = Img("avatar", top);
		// This sprite is reused as the FB_Controller's default avatar further down, so both show
		// whatever this load returns.
		mm.imgAvt.sprite = Resources.Load<Sprite>("avatar_default");
		mm.txtVersion = Tmp("version", top);
		mm.objNotify = UI("notify", top, false);
		mm.char1 = Character("char1", canvas);
		mm.char2 = Character("char2", canvas);
		mm.char3 = Character("char3", canvas);
		fix.transBtnPlay = Rect("btn_play", canvas);
		fix.transbotPn = Rect("BottomPanel", canvas);
		fix.transLb = Rect("LeaderboardPanel", canvas);
		// Both is made by Persistent under CC_Remote, which is why Persistent has to run before
		// this lookup; the cast holds because UI gave it a RectTransform.
		fix.transBoth = (RectTransform)Host.Find("Both").transform;

		// Settings: sound and music switches, Facebook login, logout (the FB_Controller's) and share.
		Transform settings = Rect("Settings", canvas);
		mm.imgSound = Img("sound_on", settings);
		mm.recBtnSound = Rect("sound_knob", settings);
		mm.txtSound = Tmp("txtSound", settings);
		mm.imgMusic = Img("music_on", settings);
		mm.recBtnMusic = Rect("music_knob", settings);
		mm.txtMusic = Tmp("txtMusic", settings);
		GameObject login = UI("btn_login", settings);
		login.AddComponent<facebookingame>().isInSettingMenu = true;
		mm.btn_login = login;
		// The logout button starts inactive; its click is wired to the FB_Controller's Logout once
		// that controller exists.
		mm.btn_logout = UI("btn_logout", settings, false);
		FB_Controller fb = UI("FB_Controller", settings).AddComponent<FB_Controller>();
		fb.DefaultAvt = mm.imgAvt.sprite;
		fb.listIdFriends = new List<string>();
		fb.listIdchoose = new List<string>();
		// This builds a separate invite panel for this scene, made the same way as the map
		// scene's.
		fb.invitePanel = InvitePanel(canvas);
		mm.btn_logout.AddComponent<Button>().onClick.AddListener(fb.Logout);
		UI("btn_share", settings).AddComponent<facebookingame>();
		mm.objLoginFb = new[] { UI("fb_gift", settings) };
		UI("FBobj", canvas).AddComponent<FBobj>();

		// The rotating offer banners, and the offer pages that they open.
		RectTransform banners = fix.transBanner = Rect("Banners", canvas);
		// The banner, page and id lists each hold 11 entries to match OfferPages; the loop indexes
		// OfferPages by i, so a count above its length would throw.
		mm.lstBanner = new GameObject[11];
		mm.lstTransBanner = new Transform[11];
		mm.lstIdSpecial = new List<int> { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 };
		mm.timeChangeBanner = 3;
		fix.transBannerSale = Rect("BannerSale", canvas);
		mm.txtSalepro = Label("txtSale", fix.transBannerSale);
		GameObject popups = UI("Popups", canvas);
		popups.AddComponent<popupcontroller>();
		for (int i = 0; i < 11; i++)
		{
			// Banner i and page OfferPages[i] share an index: for example, index 7 is the
			// "ConnectFacebook" page, which gets the login button below.
			mm.lstBanner[i] = UI("banner" + i, banners, false);
			GameObject page = UI(OfferPages[i], popups.transform, false);
			page.AddComponent<banner_animation>();
			mm.lstTransBanner[i] = page.transform;
		}
		mm.btnNext = UI("btnNext", popups.transform, false).AddComponent<Button>();
		mm.btnPre = UI("btnPre", popups.transform, false).AddComponent<Button>();
		// lstTransBanner[7] is the ConnectFacebook page.
		UI("loginFb", mm.lstTransBanner[7]).AddComponent<facebookingame>();

		// The gems shop page holds the shop and its tabs, each tab panel with a reward-video button.
		fix.transGemShop = (RectTransform)mm.lstTransBanner[0];
		GameObject shop = UI("Shop", fix.transGemShop);
		tabs_controller tabs = shop.AddComponent<tabs_controller>();
		(mm.shop = shop.AddComponent<Shop>()).tabs = tabs;
		tabs.btn_group = UI("Tabs", shop.transform);
		tabs.PanelGroup = UI("Panels", shop.transform);
		string[] tabNames = { "Gems", "Lives", "Boosts" };
		Transform[] panels = new Transform[3];
		// Tab buttons and panels are paired by index (Gems, Lives, Boosts); each button shows
		// btn_on with btn_off hidden, and every panel starts inactive.
		for (int i = 0; i < 3; i++)
		{
			Transform tab = UI("tab_" + tabNames[i], tabs.btn_group.transform).transform;
			UI("btn_off", tab, false);
			UI("btn_on", tab);
			panels[i] = UI(tabNames[i], tabs.PanelGroup.transform, false).transform;
		}
		// Only the lives button gets a nonzero time (20 minutes); gems and boosts get 0.
		Video("VideoGems", panels[0], "reward_shop", 0);
		Video("VideoLives", panels[1], "reward_liveShop", 20);
		// Of the three shop buttons, only the boosts one has RemoveBtn set.
		Video("VideoBoosts", panels[2], "reward_boost", 0).RemoveBtn = true;

		// The lucky wheel, and the no-coins panel with a video button that hides once watched.
		GameObject wheel = UI("LuckyWheel", canvas);
		wheel.AddComponent<MiniGame_Controller>();
		mm.LukyController = wheel;
		fix.transFreeCoin = (RectTransform)wheel.transform;
		mm.Nocoins = UI("Nocoins", canvas, false);
		// The no-coins panel starts hidden; its video button is the one with WinPop set.
		Video("VideoNocoins", mm.Nocoins.transform, "reward_nocoins", 0).WinPop = true;

		// The skin shops, one a character.
		fix.transBgInFashion = Rect("FashionBg", canvas);
		fix.popupInFashion = Rect("Fashion", canvas);
		// CharId runs 1 to 3, and each skin shop holds its own character skeleton as a child.
		for (int i = 1; i <= 3; i++)
		{
			SkinShop skins = UI("SkinShop" + i, fix.popupInFashion).AddComponent<SkinShop>();
			skins.CharId = i;
			skins.character = Character("skin_char" + i, skins.transform);
		}

		Transform loading = Rect("Loading", canvas);
		mm.txtLoading = Label("txtLoading", loading);
		mm.imgLoadingBar = Img("bar", loading);
		// The loading bar starts empty.
		mm.imgLoadingBar.fillAmount = 0;
		LoadingText dots = UI("dots", loading).AddComponent<LoadingText>();
		dots.showText = "Please wait";
		dots.loadingtext = Tmp("dots_text", dots.transform);

		// The daily missions panel: one item a mission (the spare one hides), and the all-claimed gift.
		RectTransform missions = fix.transMission = Rect("Missions", canvas);
		// The chained assignment makes the mission manager reachable both as mm.missionManager and
		// as the local mission.
		MissionManager mission = mm.missionManager = missions.gameObject.AddComponent<MissionManager>();
		// PopupSuccess is the inactive popup that Persistent made under PAY_Managaer.
		mission.popupSuccess = Host.Find("PopupSuccess");
		// Index 0 holds the locked look and index 1 the open look.
		mission.lstSttItemMission = new[] { Resources.Load<Sprite>("mission_locked"), Resources.Load<Sprite>("mission_open") };
		mission.giftAll = UI("GiftAll", missions, false);
		// There are three mission items; each one's frame Image and Outline sit on the item object
		// itself, and rectFrameBtn is the claim button's transform.
		mission.lstItemMission = new ItemMission[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject go = UI("Item" + i, missions);
			ItemMission item = mission.lstItemMission[i] = go.AddComponent<ItemMission>();
			item.missionManager = mission;
			item.imgFrame = go.AddComponent<Image>();
			item.outLine = go.AddComponent<Outline>();
			item.txtInfor = Label("txtInfor" + i, go.transform);
			item.txtProcess = Label("txtProcess" + i, go.transform);
			item.txtCoin = Label("txtCoin" + i, go.transform);
			item.btnInfor = UI("info" + i, go.transform).AddComponent<Button>();
			item.btnClaim = UI("claim" + i, go.transform).AddComponent<Button>();
			item.btnSuccess = UI("done" + i, go.transform).AddComponent<Button>();
			item.rectFrameBtn = (RectTransform)item.btnClaim.transform;
		}

		// The notify popup starts active at (3, 899), tagged "push".
		GameObject notice = UI("PopupNotify", canvas, true, 3, 899);
		notice.tag = "push";
		notice.AddComponent<banner_animation>();
		PopupNotify popupNotify = notice.AddComponent<PopupNotify>();
		popupNotify.rectMove = (RectTransform)notice.transform;
		popupNotify.txtTitle = Label("title", notice.transform);
		popupNotify.txtDes = Label("des", notice.transform);

		// The two buom objects sit at x -300 and 0, both at y 100.
		for (int i = 0; i < 2; i++)
			UI("buom" + i, canvas, true, -300 + 300 * i, 100).AddComponent<buom>();
	}

	/// <summary>
	/// This is a bare SkeletonGraphic with no data set; the overload in the multi scene also sets a
	/// position and animation names.
	/// </summary>
	static SkeletonGraphic Character(string name, Transform parent)
	{
		return UI(name, parent).AddComponent<SkeletonGraphic>();
	}

	/// <summary>A reward-video button: its cooldown key and minutes, the countdown text, the canvas group.</summary>
	static CC_VideoReward Video(string name, Transform parent, string key, int minutes)
	{
		GameObject go = UI(name, parent);
		// A CanvasGroup is added beside each CC_VideoReward.
		go.AddComponent<CanvasGroup>();
		CC_VideoReward video = go.AddComponent<CC_VideoReward>();
		video.PlayerPrefsName = key;
		video.FreqTime = minutes;
		// The countdown text is named after the button plus "_time" and starts inactive and empty.
		video.CountTimeText = Tmp(name + "_time", go.transform, "", false);
		return video;
	}
}
