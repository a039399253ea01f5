/// <summary>
/// Exposes fixed ad unit name strings for rewarded video, interstitial, offerwall and banner as
/// read-only static properties, so callers share one spelling of each.
/// </summary>
public static class IronSourceAdUnits
{
	public static string REWARDED_VIDEO { get { return "rewardedvideo"; } }
	public static string INTERSTITIAL	{ get { return "interstitial";	} }
	public static string OFFERWALL		{ get { return "offerwall";		} }
	public static string BANNER			{ get { return "banner"; 		} }
}
