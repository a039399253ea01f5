/*
 * Drives the map scene through host commands: "fbuser" sets a Facebook user, "graph" supplies a
 * Graph API reply, "board" adds a backend leaderboard entry, and Tap calls FB_Controller methods.
 * The tests check sharing and its daily gift, panel layouts for each screen shape, login and
 * logout (invites, avatar, leaderboard, the one-off login gems), invite rewards, friend markers
 * placed by level, syncing with a higher or lower server level, and gates. Markers are found by
 * their picture sprite name and placed by the page that follows them in content.
 */
using System.Linq;
using Facebook.Unity;
using GameSparks;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MapTests : GameTest
{
	/// <summary>
	/// A reply listing one invitable friend, id f1, named Ann.
	/// </summary>
	const string Friends = "graph me/invitable_friends {\"data\":[{\"id\":\"f1\",\"name\":\"Ann\",\"picture\":{\"data\":{\"url\":\"http://pic/f1\"}}}]}";

	public MapTests()
	{
		// Static fields are shared by every test in the process, so each test here starts them
		// from 0 and null.
		FB_Controller.CountInvite = 0;
		FB_Controller.saveAvatar = null;
	}

	static void Tap(string method) { Do("tap FB_Controller FB_Controller." + method); }
	/// <summary>
	/// The frame after setInit lets what setInit started finish before the asserts.
	/// </summary>
	static void Login() { Do("fbuser me"); Tap("setInit"); Host.Frame(); }
	static FB_Controller Fb { get { return Get<FB_Controller>("FB_Controller"); } }
	static MapFace Face { get { return Get<MapFace>("MapFace"); } }
	static Transform Content { get { return Find("content").transform; } }
	static string Level(Transform marker) { return marker.GetComponentInChildren<Text>().text; }
	static string Picture(Transform marker) { return marker.GetComponentInChildren<Image>().sprite.name; }
	static Transform Page(int n) { return Find("map_empty (" + n + ")").transform; }
	/// <summary>
	/// The sibling right after t; a marker placed for a level comes just before that level's page.
	/// </summary>
	static Transform Next(Transform t) { return Content.GetChild(t.GetSiblingIndex() + 1); }

	/// <summary>The friend's marker that shows the friend's picture.</summary>
	static Transform Marker(string id)
	{
		foreach (Transform t in Content)
			if (t.name == "friend(Clone)" && Picture(t) == id + "/picture?width=50&height=50") return t;
		return null;
	}

	[Fact]
	public void SharingFromTheMapCountsTheShareAndGivesTheDailyGiftOnce()
	{
		Load("map");
		Login();
		int gems = GC.Gems;
		// The first share of the day counts, reveals daily slot 0 and pays 20 gems, shown as x20
		// in the popup. A second share still counts but pays nothing more that day.
		Tap("shareGame");
		Assert.Equal(1, ConfigManager.instance.TimesShareFb);
		Assert.Equal(1, DailyrewardData.instance.lst[0].IsReveal);
		Assert.Equal(gems + 20, GC.Gems);
		Assert.Equal("x20", PAY_Managaer.instance.PopupSuccess.GetComponent<Result_Pop>().slots[2].GetComponentInChildren<Text>().text);
		Tap("shareGame");
		Assert.Equal(2, ConfigManager.instance.TimesShareFb);
		Assert.Equal(gems + 20, GC.Gems);
	}

	[Fact]
	public void ShareLogsInFirstCountsNoCancelledShareAndGivesTheGiftAgainNextDay()
	{
		Load("map");
		Do("fbuser me");
		// Sharing while logged out logs in first (done after one frame) and counts nothing. A
		// cancelled share counts nothing either.
		Tap("shareGame");
		Host.Frame();
		Assert.True(FB.IsLoggedIn);
		Assert.Equal(0, ConfigManager.instance.TimesShareFb);
		FB.HostCancel = true;
		Tap("shareGame");
		Assert.Equal(0, ConfigManager.instance.TimesShareFb);
		FB.HostCancel = false;
		// Moving DayShareGift back to yesterday lets the next share pay its 20 gems again.
		PlayerPrefs.SetInt("DayShareGift", UnbiasedTime.Instance.Now().DayOfYear - 1);
		int gems = GC.Gems;
		Tap("shareGame");
		Assert.Equal(gems + 20, GC.Gems);
	}

	[Fact]
	public void MapPanelsShrinkOnA4To3Screen()
	{
		// 1536 × 2048 is a 0.75 width-to-height screen, so the mission, button and shop panels
		// shrink and the groups move.
		Host.SetScreen(1536, 2048);
		Load("map");
		Assert.Equal(new Vector3(0.8f, 0.8f, 1), Find("mission").transform.localScale);
		Assert.Equal(new Vector3(0.85f, 0.85f, 1), Find("btnGroup").transform.localScale);
		Assert.Equal(new Vector2(-192, -266), ((RectTransform)Find("btnGroup").transform).anchoredPosition);
		Assert.Equal(new Vector2(135, -286), ((RectTransform)Find("pnGroup").transform).anchoredPosition);
		Assert.Equal(new Vector2(0, -127), ((RectTransform)Find("gemShop").transform).anchoredPosition);
	}

	/// <summary>
	/// 1280/1920 ≈ 0.667 shrinks all three panels; 1200/1920 = 0.625 keeps the buttons at 1;
	/// 1080/1920 = 0.5625 keeps the authored layout.
	/// </summary>
	[Theory]
	[InlineData(1280, 1920, 0.9f, 0.9f, 0.75f)]
	[InlineData(1200, 1920, 0.9f, 1f, 0.85f)]
	[InlineData(1080, 1920, 1f, 1f, 1f)]
	public void OtherShapesScaleTheirPanelsOrKeepTheAuthoredLayout(int w, int h, float mission, float buttons, float shop)
	{
		Host.SetScreen(w, h);
		Load("map");
		Assert.Equal(mission, Find("mission").transform.localScale.x);
		Assert.Equal(buttons, Find("btnGroup").transform.localScale.x);
		Assert.Equal(shop, Find("gemShop").transform.localScale.x);
	}

	[Fact]
	public void LoginFillsInvitesAvatarAndLeaderboardAndLogoutRestoresTheMap()
	{
		Load("map");
		Do(Friends);
		Do("board Ann f1 30");
		Login();
		// The invite list row is named by friend id. The leaderboard panel is filled but stays
		// hidden.
		Transform row = Find("list").transform.GetChild(0);
		Assert.Equal("f1", row.name);
		Assert.Equal("Ann", row.GetComponentInChildren<Text>().text);
		Assert.Equal("me/picture?width=128&height=128", Face.avatar.sprite.name);
		Assert.True(Find("btn_logout").activeSelf);
		Assert.False(Find("btn_login").activeSelf);
		Assert.False(Find("pnLeaderboard").activeSelf);
		Assert.Equal("Ann", Get<Leaderboard>("pnLeaderboard").txtName[0].text);
		Assert.Equal("30", Get<Leaderboard>("pnLeaderboard").txtLevel[0].text);
		// 50 starting gems plus 400 paid at login.
		Assert.Equal(450, GC.Gems);

		// Logout writes FBlogout = 1 and puts the default avatar on both the face and the static
		// saved avatar.
		Tap("Logout");
		Assert.False(FB.IsLoggedIn);
		Assert.Equal(1, PlayerPrefs.GetInt("FBlogout"));
		Assert.True(Find("btn_login").activeSelf);
		Assert.Equal("avatar_default", Face.avatar.sprite.name);
		Assert.Equal("avatar_default", FB_Controller.saveAvatar.name);
	}

	[Fact]
	public void AMapOpenedWhileLoggedInFillsInWithoutAGiftOrReload()
	{
		Load("map");
		Do("board Ann f1 30");
		Login();
		// Reloading while logged in: the MapFace survives the next frame, so there is no second
		// reload, and the gems stay at 450, so there is no second gift.
		Load("map");
		MapFace face = Face;
		Host.Run(1);
		Assert.True(face != null);
		Assert.True(Find("btn_logout").activeSelf);
		Assert.False(Find("btn_login").activeSelf);
		Assert.Equal("me/picture?width=128&height=128", Face.avatar.sprite.name);
		Assert.Equal("30", Level(Marker("f1")));
		Assert.Equal("Ann", Get<Leaderboard>("pnLeaderboard").txtName[0].text);
		Assert.Equal(450, GC.Gems);
	}

	[Fact]
	public void CancelledLoginKeepsTheLoginButtonAndALaterLoginPaysOnce()
	{
		Load("map");
		// setInit with no fbuser is a cancelled login: the login button stays and the gems stay at
		// 50.
		Tap("setInit");
		Host.Frame();
		Assert.True(Find("btn_login").activeSelf);
		Assert.False(Find("btn_logout").activeSelf);
		Assert.Equal(50, GC.Gems);
		Login();
		Tap("Logout");
		Tap("setInit");
		Host.Frame();
		// A second login after a logout still leaves 450, so the login reward is paid once.
		Assert.Equal(450, GC.Gems);
		Assert.True(Find("btn_logout").activeSelf);
	}

	[Fact]
	public void ASentInviteGives200Gems()
	{
		Load("map");
		Do(Friends);
		Login();
		int gems = GC.Gems;
		Tap("Sentquestest");
		// Each sent invite pays 200 gems.
		Assert.Equal(gems + 200, GC.Gems);
	}

	[Fact]
	public void CancelledFailedOrFriendlessInvitesGiveNothing()
	{
		Load("map");
		Do(Friends);
		Login();
		int gems = GC.Gems;
		// Across the cancelled tap, the tap after the reload and the tap with f1 chosen, the gems
		// never move. CountInvite is reset between them, so the last tap starts from 0.
		FB.HostCancel = true;
		Tap("Sentquestest");
		FB.HostCancel = false;
		Load("map");
		Tap("Sentquestest");
		Assert.Equal(1, FB_Controller.CountInvite);
		FB_Controller.CountInvite = 0;
		Fb.listIdchoose.Add("f1");
		Tap("Sentquestest");
		Assert.Equal(gems, GC.Gems);
	}

	[Fact]
	public void FriendScoresPostOwnLevelPlaceMarkersAndShowTheTopThree()
	{
		PlayerPrefs.SetInt("OpenLevel", 12);
		Load("map");
		Login();
		Do("graph 000000000000000/scores {\"data\":[{\"user\":{\"id\":\"me\"},\"score\":5},{\"user\":{\"id\":\"f1\"},\"score\":23},{\"user\":{\"id\":\"f2\"},\"score\":2}]}");
		Tap("QueryScores");
		// The local OpenLevel 12 is above the server's 5, so it is posted as "12". There is no
		// marker for "me", and the top images are expected in the order me, f1, f2 whatever the
		// scores.
		Assert.Equal("12", FB.Posted["me/scores"]["score"]);
		Assert.Equal("23", Level(Marker("f1")));
		Assert.Equal("2", Level(Marker("f2")));
		// Level 2 puts f2's marker just before page 0.
		Assert.Same(Page(0), Next(Marker("f2")));
		Assert.Null(Marker("me"));
		string[] top = { "me", "f1", "f2" };
		for (int i = 0; i < 3; i++)
			Assert.Equal(top[i] + "/picture?width=50&height=50", Fb.LB_Image[i].sprite.name);
	}

	[Fact]
	public void EachFriendGetsOneMarkerOnThePageOfItsLevel()
	{
		Load("map");
		Login();
		Do("graph 000000000000000/scores {\"data\":[{\"user\":{\"id\":\"f1\"},\"score\":23},{\"user\":{\"id\":\"f2\"},\"score\":12}]}");
		Tap("QueryScores");
		Assert.Equal(2, Content.Cast<Transform>().Count(t => t.name == "friend(Clone)"));
		// Ten levels to a page: 23 lands before page 2 and 12 before page 1.
		Assert.Same(Page(2), Next(Marker("f1")));
		Assert.Same(Page(1), Next(Marker("f2")));
	}

	[Fact]
	public void AHigherServerLevelFillsThePlayedLevelsAndGates()
	{
		PlayerPrefs.SetInt("OpenLevel", 3);
		PlayerPrefs.SetInt("Score0", 500);
		Load("map");
		Login();
		Do("graph 000000000000000/scores {\"data\":[{\"user\":{\"id\":\"me\"},\"score\":25}]}");
		Tap("QueryScores");
		// The server's 25 is higher than the local level, so nothing is posted.
		Assert.False(FB.Posted.ContainsKey("me/scores"));
		Assert.Equal(24, GC.get_level_active());
		// Score0 keeps its 500 and the 23 levels filled in add 10 each, 730 in all, for 24 active
		// levels. gate2 opens but gate3 does not.
		Assert.Equal(500 + 23 * 10, GC.HighScore());
		Assert.Equal(1, PlayerPrefs.GetInt("gate2"));
		Assert.Equal(0, PlayerPrefs.GetInt("gate3"));
	}

	[Fact]
	public void BackendLeaderboardPostsSyncsAndReloadsTheMapAfterAnExplicitLogin()
	{
		for (int i = 0; i < 5; i++) PlayerPrefs.SetInt("Score" + i, 100);
		PlayerPrefs.SetInt("OpenLevel", 5);
		Load("map");
		Do("board Ann f1 30");
		Do("board Me me 25");
		Do("board Bob f2 12");
		Login();
		// At login the backend gets three events in order; SCORE is the five 100s summed (500) and
		// LEVEL is 5.
		Assert.Equal(new[] { "SUBMIT_SCORE", "SUBMIT_STAR", "SUBMIT_LEVEL" }, Backend.Events.ConvertAll(e => e.EventKey));
		Assert.Equal(500L, Backend.Events[0].Attributes["SCORE"]);
		Assert.Equal(5L, Backend.Events[2].Attributes["LEVEL"]);
		Assert.Equal("30", Level(Marker("f1")));
		Assert.Equal("12", Level(Marker("f2")));
		Assert.Same(Page(1), Next(Marker("f2")));
		Assert.Equal("me/picture?width=50&height=50", Fb.LB_Image[1].sprite.name);
		MapFace old = Face;
		// The backend's 25 is above the local 5, so the map reloads: the old MapFace is destroyed
		// after the frame and the marker shows the next level, 26.
		Host.Run(1);
		Assert.True(old == null);
		Assert.Equal(25, GC.get_level_active());
		Assert.Equal("26", Get<Text>("txt").text);
	}

	[Fact]
	public void ALowerBackendLevelIsPostedAgainAndAKeptSessionSyncsWithoutReload()
	{
		for (int i = 0; i < 5; i++) PlayerPrefs.SetInt("Score" + i, 100);
		PlayerPrefs.SetInt("OpenLevel", 10);
		Load("map");
		Do("board Me me 3");
		Login();
		// The backend's 3 is below the local level, so the three events are sent twice. The posted
		// LEVEL is 5, matching the five stored scores rather than OpenLevel 10.
		Assert.Equal(6, Backend.Events.Count);
		Assert.Equal(5L, Backend.Events[5].Attributes["LEVEL"]);

		// The second sync, to 25, comes through setInit on a map opened while still logged in, and
		// the MapFace survives it.
		Backend.Leaderboard.Clear();
		Do("board Me me 25");
		Load("map");
		MapFace face = Face;
		Tap("setInit");
		Host.Run(1);
		Assert.True(face != null);
		Assert.Equal(25, GC.get_level_active());
	}

	[Fact]
	public void APostedLevelRaisesThePlayersLeaderboardEntry()
	{
		for (int i = 0; i < 12; i++) PlayerPrefs.SetInt("Score" + i, 100);
		PlayerPrefs.SetInt("OpenLevel", 12);
		Load("map");
		Do("board Ann f1 30");
		Login();
		Leaderboard lb = Get<Leaderboard>("pnLeaderboard");
		// The player had no leaderboard entry; after the post it sits second with level 12.
		Assert.Equal("me", lb.txtName[1].text);
		Assert.Equal("12", lb.txtLevel[1].text);
	}

	[Fact]
	public void MapShowsTheMarkerGateStarsAndBrokenGatesAndJumpsToAGate()
	{
		for (int i = 0; i < 25; i++) PlayerPrefs.SetInt("Score" + i, 100);
		for (int i = 11; i <= 20; i++) PlayerPrefs.SetInt(string.Format("Level.{0:000}.StarsCount", i), 2);
		PlayerPrefs.SetInt("gate1", 1);
		PlayerPrefs.SetInt("gate2", 1);
		Load("map");
		// Pages 1 holds levels 11–20 at 3 stars each, so ten levels with 2 stars read 20/30. Gates
		// 1 and 2 are stored as broken, so page 2 shows its first child, page 3 its second, and
		// the gate animations read broked and nomal.
		Assert.Equal(2, Find("user").transform.GetSiblingIndex());
		Assert.Equal("26", Get<Text>("txt").text);
		Assert.Equal("20/30", Page(1).GetComponent<map_emty>().numbStar.text);
		Assert.True(Page(2).GetChild(0).gameObject.activeSelf);
		Assert.False(Page(2).GetChild(1).gameObject.activeSelf);
		Assert.False(Page(3).GetChild(0).gameObject.activeSelf);
		Assert.True(Page(3).GetChild(1).gameObject.activeSelf);
		Assert.Equal("broked", Get<SkeletonGraphic>("gate (2)").AnimationState.Current);
		Assert.Equal("nomal", Get<SkeletonGraphic>("gate (3)").AnimationState.Current);
		// Jumping to page 2 scrolls the content down by two gate heights.
		Page(2).GetComponent<map_emty>().jumptomap();
		Assert.Equal(-2 * Face.gateHeight, ((RectTransform)Content).anchoredPosition.y);
	}

	[Fact]
	public void ABreakingGateEndsBrokenAfterItsAnimation()
	{
		Load("map");
		Get<gate>("gate (1)").break_gate();
		SkeletonGraphic skeleton = Get<SkeletonGraphic>("gate (1)");
		Assert.Equal("break", skeleton.AnimationState.Current);
		// The break animation runs about 3 s: it is still "break" at 2.9 s and "broked" by 3.1 s.
		Host.Run(2.9f);
		Assert.Equal("break", skeleton.AnimationState.Current);
		Host.Run(0.2f);
		Assert.Equal("broked", skeleton.AnimationState.Current);
	}
}
