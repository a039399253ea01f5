using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The invite panel: a row per invitable friend, with the friend's name and picture.
/// </summary>
public class invitePop : MonoBehaviour
{
	/// <summary>A friend's row: an Image for the picture and a Text for the name.</summary>
	public GameObject row;
	public Transform list;

	public void CreateOBJ(string url, string name, string id)
	{
		GameObject item = Instantiate(row, list);
		item.name = id;
		item.SetActive(true);
		item.GetComponentInChildren<Text>().text = name;
		StartCoroutine(LoadPicture(url, item.GetComponentInChildren<Image>()));
	}

	IEnumerator LoadPicture(string url, Image picture)
	{
		WWW www = new WWW(url);
		yield return www;
		if (www.texture != null)
			picture.sprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0, 0));
	}
}
