using UnityEngine;

/// <summary>
/// The level screen's shooter: the ball in the catapult, the next ball, and the active boost.
/// </summary>
public class mainscript : MonoBehaviour
{
	public static mainscript Instance;
	public Square boxCatapult;
	public Square boxNext;
	public bool BoostActive;
	public BoostType ActiveBoost;

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Swaps the ball in the catapult with the next ball.
	/// </summary>
	public void ChangeBoost()
	{
		GameObject loaded = boxCatapult.Busy;
		boxCatapult.Busy = boxNext.Busy;
		boxNext.Busy = loaded;
		if (boxCatapult.Busy != null)
			boxCatapult.Busy.transform.position = boxCatapult.transform.position;
		if (boxNext.Busy != null)
			boxNext.Busy.transform.position = boxNext.transform.position;
	}

	/// <summary>
	/// Makes the boost (BoostType)id active without cost.
	/// </summary>
	public void clickItemFree(int id)
	{
		ActiveBoost = (BoostType)id;
		BoostActive = true;
	}
}
