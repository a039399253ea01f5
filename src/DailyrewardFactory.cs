using UnityEngine;

public class DailyrewardFactory
{
	/// <summary>
	/// Marks the mission claimed and stores it, so the claim survives a restart.
	/// </summary>
	public void SaveClaimClient(Core.DailyTask.DailyReward reward)
	{
		reward.IsClaim = 1;
		PlayerPrefs.SetInt(DailyrewardData.Key(reward, "IsClaim"), 1);
	}
}
