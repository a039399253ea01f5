using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The daily missions panel: binds each ItemMission to the day's mission and shows it claimed, ready to
/// claim or not open yet; the all-claimed gift shows once every mission is claimed.
/// </summary>
public class MissionManager : MonoBehaviour
{
	public GameObject popupSuccess;
	/// <summary>Item frames: 0 for a locked item, 1 for an open or claimed one.</summary>
	public Sprite[] lstSttItemMission;
	public ItemMission[] lstItemMission;
	public GameObject giftAll;

	public void CheckRewardMission(List<Core.DailyTask.DailyReward> list)
	{
		for (int i = 0; i < lstItemMission.Length; i++)
		{
			ItemMission item = lstItemMission[i];
			item.gameObject.SetActive(i < list.Count);
			if (i >= list.Count)
				continue;
			Core.DailyTask.DailyReward reward = list[i];
			item.missionManager = this;
			item.dailyReward = reward;
			item.ID = reward.Id;
			item.max = reward.Max;
			item.coinsReward = reward.GiftReward;
			item.isClaim = reward.IsClaim;
			item.isRevealed = reward.IsReveal;
			// A completed mission shows its full count; a share mission counts the shares so far.
			if (reward.IsReveal == 1)
				item.current = reward.Max;
			else if (reward.Type == ConfigManager.MissionShareFb)
				item.current = Mathf.Min(ConfigManager.instance.TimesShareFb, reward.Max);
			else
				item.current = 0;
			item.txtInfor.text = reward.Description;
			item.txtProcess.text = item.current + "/" + reward.Max;
			item.txtCoin.text = reward.GiftReward.ToString();
			if (reward.IsClaim == 1)
				item.ItemClaimed();
			else if (reward.IsReveal == 1)
				item.CanClaim();
			else
				item.NotOpen();
		}
		CheckGiftAll();
	}

	public void CheckGiftAll()
	{
		List<Core.DailyTask.DailyReward> list = DailyrewardData.instance.lst;
		giftAll.SetActive(list.Count > 0 && list.TrueForAll(reward => reward.IsClaim == 1));
	}
}
