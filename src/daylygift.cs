using UnityEngine;

/// <summary>
/// The daily share gift: the first share of a day gives gems.
/// </summary>
public class daylygift : MonoBehaviour
{
	public int gemsShare = 20;
	int[] arritem = new int[14];

	public void Share()
	{
		int today = UnbiasedTime.Instance.Now().DayOfYear;
		if (PlayerPrefs.GetInt("DayShareGift") == today)
			return;
		PlayerPrefs.SetInt("DayShareGift", today);
		game_controller.current.AddGems(gemsShare);
		arritem[2] = gemsShare;
		PAY_Managaer.instance.PopupSuccess.GetComponent<Result_Pop>().OpenResul(true, arritem);
	}
}
