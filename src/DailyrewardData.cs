using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The day's missions as set on the scene, with their reveal and claim states kept in PlayerPrefs. Kept
/// across scenes; copies destroy themselves.
/// </summary>
public class DailyrewardData : MonoBehaviour
{
	public static DailyrewardData instance;
	public List<Core.DailyTask.DailyReward> lst = new List<Core.DailyTask.DailyReward>();

	void Awake()
	{
		if (instance && instance != this)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
		Load();
	}

	public static string Key(Core.DailyTask.DailyReward reward, string field)
	{
		return "DailyReward_" + reward.Id + "_" + field;
	}

	public void Load()
	{
		foreach (Core.DailyTask.DailyReward reward in lst)
		{
			reward.IsReveal = PlayerPrefs.GetInt(Key(reward, "IsReveal"));
			reward.IsClaim = PlayerPrefs.GetInt(Key(reward, "IsClaim"));
		}
	}

	public void ResetDailyKey()
	{
		foreach (Core.DailyTask.DailyReward reward in lst)
		{
			PlayerPrefs.DeleteKey(Key(reward, "IsReveal"));
			PlayerPrefs.DeleteKey(Key(reward, "IsClaim"));
		}
	}
}
