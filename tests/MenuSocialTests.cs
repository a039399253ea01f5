using System;
using System.Linq;
using Facebook.Unity;
using GameSparks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuSocialTests : GameTest
{
	static MenuManager MM { get { return MenuManager.instance; } }
	static string GemsSlot { get { return PAY_Managaer.instance.PopupSuccess.GetComponent<Result_Pop>().slots[2].GetComponentInChildren<Text>().text; } }

	static void Login()
	{
		Do("fbuser 1001");
		Do("tap btn_login facebookingame.setInit");
		Host.Frame();
	}

	[Fact]
	public void AnalyticsEventsAreLogged()
	{
		Load("menu");
		Do("tap EventFB EventFB.LogEvent menu_open");
		Do("tap game_controller game_controller.LogEventString shop_open");
		Do("tap game_controller game_controller.LogEventInt level 12");
		Assert.Equal(new[] { "menu_open", "shop_open", "level 12" }, CC_Interface.Current.Events);
	}

	[Fact]
	public void AWatchedVideoStartsTheCountdownAndTheButtonIsReadyAgainAfterFreqTime()
	{
		Load("menu");
		Do("tap MenuManager MenuManager.SelectBanner 0");
		CC_VideoReward video = Get<CC_VideoReward>("VideoGems");
		CanvasGroup group = video.GetComponent<CanvasGroup>();
		Assert.True(group.interactable);
		Assert.False(video.CountTimeText.gameObject.activeSelf);
		Do("tap VideoGems CC_VideoReward.Showvideo 3");
		Assert.Equal("video 3", CC_Interface.Current.Events.Last());
		Assert.False(group.interactable);
		Assert.Equal(0.5f, group.alpha);
		Assert.InRange((DateTime.Parse(PlayerPrefs.GetString("reward_shop")) - DateTime.Now).TotalMinutes, 29.9, 30);
		Host.Run(1);
		Assert.StartsWith("00:29:5", video.CountTimeText.text);
		for (int i = 0; i < 29; i++) Host.Frame(60);
		Assert.False(group.interactable);
		Assert.StartsWith("00:00:", video.CountTimeText.text);
		Host.Frame(60);
		Host.Frame(60);
		Assert.True(group.interactable);
		Assert.Equal(1, group.alpha);
		Assert.False(video.CountTimeText.gameObject.activeSelf);
	}

	[Theory]
	[InlineData(0, 0, "reward_shop", 30)]
	[InlineData(1, 0, "reward_shop", 60)]
	[InlineData(2, 0, "reward_shop", 15)]
	[InlineData(1, 1, "reward_liveShop", 20)]
	public void TheCooldownFollowsTheUserGroup(int user, int tab, string key, int minutes)
	{
		PlayerPrefs.SetInt("UserId", user);
		Load("menu");
		Do("tap MenuManager MenuManager.SelectBanner 0");
		Do("tap Shop tabs_controller.changTab " + tab);
		CC_VideoReward.Current.Showvideo(1);
		Assert.InRange((DateTime.Parse(PlayerPrefs.GetString(key)) - DateTime.Now).TotalMinutes, minutes - 0.1, minutes);
	}

	[Fact]
	public void TheHiddenVariantWaitsUnseenAndTheWinPopButtonHidesWithoutACooldown()
	{
		Load("menu");
		Do("tap MenuManager MenuManager.PaytoLukyWheel");
		string seeded = PlayerPrefs.GetString("reward_nocoins");
		Do("tap VideoNocoins CC_VideoReward.Showvideo 2");
		Assert.False(Active("VideoNocoins"));
		Assert.Equal(seeded, PlayerPrefs.GetString("reward_nocoins"));

		Do("tap MenuManager MenuManager.SelectBanner 0");
		Do("tap Shop tabs_controller.changTab 2");
		CC_VideoReward video = Get<CC_VideoReward>("VideoBoosts");
		CanvasGroup group = video.GetComponent<CanvasGroup>();
		Do("tap VideoBoosts CC_VideoReward.Showvideo 1");
		Assert.Equal(0, group.alpha);
		Assert.False(group.interactable);
		Host.Run(1);
		Assert.False(video.CountTimeText.gameObject.activeSelf);
		PlayerPrefs.SetString("reward_boost", DateTime.Now.AddSeconds(-1).ToString());
		Do("focus");
		Assert.Equal(1, group.alpha);
		Assert.True(group.interactable);
	}

	[Fact]
	public void LoginGivesGemsPostsScoresShowsTheAvatarAndClosesTheConnectPage()
	{
		Load("menu");
		Do("tap MenuManager MenuManager.SelectBanner 7");
		Do("fbuser 1001");
		Do("tap loginFb facebookingame.setInit");
		Host.Frame();
		Assert.Equal(450, GC.Gems);
		Assert.True(Active("PopupSuccess"));
		Assert.Equal("x400", GemsSlot);
		Assert.Equal("Purchasecomplete", SoundBase.Instance.GetComponent<AudioSource>().lastPlayed.name);
		Assert.Equal(new[] { "SUBMIT_SCORE", "SUBMIT_STAR", "SUBMIT_LEVEL" }, Backend.Events.Select(e => e.EventKey));
		Assert.Equal("me/picture?width=128&height=128", FB_Controller.saveAvatar.name);
		Assert.False(Active("btn_login"));
		Assert.True(Active("btn_logout"));
		Assert.False(Active("fb_gift"));
		Assert.False(Active("ConnectFacebook"));
		Assert.False(Active("btnNext"));
		Assert.False(Find("loginFb").activeSelf);
		Assert.DoesNotContain(7, MM.lstIdSpecial);
	}

	[Fact]
	public void TheMenuShowsTheFacebookPictureAfterALoginAndWhenOpenedAgain()
	{
		Load("menu");
		Login();
		Assert.Equal("me/picture?width=128&height=128", MM.imgAvt.overrideSprite.name);
		Load("menu");
		Host.Run(0.5f);
		Assert.Equal("me/picture?width=128&height=128", MM.imgAvt.overrideSprite.name);
	}

	[Fact]
	public void FBobjHidesOnceConnectedUntilALogout()
	{
		PlayerPrefs.SetInt("flagFB", 1);
		Load("menu");
		Assert.False(Active("FBobj"));
		PlayerPrefs.SetInt("FBlogout", 1);
		Load("menu");
		Assert.True(Active("FBobj"));
	}

	[Fact]
	public void The400GemsComeOnlyOnceAcrossLogoutAndLogin()
	{
		Load("menu");
		Login();
		Assert.Equal(450, GC.Gems);
		Find("btn_logout").GetComponent<Button>().onClick.Invoke();
		Assert.False(FB.IsLoggedIn);
		Assert.True(Active("btn_login"));
		Assert.Equal(1, PlayerPrefs.GetInt("FBlogout"));
		Do("tap btn_login facebookingame.setInit");
		Host.Frame();
		Assert.True(FB.IsLoggedIn);
		Assert.Equal(450, GC.Gems);
		Assert.Equal(0, PlayerPrefs.GetInt("FBlogout"));
	}

	[Fact]
	public void ACancelledLoginChangesNothing()
	{
		Load("menu");
		Do("tap btn_login facebookingame.setInit");
		Host.Frame();
		Assert.False(FB.IsLoggedIn);
		Assert.Equal(50, GC.Gems);
		Assert.False(PlayerPrefs.HasKey("flagFB"));
		Assert.False(Active("PopupSuccess"));
		Assert.True(Active("btn_login"));
		Assert.Empty(Backend.Events);
	}

	[Fact]
	public void AFailedBackendConnectIsTriedAtMostFiveTimes()
	{
		Load("menu");
		Backend.HostOffline = true;
		Login();
		Assert.Equal(5, Backend.Connects);
		Assert.Empty(Backend.Events);
		Find("btn_logout").GetComponent<Button>().onClick.Invoke();
		Do("tap btn_login facebookingame.setInit");
		Host.Frame();
		Assert.Equal(6, Backend.Connects);
	}

	[Fact]
	public void SharesCountTowardTheShareMissionsWithANotice()
	{
		Load("menu");
		Login();
		Do("tap btn_share facebookingame.shareGame");
		Assert.Equal(1, ConfigManager.instance.TimesShareFb);
		Assert.Equal(1, PlayerPrefs.GetInt("DailyReward_1_IsReveal"));
		Assert.Equal(0, PlayerPrefs.GetInt("DailyReward_2_IsReveal"));
		PopupNotify notice = Get<PopupNotify>("PopupNotify");
		Host.Run(0.7f);
		Assert.Equal("DAILY MISSION COMPLETED", notice.txtTitle.text);
		Assert.Equal(new Vector2(3, 536), notice.rectMove.anchoredPosition);
		Host.Run(4.5f);
		Assert.Equal(new Vector2(3, 899), notice.rectMove.anchoredPosition);

		Do("tap btn_share facebookingame.shareGame");
		Do("tap MenuManager MenuManager.CheckNotify");
		Assert.Equal("2/3", MM.missionManager.lstItemMission[1].txtProcess.text);
		Do("tap btn_share facebookingame.shareGame");
		Assert.Equal(1, PlayerPrefs.GetInt("DailyReward_2_IsReveal"));
	}

	[Fact]
	public void ASharePromptsALoginFirstAndACancelledShareDoesNotCount()
	{
		Load("menu");
		Do("fbuser 1001");
		Do("tap btn_share facebookingame.shareGame");
		Host.Frame();
		Assert.True(FB.IsLoggedIn);
		Assert.Equal(0, ConfigManager.instance.TimesShareFb);
		FB.HostCancel = true;
		Do("tap btn_share facebookingame.shareGame");
		Assert.Equal(0, ConfigManager.instance.TimesShareFb);
	}

	[Fact]
	public void AnOpenMissionIsClaimedAndAllClaimedShowsTheGift()
	{
		PlayerPrefs.SetInt("NEWDAY", DateTime.Now.DayOfYear);
		PlayerPrefs.SetInt("DailyReward_1_IsReveal", 1);
		Load("menu");
		Host.Run(0.6f);
		ItemMission[] items = MM.missionManager.lstItemMission;
		Assert.True(items[0].btnClaim.gameObject.activeSelf);
		Assert.Equal("mission_open", items[0].imgFrame.overrideSprite.name);
		Assert.True(items[1].btnInfor.gameObject.activeSelf);
		Assert.Equal("mission_locked", items[1].imgFrame.overrideSprite.name);
		Assert.Equal("0/3", items[1].txtProcess.text);
		Assert.False(items[2].gameObject.activeSelf);
		Assert.True(Active("notify"));

		Do("tap Item0 ItemMission.OnClaim");
		Assert.Equal(70, GC.Gems);
		Assert.Equal(1, PlayerPrefs.GetInt("DailyReward_1_IsClaim"));
		Assert.Equal("x20", GemsSlot);
		Assert.Equal(1, PlayerPrefs.GetInt("CountGifted_Mission"));
		Assert.True(items[0].btnSuccess.gameObject.activeSelf);
		Assert.False(Active("GiftAll"));

		ConfigManager.instance.TimesShareFb = 3;
		ConfigManager.instance.CheckMissionShareFB();
		Do("tap MenuManager MenuManager.CheckNotify");
		Assert.True(items[1].btnClaim.gameObject.activeSelf);
		Do("tap Item1 ItemMission.OnClaim");
		Assert.Equal(120, GC.Gems);
		Assert.True(Active("GiftAll"));
	}

	[Fact]
	public void AClaimIsKeptAndNotOfferedAgain()
	{
		PlayerPrefs.SetInt("NEWDAY", DateTime.Now.DayOfYear);
		PlayerPrefs.SetInt("DailyReward_1_IsReveal", 1);
		Load("menu");
		Host.Run(0.6f);
		Do("tap Item0 ItemMission.OnClaim");
		Load("menu");
		Host.Run(0.6f);
		ItemMission item = MM.missionManager.lstItemMission[0];
		Assert.True(item.btnSuccess.gameObject.activeSelf);
		Assert.False(item.btnClaim.gameObject.activeSelf);
		Assert.False(Active("notify"));
		Assert.Equal(70, GC.Gems);
		Assert.Equal(1, PlayerPrefs.GetInt("CountGifted_Mission"));
	}
}
