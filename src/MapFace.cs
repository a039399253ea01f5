using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level map's face: the player's avatar, the login and logout buttons, friends' markers on their
/// gates, and scrolling to a gate.
/// </summary>
public class MapFace : MonoBehaviour
{
	public Image avatar;
	public GameObject btnLogin;
	public GameObject btnLogout;
	/// <summary>The map content that holds the player's marker; friends' markers go beside it.</summary>
	public RectTransform content;
	/// <summary>A friend's marker: an Image for the picture and a Text for the level.</summary>
	public GameObject friendMarker;
	public float gateHeight = 1920f;
	readonly List<GameObject> friends = new List<GameObject>();

	/// <summary>
	/// A map opened while Facebook is logged in shows the logout button and, a frame later (once user_map has
	/// placed the player's marker), runs setInit so that it fills in as after a login here.
	/// </summary>
	IEnumerator Start()
	{
		login_callback(FB.IsLoggedIn);
		yield return null;
		if (FB.IsLoggedIn)
			GetComponentInChildren<FB_Controller>().setInit();
	}

	public void SetAvatar()
	{
		avatar.sprite = FB_Controller.saveAvatar;
	}

	public void SetDefaultAvatar(Sprite sprite)
	{
		FB_Controller.saveAvatar = sprite;
		avatar.sprite = sprite;
	}

	public void login_callback(bool login)
	{
		btnLogin.SetActive(!login);
		btnLogout.SetActive(login);
	}

	/// <summary>
	/// Puts a friend's marker on the page of gate level / 10, as user_map places the player's. A picture for a
	/// level whose marker still shows the default avatar goes to that marker.
	/// </summary>
	public void createFriendsAvt(Sprite sprite, int level)
	{
		Sprite avatarDefault = GetComponentInChildren<FB_Controller>().DefaultAvt;
		GameObject marker = sprite == avatarDefault ? null : friends.Find(m =>
			m.GetComponentInChildren<Text>().text == level.ToString() && m.GetComponentInChildren<Image>().sprite == avatarDefault);
		if (marker == null)
		{
			marker = Instantiate(friendMarker, content);
			marker.SetActive(true);
			marker.transform.SetSiblingIndex(content.Find("map_empty (" + level / 10 + ")").GetSiblingIndex());
			marker.GetComponentInChildren<Text>().text = level.ToString();
			friends.Add(marker);
		}
		marker.GetComponentInChildren<Image>().sprite = sprite;
	}

	public void jumptomap(int gate)
	{
		content.anchoredPosition = new Vector2(content.anchoredPosition.x, -gate * gateHeight);
	}
}
