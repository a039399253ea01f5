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

	public void SetAvatar()
	{
		avatar.sprite = FB_Controller.saveAvatar;
	}

	public void SetDefaultAvatar(Sprite sprite)
	{
		avatar.sprite = sprite;
	}

	public void login_callback(bool login)
	{
		btnLogin.SetActive(!login);
		btnLogout.SetActive(login);
	}

	/// <summary>
	/// Puts a friend's marker in the gate slot level / 10, as user_map places the player's.
	/// </summary>
	public void createFriendsAvt(Sprite sprite, int level)
	{
		GameObject marker = Instantiate(friendMarker, content);
		marker.SetActive(true);
		marker.transform.SetSiblingIndex(level / 10);
		marker.GetComponentInChildren<Image>().sprite = sprite;
		marker.GetComponentInChildren<Text>().text = level.ToString();
	}

	public void jumptomap(int gate)
	{
		content.anchoredPosition = new Vector2(content.anchoredPosition.x, -gate * gateHeight);
	}
}
