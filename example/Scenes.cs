// The scene builders: each makes the objects that a scene's scripts use, wired as the scene would wire them,
// with the names that the code looks up. The persistent managers are in every scene, as in the game.
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// Each scene name is tied to its builder, so "load menu" runs BuildMenu.
	/// </summary>
	public static void Register()
	{
		Host.RegisterScene("menu", BuildMenu);
		Host.RegisterScene("map", BuildMap);
		Host.RegisterScene("game", BuildGame);
		Host.RegisterScene("multi_game", BuildMulti);
	}

	public static GameObject Obj(string name, Transform parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		// Passing false keeps the child's local position, rotation and scale as made, instead of
		// adjusting them to keep its world placement.
		if (parent != null) go.transform.SetParent(parent, false);
		// An object created with active false is deactivated at creation.
		go.SetActive(active);
		return go;
	}

	/// <summary>A UI object (with a RectTransform) at a local position.</summary>
	public static GameObject UI(string name, Transform parent = null, bool active = true, float x = 0, float y = 0)
	{
		GameObject go = Obj(name, parent, active);
		// The casts to RectTransform across the builders rely on this component being present on
		// every UI object.
		go.AddComponent<RectTransform>().anchoredPosition = new Vector2(x, y);
		return go;
	}

	public static RectTransform Rect(string name, Transform parent, bool active = true)
	{
		return (RectTransform)UI(name, parent, active).transform;
	}

	public static Text Label(string name, Transform parent, string text = "", bool active = true)
	{
		Text t = UI(name, parent, active).AddComponent<Text>();
		t.text = text;
		return t;
	}

	public static TextMeshProUGUI Tmp(string name, Transform parent, string text = "", bool active = true)
	{
		TextMeshProUGUI t = UI(name, parent, active).AddComponent<TextMeshProUGUI>();
		t.text = text;
		return t;
	}

	public static Image Img(string name, Transform parent, bool active = true)
	{
		return UI(name, parent, active).AddComponent<Image>();
	}

	public static AudioClip Clip(string name) { return new AudioClip(name); }

	/// <summary>The last level, in every scene.</summary>
	public const int MaxLevel = 200;

	/// <summary>The managers that every scene holds; the copies that a later scene makes destroy themselves.</summary>
	static void Persistent()
	{
		// The level cap is 200 and the life cap is 5.
		game_controller gc = Obj("game_controller").AddComponent<game_controller>();
		gc.maxlevel = MaxLevel;
		gc.CapOfLife = 5;

		Obj("ConfigManager").AddComponent<ConfigManager>();
		Obj("TimerManager").AddComponent<TimerManager>();
		Obj("SetAspectRatio").AddComponent<SetAspectRatio>();

		GameObject sound = Obj("SoundBase");
		sound.AddComponent<AudioSource>();
		// The object carries two AudioSources; only the second is handed to SoundBase as
		// musicSource.
		SoundBase sb = sound.AddComponent<SoundBase>();
		sb.musicSource = sound.AddComponent<AudioSource>();
		sb.Purchasecomplete = Clip("Purchasecomplete"); sb.Error = Clip("Error"); sb.ready = Clip("ready");
		sb.Warning = Clip("Warning"); sb.warninglop = Clip("warninglop"); sb.Vs1 = Clip("Vs1"); sb.VS2 = Clip("VS2");
		sb.Searching = Clip("Searching"); sb.Panda_celeb = Clip("Panda_celeb"); sb.Panda_lose = Clip("Panda_lose");
		sb.win_pop = Clip("win_pop"); sb.gameOver_pop = Clip("gameOver_pop"); sb.click_ok = Clip("click_ok");
		sb.popup = new[] { Clip("popup") };
		sb.Chatsound = new[] { Clip("chat0"), Clip("chat1"), Clip("chat2"), Clip("chat3") };
		sb.musicMenu = Clip("music_menu");
		sb.musicGame = Clip("music_game");

		DailyrewardData daily = Obj("DailyrewardData").AddComponent<DailyrewardData>();
		// Both tasks have the same type, with targets 1 and 3 and rewards 20 and 50.
		daily.lst = new List<Core.DailyTask.DailyReward>
		{
			new Core.DailyTask.DailyReward { Id = 1, Type = ConfigManager.MissionShareFb, Max = 1, GiftReward = 20, Description = "Share the game once" },
			new Core.DailyTask.DailyReward { Id = 2, Type = ConfigManager.MissionShareFb, Max = 3, GiftReward = 50, Description = "Share the game 3 times" },
		};

		GameObject pay = UI("PAY_Managaer");
		PAY_Managaer pm = pay.AddComponent<PAY_Managaer>();
		// This inactive popup is the one that the menu's MissionManager looks up by name.
		pm.PopupSuccess = UI("PopupSuccess", pay.transform, false);
		Result_Pop result = pm.PopupSuccess.AddComponent<Result_Pop>();
		result.winTitle = UI("win", pm.PopupSuccess.transform);
		result.loseTitle = UI("lose", pm.PopupSuccess.transform);
		// There are 14 hidden slots, each with an "amount" label.
		result.slots = new GameObject[14];
		for (int i = 0; i < 14; i++)
		{
			result.slots[i] = UI("slot" + i, pm.PopupSuccess.transform, false);
			Label("amount", result.slots[i].transform);
		}

		GameObject remoteObj = UI("CC_Remote");
		// The CC_Remote object is kept across scene loads.
		Object.DontDestroyOnLoad(remoteObj);
		CC_Remote remote = remoteObj.AddComponent<CC_Remote>();
		remote.version = "1.0";
		remote.Android_GModeMenu = 0;
		remote.Defautl_ShopFreeTime = 30;
		remote.Paid_ShopFreeTime = 60;
		remote.Free_ShopFreeTime = 15;
		remote.Bettax = 10;
		remote.numb_Multi_ShowAd = 3;
		// Four hidden objects; the menu builder looks Both up by name.
		remote.OnlyMulti = UI("OnlyMulti", remoteObj.transform, false);
		remote.OnlyOffline = UI("OnlyOffline", remoteObj.transform, false);
		remote.Both = UI("Both", remoteObj.transform, false);
		remote.PopUpdate = UI("PopUpdate", remoteObj.transform, false);
	}
}
