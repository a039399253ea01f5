using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens the shop pages that are its children, by name, and closes them again in reverse order.
/// </summary>
public class popupcontroller : MonoBehaviour
{
	public static popupcontroller instance;
	List<GameObject> pages = new List<GameObject>();

	void Awake()
	{
		instance = this;
	}

	public void ShowPage(string name)
	{
		GameObject page = transform.Find(name).gameObject;
		page.SetActive(true);
		pages.Add(page);
	}

	public void PreviousPage()
	{
		if (pages.Count == 0)
			return;
		pages[pages.Count - 1].SetActive(false);
		pages.RemoveAt(pages.Count - 1);
	}
}
