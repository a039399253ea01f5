// Stand-in for the lucky-wheel asset's controller: AllowPayRound grants one more paid spin, counted.
namespace I2.MiniGames
{
	public class MiniGame_Controller : UnityEngine.MonoBehaviour
	{
		public int PaidRounds;
		public void AllowPayRound() { PaidRounds++; }
	}
}
