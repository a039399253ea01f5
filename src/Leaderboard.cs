using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The map's leaderboard panel: a row per entry of the backend's leaderboard, with name and level.
/// </summary>
public class Leaderboard : MonoBehaviour
{
	public GameObject panel;
	public Text[] txtName;
	public Text[] txtLevel;

	public void ShowLeaderBoard()
	{
		panel.SetActive(true);
		initleaderboard();
	}

	public void initleaderboard()
	{
		new SocialLeaderboardDataRequest().SetEntryCount(txtName.Length).SetLeaderboardShortCode("LEADERBOARD").Send((response) =>
		{
			if (response.HasErrors)
			{
				Debug.Log("Error Retrieving Leaderboard Data...");
				return;
			}
			int i = 0;
			foreach (LeaderboardDataResponse._LeaderboardData entry in response.Data)
			{
				txtName[i].text = entry.UserName;
				txtLevel[i].text = entry.GetNumberValue("MAX-LEVEL").ToString();
				i++;
			}
		});
	}
}
