/*
 * Checks the game_controller core through GC: the first-launch grant and how progress is kept
 * across a restart, the life cap, level, gate, score and star totals worked out from PlayerPrefs
 * keys, the gate on overlapping scene loads, sound switches and the new-day reset. It also checks
 * two helpers, MultiKeyDictionary and the IronSource placement text. The first test points
 * PlayerPrefs at a temporary file and resets the host in the middle, so the same file is read back
 * by a fresh engine.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class CoreTests : GameTest
{
	[Fact]
	public void FirstLaunchGrantsOnceAndProgressSurvivesARestart()
	{
		string file = Path.GetTempFileName();
		try
		{
			// The same file is set again after Host.Reset, and that is how the second Load sees
			// the gems and lives spent before Quit.
			PlayerPrefs.FilePath = file;
			PlayerPrefs.SetInt("Skin_3", 1);
			PlayerPrefs.SetInt("Skin_1_4", 1);
			Load("menu");
			// First launch gives 50 gems and 5 lives, so spending 20 and 2 should leave 30 and 3
			// after the restart.
			Assert.Equal(50, GC.Gems);
			Assert.Equal(5, GC.Lifes);
			foreach (BoostType boost in Enum.GetValues(typeof(BoostType)))
				Assert.Equal(1, PlayerPrefs.GetInt("" + boost));
			Assert.Equal(1, PlayerPrefs.GetInt("Skin_1:3"));
			Assert.Equal(1, PlayerPrefs.GetInt("Skin_3:4"));
			GC.SpendGems(20);
			GC.SpendLife(2);
			Host.Quit();

			// Host.Reset drops every object, so Scenes.Register has to run again before Load, as
			// it does in the GameTest constructor.
			Host.Reset();
			Scenes.Register();
			PlayerPrefs.FilePath = file;
			Load("menu");
			Assert.Equal(30, GC.Gems);
			Assert.Equal(3, GC.Lifes);
		}
		finally { File.Delete(file); }
	}

	[Fact]
	public void LivesCapAndLevelCounts()
	{
		Load("menu");
		// The cap holds on read as well: AddLife(3) from 5 stays 5, and a raw Lifes of 9 still
		// comes back from GetLife as 5.
		GC.AddLife(3);
		Assert.Equal(5, GC.GetLife());
		GC.Lifes = 9;
		Assert.Equal(5, GC.GetLife());
		// With UnLimitTime set, SpendLife leaves Lifes at 5.
		GC.UnLimitTime = true;
		GC.SpendLife(1);
		Assert.Equal(5, GC.Lifes);
		GC.AddGems(7);
		Assert.Equal(57, GC.Gems);

		// 25 levels, each with a score key and 2 stars, give 25 active levels and 25 × 2 = 50
		// stars. Every other score is 0, so the single 1000 is also the high score.
		for (int i = 0; i < 25; i++)
		{
			PlayerPrefs.SetInt("Score" + i, 0);
			PlayerPrefs.SetInt(string.Format("Level.{0:000}.StarsCount", i), 2);
		}
		PlayerPrefs.SetInt("Score3", 1000);
		Assert.Equal(25, GC.get_level_active());
		Assert.Equal(2, GC.get_gate_active());
		Assert.Equal(1000, GC.HighScore());
		Assert.Equal(50, GC.HighStar());
	}

	[Fact]
	public void LoadRequestDuringALoadIsIgnoredAndTheLevelCostsALife()
	{
		Load("menu");
		// The second request arrives while the map is still loading and is dropped: after a frame
		// the scene is "map" and no life has gone. The later request costs a life at once, before
		// its frame runs.
		GC.LoadScene("map");
		GC.LoadScene("game");
		Host.Run(1);
		Assert.Equal("map", Host.SceneName);
		Assert.Equal(5, GC.Lifes);
		GC.LoadScene("game");
		Assert.Equal(4, GC.Lifes);
		Host.Run(1);
		Assert.Equal("game", Host.SceneName);
		Assert.Equal(4, game_controller.current.Lifes);
	}

	[Fact]
	public void StoredSoundSwitchesAndVolume()
	{
		// A stored Sound of -1 loads with sound off but music on. The two switches set the
		// listener volume to 0 and 1.
		PlayerPrefs.SetInt("Sound", -1);
		Load("map");
		Assert.False(GC.sound);
		Assert.True(GC.music);
		GC.turnoffSound();
		Assert.Equal(0, AudioListener.volume);
		GC.turnonSound();
		Assert.Equal(1, AudioListener.volume);
	}

	[Fact]
	public void NewDayResetsAdClicksAndPlayTimeIsKept()
	{
		// lastday is set to a day other than today (today + 1, and day 365 wraps to 1), so this
		// load counts as a new day.
		PlayerPrefs.SetInt("lastday", DateTime.Now.DayOfYear % 365 + 1);
		PlayerPrefs.SetInt("NumclickAd", 4);
		// 3720 s is 62 minutes, so after one more second the timer's minute field reads 2, and the
		// stored play time has grown past 3720.9.
		PlayerPrefs.SetFloat("timeCountMission", 3720f);
		PlayerPrefs.SetInt("NEWDAY", DateTime.Now.DayOfYear);
		Load("menu");
		Assert.Equal(0, PlayerPrefs.GetInt("NumclickAd"));
		Assert.Equal(DateTime.Now.DayOfYear, PlayerPrefs.GetInt("lastday"));
		Host.Run(1);
		Assert.Equal(2, TimerManager.instance.minute);
		Assert.True(PlayerPrefs.GetFloat("timeCountMission") > 3720.9f);

		// lastday now holds today, so a second load the same day keeps the 4 ad clicks.
		PlayerPrefs.SetInt("NumclickAd", 4);
		Load("menu");
		Assert.Equal(4, PlayerPrefs.GetInt("NumclickAd"));
	}

	[Fact]
	public void IndexerAddsAnUnknownKeyButThePairCheckDoesNot()
	{
		MultiKeyDictionary<string, int, string> d = new MultiKeyDictionary<string, int, string>();
		// ContainsKey with both keys adds nothing, but reading d["b"] through the indexer creates
		// an empty entry, so Count ends at 2 ("a" and "b").
		Assert.False(d.ContainsKey("a", 1));
		Assert.Empty(d);
		d["a"][1] = "x";
		Assert.True(d.ContainsKey("a", 1));
		Assert.False(d.ContainsKey("a", 2));
		Assert.Empty(d["b"]);
		Assert.Equal(2, d.Count);
	}

	[Fact]
	public void PlacementText()
	{
		// ToString joins the name, the reward name and the amount with " : ".
		Assert.Equal("p : coins : 5", new IronSourcePlacement("p", "coins", 5).ToString());
		Assert.Equal("rewardedvideo", IronSourceAdUnits.REWARDED_VIDEO);
	}
}
