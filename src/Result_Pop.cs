using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The reward result popup: a win or lose title, and one slot per reward index (2 is gems) whose amount is
/// above 0, showing "x" and the amount.
/// </summary>
public class Result_Pop : MonoBehaviour
{
	public GameObject winTitle;
	public GameObject loseTitle;
	public GameObject[] slots;

	public void OpenResul(bool win, int[] items)
	{
		gameObject.SetActive(true);
		winTitle.SetActive(win);
		loseTitle.SetActive(!win);
		for (int i = 0; i < slots.Length; i++)
		{
			bool show = i < items.Length && items[i] > 0;
			slots[i].SetActive(show);
			if (show)
				slots[i].GetComponentInChildren<Text>().text = "x" + items[i];
		}
	}
}
