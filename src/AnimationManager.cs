using UnityEngine;

/// <summary>
/// The level screen's canvas: the boost items.
/// </summary>
public class AnimationManager : MonoBehaviour
{
	/// <summary>
	/// Uses one ThreeBallShow boost from the stock; with none in stock, nothing happens.
	/// </summary>
	public void ThreeBallsBoost()
	{
		int stock = PlayerPrefs.GetInt("" + BoostType.ThreeBallShow);
		if (stock <= 0)
			return;
		PlayerPrefs.SetInt("" + BoostType.ThreeBallShow, stock - 1);
		mainscript.Instance.clickItemFree((int)BoostType.ThreeBallShow);
	}
}
