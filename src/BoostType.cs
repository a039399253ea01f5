/// <summary>
/// The level screen's boosts; each name is also the PlayerPrefs key of its stock.
/// </summary>
public enum BoostType
{
	ShowMoreWay,
	ThreeBallShow,
	RedBallBoost,
	LockDead,
	LockDevil,
	RainBow,
	Dragon,
	LocksubHolo
}
