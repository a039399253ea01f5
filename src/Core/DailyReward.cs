namespace Core.DailyTask
{
	/// <summary>
	/// One daily mission: IsReveal is 1 once it is completed, IsClaim 1 once its gems are taken.
	/// </summary>
	[System.Serializable]
	public class DailyReward
	{
		public int Id;
		public int Type;
		public int Max;
		public int GiftReward;
		public int IsReveal;
		public int IsClaim;
		public string Description;
	}
}
