using Spine.Unity;
using UnityEngine;

/// <summary>
/// One character's skin shop: shows a costume on the character, and makes an owned one the player's.
/// </summary>
public class SkinShop : MonoBehaviour
{
	public int CharId;
	public SkeletonGraphic character;

	public void SelectSkin(int id)
	{
		character.Skeleton.SetSkin("costumes_" + id);
		if (PlayerPrefs.GetInt("Skin_" + CharId + ":" + id) == 1)
		{
			game_controller.current.CharId = CharId;
			game_controller.current.SkinId = id;
		}
	}
}
