/*
 * Starts level screens and checks what each level sets up: the tutorial's pointer position, text
 * and game state, boosts used up by the tutorial tap, the background sprite for each band of
 * levels, the gem shop layout for each screen height, and the ReadyGo banner's sound and close.
 * State reads GamePlay.Instance on every call, so it follows whichever scene was loaded last.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
	/// <summary>Enters the level screen as the map does: the level set on the kept game_controller, then the load.</summary>
	static void Level(int n)
	{
		// The first load only makes a game_controller exist to receive the level number; the
		// second load starts that level.
		Load("game");
		Do("set game_controller game_controller.current_level " + n);
		Load("game");
	}

	static GameState State { get { return GamePlay.Instance.GameStatus; } }
	static Transform Pointer { get { return Find("pointer").transform; } }

	[Fact]
	public void TutorialTapOnLevel2SwapsTheBalls()
	{
		Level(2);
		Assert.True(Find("Tutorial").activeSelf);
		// On level 2 the pointer sits at (-150, -460) local.
		Assert.Equal(new Vector3(-150f, -460f, 0f), Pointer.localPosition);
		Assert.Equal("Tap here to switch bubbles", Get<TMPro.TextMeshProUGUI>("text").text);
		Assert.Equal(GameState.Tutorial, State);

		// The tap swaps the balls: the catapult now holds blue and the next slot red, each placed
		// on its own box. Unlike the hint levels, the tutorial stays visible afterwards.
		Do("tap Tutorial Tutorial.ClickBtn");
		Assert.Equal(GameState.Playing, State);
		mainscript ms = mainscript.Instance;
		Assert.Equal("ball_blue", ms.boxCatapult.Busy.name);
		Assert.Equal("ball_red", ms.boxNext.Busy.name);
		Assert.Equal(ms.boxCatapult.transform.position, ms.boxCatapult.Busy.transform.position);
		Assert.Equal(ms.boxNext.transform.position, ms.boxNext.Busy.transform.position);
		Assert.True(Find("Tutorial").activeSelf);
	}

	/// <summary>
	/// Levels 1–10 use background "1" and levels 11–20 use "2", so the band changes between 10 and
	/// 11.
	/// </summary>
	[Theory]
	[InlineData(1, "1")]
	[InlineData(10, "1")]
	[InlineData(11, "2")]
	[InlineData(20, "2")]
	public void BackgroundSpriteFollowsTheLevel(int level, string sprite)
	{
		Level(level);
		Assert.Equal(sprite, Get<Image>("background").sprite.name);
	}

	/// <summary>
	/// At width 1080 the ratios are 0.75, 0.675, 0.625 and 0.5625; the wider the screen, the
	/// smaller the shop and the less far down it sits, with 16:9 keeping scale 1.
	/// </summary>
	[Theory]
	[InlineData(1440, 0.75f, -127f)]
	[InlineData(1600, 0.75f, -138f)]
	[InlineData(1728, 0.85f, -150f)]
	[InlineData(1920, 1f, -150f)]
	public void GemShopLayoutFollowsTheScreenShape(int height, float scale, float y)
	{
		Host.SetScreen(1080, height);
		Load("game");
		RectTransform shop = (RectTransform)Find("GemShop").transform;
		Assert.Equal(new Vector3(scale, scale, 1f), shop.localScale);
		Assert.Equal(new Vector2(0f, y), shop.anchoredPosition);
	}

	[Fact]
	public void ReadyGoSoundsAndClosesIntoTheTutorialState()
	{
		Load("game");
		// On a plain load the banner plays the first popup clip. The state stays Playing until the
		// banner is hidden, then moves to Tutorial.
		Assert.Equal(SoundBase.Instance.popup[0], SoundBase.Instance.GetComponent<AudioSource>().lastPlayed);
		Assert.Equal(GameState.Playing, State);
		Do("tap ReadyGo banner_animation.hideReadyGo");
		Assert.False(Find("ReadyGo").activeSelf);
		Assert.Equal(GameState.Tutorial, State);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void ReadyGoOpensSilentlyWhenTaggedPushOrSoundOff(bool push)
	{
		if (!push) PlayerPrefs.SetInt("Sound", 1);
		Host.LoadScene("game");
		// The tag is set between LoadScene and the first Frame, so it is in place before the
		// banner's Start runs.
		if (push) Find("ReadyGo").tag = "push";
		Host.Frame();
		Assert.Null(SoundBase.Instance.GetComponent<AudioSource>().lastPlayed);
	}

	[Theory]
	[InlineData(1, -140f, 170f, "Tap where you want to throw")]
	[InlineData(4, -360f, 140f, "Bounce off walls to make skill shots")]
	[InlineData(61, 0f, 80f, "Tap here to break the chain!")]
	public void TutorialHintsThatATapHides(int level, float x, float y, string text)
	{
		// Each of these hints goes away on a tap and returns the game to Playing.
		Level(level);
		Assert.Equal(new Vector3(x, y, 0f), Pointer.localPosition);
		Assert.Equal(text, Get<TMPro.TextMeshProUGUI>("text").text);
		Assert.Equal(GameState.Tutorial, State);
		Do("tap Tutorial Tutorial.ClickBtn");
		Assert.False(Find("Tutorial").activeSelf);
		Assert.Equal(GameState.Playing, State);
	}

	[Fact]
	public void TutorialIsHiddenOnOtherLevels()
	{
		// Level 6 has no tutorial, so play begins at once.
		Level(6);
		Assert.False(Find("Tutorial").activeSelf);
		Assert.Equal(GameState.Playing, State);
	}

	[Fact]
	public void TutorialOnLevel3UsesAStoredThreeBallBoost()
	{
		Level(3);
		// On level 3 the tap turns on the three-ball boost and leaves its stored count at 0.
		Assert.Equal(new Vector3(170f, -590f, 0f), Pointer.localPosition);
		Do("tap Tutorial Tutorial.ClickBtn");
		Assert.Equal(0, PlayerPrefs.GetInt("" + BoostType.ThreeBallShow));
		Assert.True(mainscript.Instance.BoostActive);
		Assert.Equal(BoostType.ThreeBallShow, mainscript.Instance.ActiveBoost);
		Assert.Equal(GameState.Playing, State);
	}

	[Fact]
	public void ThreeBallsBoostWithNoneInStockDoesNothing()
	{
		Level(3);
		// The stock is zeroed after the level starts, so the tap turns on no boost and the count
		// stays at 0.
		PlayerPrefs.SetInt("" + BoostType.ThreeBallShow, 0);
		Do("tap Tutorial Tutorial.ClickBtn");
		Assert.False(mainscript.Instance.BoostActive);
		Assert.Equal(0, PlayerPrefs.GetInt("" + BoostType.ThreeBallShow));
	}

	[Fact]
	public void TutorialOnLevel5PointsAtTheThirdItemAndGivesAFreeRedBall()
	{
		Level(5);
		// The pointer is placed half a world unit to the right of the third child of Items.
		Assert.Equal(Find("Items").transform.GetChild(2).position + new Vector3(0.5f, 0f, 0f), Pointer.position);
		Assert.Equal("Tap here to get boost Items", Get<TMPro.TextMeshProUGUI>("text").text);
		Assert.Equal(GameState.Tutorial, State);
		// The tap turns on the red-ball boost, its stored count ends at 0, and the tutorial stays
		// visible.
		Do("tap Tutorial Tutorial.ClickBtn");
		Assert.True(mainscript.Instance.BoostActive);
		Assert.Equal(BoostType.RedBallBoost, mainscript.Instance.ActiveBoost);
		Assert.Equal(0, PlayerPrefs.GetInt("" + BoostType.RedBallBoost));
		Assert.Equal(GameState.Playing, State);
		Assert.True(Find("Tutorial").activeSelf);
	}
}
