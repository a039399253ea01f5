using UnityEngine;

public class Shop : MonoBehaviour
{
	public tabs_controller tabs;

	/// <summary>
	/// Opens the gems tab, where more gems can be had.
	/// </summary>
	public void NotEnoughCoin()
	{
		tabs.changTab(0);
	}
}
