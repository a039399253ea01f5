/*
 * Static helper that deletes every saved PlayerPrefs key when it is invoked.
 */
using UnityEngine;

public class MenuItems {
	private static void NewMenuOption()
	{
		PlayerPrefs.DeleteAll();
	}
}
