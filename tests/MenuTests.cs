using System;
using System.Collections.Generic;
using System.Linq;
using GameSparks;
using Spine.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	static MenuManager MM { get { return MenuManager.instance; } }

	[Fact]
	public void RateGroupAndStoreLinksOpen()
	{
		Load("menu");
		Do("tap MenuManager MenuManager.Rate");
		Do("tap MenuManager MenuManager.JoinGroup");
		Host.Run(1.1f);
		Do("tap game_controller game_controller.OpenURL");
		string store = "https://play.google.com/store/apps/details?id=com.example.bubble";
		Assert.Equal(new[] { store, "fb://group/100000000000001", "https://www.facebook.com/groups/100000000000001", store },
			Application.OpenedURLs);
	}

	[Theory]
	[InlineData("menu", "MenuManager MenuManager", "100000000000001")]
	[InlineData("map", "FB_Controller FB_Controller", "YOUR_GROUP_ID")]
	[InlineData("multi_game", "multi_controller multi_controller", "000000000000000")]
	public void NoGroupWebPageWhenTheFacebookAppTakesTheFocus(string scene, string tap, string group)
	{
		Load(scene);
		Do("tap " + tap + ".JoinGroup");
		Host.Frame();
		Host.Focus(false);
		Host.Run(1.1f);
		Assert.Equal(new[] { "fb://group/" + group }, Application.OpenedURLs);
	}

	[Fact]
	public void AnOlderAppGetsTheUpdatePopupAndTheMenuModeShowsItsButtons()
	{
		Application.version = "1.9";
		Load("menu");
		Do("set CC_Remote CC_Remote.version 1.10");
		Host.Run(0.3f);
		Assert.True(Active("PopUpdate"));
		Assert.True(Active("Both"));
		Assert.False(Active("OnlyMulti"));
	}

	[Theory]
	[InlineData("1.10", "1.9")]
	[InlineData("1.2", "1.2")]
	[InlineData("1.2", "1.1-beta")]
	public void NoUpdatePopupForAnEqualOrNewerVersion(string app, string remote)
	{
		Application.version = app;
		Load("menu");
		CC_Remote.current.version = remote;
		Host.Run(0.3f);
		Assert.False(Active("PopUpdate"));
		Assert.True(Active("Both"));
	}

	[Theory]
	[InlineData(0, "Both")]
	[InlineData(1, "OnlyOffline")]
	[InlineData(-1, "OnlyMulti")]
	[InlineData(2, null)]
	public void EachMenuModeShowsItsButtons(int mode, string shown)
	{
		Load("menu");
		CC_Remote.current.Android_GModeMenu = mode;
		Host.Run(0.3f);
		foreach (string name in new[] { "Both", "OnlyOffline", "OnlyMulti" })
			Assert.Equal(name == shown, Active(name));
	}

	[Fact]
	public void MenuStartShowsTheSwitchesCostumesAndVersion()
	{
		PlayerPrefs.SetInt("Music", -1);
		Load("menu");
		Assert.True(GC.sound);
		Assert.True(Active("sound_on"));
		Assert.Equal("On", Get<TextMeshProUGUI>("txtSound").text);
		Assert.Equal(new Vector2(70, -0.4f), MM.recBtnSound.anchoredPosition);
		Assert.False(GC.music);
		Assert.False(Active("music_on"));
		Assert.Equal("Off", Get<TextMeshProUGUI>("txtMusic").text);
		Assert.Equal(new Vector2(-77, -0.4f), MM.recBtnMusic.anchoredPosition);
		Assert.False(SoundBase.Instance.musicSource.isPlaying);
		int[] costumes = { 6, 11, 5 };
		for (int i = 0; i < 3; i++)
		{
			string skin = Get<SkeletonGraphic>("char" + (i + 1)).Skeleton.Skin;
			Assert.InRange(int.Parse(skin.Replace("costumes_", "")), 0, costumes[i] - 1);
		}
		Assert.Equal("1.0", MM.txtVersion.text);
		Assert.Equal(Vector2.zero, MM.recCoin1.anchoredPosition);

		PlayerPrefs.SetInt("Music", 0);
		Load("menu");
		Assert.True(SoundBase.Instance.musicSource.isPlaying);
		Assert.Equal("music_menu", SoundBase.Instance.musicSource.clip.name);
	}

	[Fact]
	public void ANewDayResetsTheDailyMissionsAndTheSameDayKeepsThem()
	{
		PlayerPrefs.SetInt("NEWDAY", DateTime.Now.DayOfYear % 365 + 1);
		PlayerPrefs.SetInt("DailyReward_1_IsReveal", 1);
		PlayerPrefs.SetInt("TimesShareFb", 2);
		PlayerPrefs.SetFloat("timeCountMission", 500);
		Load("menu");
		Assert.False(PlayerPrefs.HasKey("DailyReward_1_IsReveal"));
		Assert.Equal(0, DailyrewardData.instance.lst[0].IsReveal);
		Assert.Equal(0, ConfigManager.instance.TimesShareFb);
		Assert.True(TimerManager.instance.countTime < 1);
		Assert.Equal(DateTime.Now.DayOfYear, PlayerPrefs.GetInt("NEWDAY"));

		PlayerPrefs.SetInt("DailyReward_1_IsReveal", 1);
		PlayerPrefs.SetInt("TimesShareFb", 2);
		Load("menu");
		Assert.Equal(1, PlayerPrefs.GetInt("DailyReward_1_IsReveal"));
		Assert.Equal(2, ConfigManager.instance.TimesShareFb);
	}

	[Fact]
	public void TallScreensMoveTheCoinAndHeartAnchors()
	{
		Host.SetScreen(1080, 2340);
		Load("menu");
		Assert.Equal(new Vector2(-175, -136), MM.recCoin1.anchoredPosition);
		Assert.Equal(new Vector2(198, -88), MM.recCoin2.anchoredPosition);
		Assert.Equal(new Vector2(-198, -88), MM.recHeart.anchoredPosition);
	}

	[Fact]
	public void SoundAndMusicToggle()
	{
		Load("menu");
		Do("tap MenuManager MenuManager.SetSound");
		Assert.False(GC.sound);
		Assert.False(Active("sound_on"));
		Assert.Equal(new Vector2(-77, -0.4f), MM.recBtnSound.anchoredPosition);
		Assert.Equal(-1, PlayerPrefs.GetInt("Sound"));
		Do("tap MenuManager MenuManager.SetSound");
		Assert.True(GC.sound);
		Assert.Equal("On", MM.txtSound.text);

		Do("tap MenuManager MenuManager.SetMusic");
		Assert.False(GC.music);
		Assert.False(SoundBase.Instance.musicSource.isPlaying);
		Assert.Equal(-1, PlayerPrefs.GetInt("Music"));
		Do("tap MenuManager MenuManager.SetMusic");
		Assert.True(GC.music);
		Assert.True(SoundBase.Instance.musicSource.isPlaying);
		Assert.Equal(new Vector2(70, -0.4f), MM.recBtnMusic.anchoredPosition);
	}

	[Fact]
	public void BoughtPacksLeaveTheRotationAndAnOpenMissionShowsTheBadge()
	{
		foreach (string pack in new[] { "special_0", "special_1", "special_2", "best_combo", "flagFB" })
			PlayerPrefs.SetInt(pack, 1);
		PlayerPrefs.SetInt("NEWDAY", DateTime.Now.DayOfYear);
		PlayerPrefs.SetInt("DailyReward_2_IsReveal", 1);
		Load("menu");
		Assert.Equal(new List<int> { 0, 4, 6, 8, 9, 10 }, MM.lstIdSpecial);
		Assert.False(Active("notify"));
		Host.Run(0.6f);
		Assert.True(Active("notify"));
		Assert.True(Active("banner0"));
		Host.Run(3);
		Assert.False(Active("banner0"));
		Assert.True(Active("banner4"));
		Host.Run(3);
		Assert.True(Active("banner6"));
	}

	[Fact]
	public void OfferPagesOpenByIdAndTheArrowsSkipABoughtPack()
	{
		Load("menu");
		Do("tap MenuManager MenuManager.SelectBanner 0");
		Assert.True(Active("GemsShop"));
		Assert.True(Active("Gems"));
		Assert.False(MM.btnPre.interactable);
		Assert.True(MM.btnNext.interactable);
		PlayerPrefs.SetInt("special_0", 1);
		Do("tap MenuManager MenuManager.NextBanner");
		Assert.False(Active("GemsShop"));
		Assert.False(Active("StarterPack"));
		Assert.True(Active("GreatPack"));
		Assert.True(MM.btnPre.interactable);
		Host.Run(0.4f);
		Do("tap MenuManager MenuManager.PreBanner");
		Assert.True(Active("GemsShop"));
		Do("tap MenuManager MenuManager.SelectBanner 10");
		Assert.True(Active("GoldSub"));
		Assert.False(MM.btnNext.interactable);
		Assert.True(MM.btnPre.interactable);
	}

	[Fact]
	public void NextAndPreviousSkipEachBoughtPackAndADoubleTapMovesOnce()
	{
		Load("menu");
		foreach (var (key, id) in new[] { ("special_0", 1), ("special_1", 2), ("special_2", 3), ("best_combo", 5), ("flagFB", 7) })
		{
			PlayerPrefs.SetInt(key, 1);
			MM.SelectBanner(id - 1);
			Host.Run(0.4f);
			MM.NextBanner();
			Assert.Equal(id + 1, MM.idOpenSpecial);
			Host.Run(0.4f);
			MM.PreBanner();
			Assert.Equal(id - 1, MM.idOpenSpecial);
			PlayerPrefs.DeleteKey(key);
		}
		Host.Run(0.4f);
		MM.NextBanner();
		MM.NextBanner();
		Assert.Equal(7, MM.idOpenSpecial);
		Assert.True(MM.lstTransBanner[7].GetSiblingIndex() > MM.lstTransBanner[6].GetSiblingIndex());
	}

	[Fact]
	public void LoadingShowsProgressUpToTheCapThenTheSceneChanges()
	{
		Load("menu");
		Do("tap MenuManager MenuManager.LoadSceneMap");
		List<string> shown = new List<string>();
		Text text = MM.txtLoading;
		Image bar = MM.imgLoadingBar;
		for (int i = 0; i < 10 && Host.SceneName == "menu"; i++)
		{
			Host.Frame();
			shown.Add(text.text);
		}
		Assert.Equal("map", Host.SceneName);
		int cap = ConfigManager.instance.rdLoadingScene;
		Assert.InRange(cap, 30, 79);
		Assert.Equal("Loading 0%", shown[0]);
		Assert.Equal("Loading " + cap + "%", shown.Last());
		Assert.All(shown, s => Assert.InRange(int.Parse(s.Split(' ')[1].TrimEnd('%')), 0, cap));
		Assert.True(bar.fillAmount < cap / 100f);

		Load("menu");
		Do("tap MenuManager MenuManager.loadMutigame");
		for (int i = 0; i < 10 && Host.SceneName == "menu"; i++) Host.Frame();
		Assert.Equal("multi_game", Host.SceneName);
	}

	[Fact]
	public void PaidWheelRoundCosts250GemsElseTheNoCoinsPanel()
	{
		Load("menu");
		GC.Gems = 300;
		Do("tap MenuManager MenuManager.PaytoLukyWheel");
		Assert.Equal(50, GC.Gems);
		Assert.Equal(1, Get<I2.MiniGames.MiniGame_Controller>("LuckyWheel").PaidRounds);
		Assert.False(Active("Nocoins"));
		Do("tap MenuManager MenuManager.PaytoLukyWheel");
		Assert.Equal(50, GC.Gems);
		Assert.Equal(1, Get<I2.MiniGames.MiniGame_Controller>("LuckyWheel").PaidRounds);
		Assert.True(Active("Nocoins"));
		Assert.Equal("Error", SoundBase.Instance.GetComponent<AudioSource>().lastPlayed.name);
	}

	[Fact]
	public void ASkinShopShowsTheMenuCharactersCostumeAndAnOwnedOneBecomesThePlayers()
	{
		for (int i = 0; i < 6; i++) PlayerPrefs.SetInt("Skin_1:" + i, 1);
		Load("menu");
		string skin = MM.char1.Skeleton.Skin;
		Do("tap MenuManager MenuManager.SetSkinSelect1 SkinShop1");
		Assert.Equal(skin, Get<SkinShop>("SkinShop1").character.Skeleton.Skin);
		Assert.Equal(1, GC.CharId);
		Assert.Equal(skin, "costumes_" + GC.SkinId);
		Do("tap MenuManager MenuManager.SetSkinSelect3 SkinShop3");
		Assert.Equal(MM.char3.Skeleton.Skin, Get<SkinShop>("SkinShop3").character.Skeleton.Skin);
		Assert.Equal(1, GC.CharId);
	}

	[Fact]
	public void TestScoresArePostedToTheBackend()
	{
		Load("menu");
		Do("tap MenuManager MenuManager.PostTest");
		Assert.Equal(7, Backend.Events.Count);
		Assert.All(Backend.Events, e => Assert.Equal("HSWC", e.EventKey));
		Assert.Equal(2, Backend.Events[6].Attributes.Count);
		Assert.Equal(500L, Backend.Events[6].Attributes["SCORE"]);
		Assert.Equal("US", Backend.Events[6].Attributes["COUNTRY"]);
	}

	[Theory]
	[InlineData(1440, 1.35f, 0.1f, 263, 0, -158)]
	[InlineData(1600, 1.35f, 0.1f, 263, -9, -193)]
	[InlineData(1728, 1.15f, 0, 273, 0, 0)]
	[InlineData(1800, 1.15f, 0, 273, 0, 0)]
	[InlineData(1920, 1, 0, 0, 0, 0)]
	public void MenuLayoutForEachScreenShape(int height, float bgX, float saleX, float saleY, float playX, float playY)
	{
		Host.SetScreen(1080, height);
		Load("menu");
		FixResolutionMenu fix = Get<FixResolutionMenu>("MenuManager");
		Assert.Equal(new Vector3(bgX, bgX == 1 ? 1 : 1.1f, 1), fix.transBg.localScale);
		Assert.Equal(new Vector2(saleX, saleY), fix.transBannerSale.anchoredPosition);
		Assert.Equal(new Vector2(playX, playY), fix.transBtnPlay.anchoredPosition);
	}

	[Fact]
	public void LoadingDotsTabsBannerSoundAndButterflies()
	{
		Load("menu");
		TextMeshProUGUI dots = Get<TextMeshProUGUI>("dots_text");
		string[] expected = { "Please wait", "Please wait.", "Please wait..", "Please wait...", "Please wait" };
		foreach (string e in expected)
		{
			Host.Run(0.5f);
			Assert.Equal(e, dots.text);
		}

		AudioSource sfx = SoundBase.Instance.GetComponent<AudioSource>();
		Assert.Null(sfx.lastPlayed);
		Do("tap MenuManager MenuManager.SelectBanner 0");
		Host.Frame();
		Assert.Equal("popup", sfx.lastPlayed.name);
		Do("tap Shop tabs_controller.changTab 2");
		Assert.True(Active("Boosts"));
		Assert.False(Active("Gems"));
		Assert.True(Find("tab_Boosts").transform.Find("btn_off").gameObject.activeSelf);
		Assert.True(Find("tab_Gems").transform.Find("btn_on").gameObject.activeSelf);
		Do("tap Shop tabs_controller.changTab -1");
		Host.Run(0.5f);
		Assert.False(Active("Boosts"));
		Do("tap GemsShop banner_animation.hideBaner");
		Assert.False(Active("GemsShop"));

		Transform buom = Find("buom0").transform;
		float x = buom.localPosition.x;
		Host.Frame();
		Assert.True(buom.localPosition.x > x);
		buom.localPosition = new Vector3(499.9f, 0, 0);
		Host.Frame();
		Assert.Equal(-500, buom.localPosition.x);
		Assert.InRange(buom.localPosition.y, -200, 300);
	}
}
