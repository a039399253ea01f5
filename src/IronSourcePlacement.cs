/**
 * This class stores information about a single placement.
 */
public class IronSourcePlacement
{
    /// <summary>
    /// The constructor is the only place these fields are set, and the getters only read them, so a
    /// placement keeps its values after creation.
    /// </summary>
    string rewardName;
    int rewardAmount;
    string placementName;

    public IronSourcePlacement(string placementName, string rewardName, int rewardAmount)
    {
		this.placementName = placementName;
		this.rewardName = rewardName;
		this.rewardAmount = rewardAmount;
    }
    
    public string getRewardName()
    {
        return rewardName;
    }
    
    public int getRewardAmount()
    {
        return rewardAmount;
    }
    
	public string getPlacementName()
	{
		return placementName;
	}

	/// <summary>
	/// Joins the three values with " : ", so a placement named main that rewards 5 coins prints
	/// main : coins : 5.
	/// </summary>
	public override string ToString()
	{
		return this.placementName + " : " + this.rewardName + " : " + this.rewardAmount;
	}
}
