using UnityEngine;

/// <summary>
/// Shared settings and counters: the loading bar's cap and the Facebook share count that the share missions
/// read. Kept across scenes; copies destroy themselves.
/// </summary>
public class ConfigManager : MonoBehaviour
{
	public static ConfigManager instance;
	/// <summary>The Type of the daily missions that count Facebook shares.</summary>
	public const int MissionShareFb = 11;
	public int rdLoadingScene;

	public int TimesShareFb
	{
		get { return PlayerPrefs.GetInt("TimesShareFb"); }
		set { PlayerPrefs.SetInt("TimesShareFb", value); }
	}

	void Awake()
	{
		if (instance && instance != this)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	/// <summary>
	/// Reveals each share mission whose Max is reached, stores it and shows the completion notice.
	/// </summary>
	public void CheckMissionShareFB()
	{
		foreach (Core.DailyTask.DailyReward reward in DailyrewardData.instance.lst)
		{
			if (reward.Type == MissionShareFb && reward.IsReveal == 0 && TimesShareFb >= reward.Max)
			{
				reward.IsReveal = 1;
				PlayerPrefs.SetInt(DailyrewardData.Key(reward, "IsReveal"), 1);
				if (PopupNotify.instance != null)
					PopupNotify.instance.ShowNotify();
			}
		}
	}

	public void ResetMission()
	{
		TimesShareFb = 0;
	}
}
