using Spine.Unity;
using UnityEngine;

/// <summary>
/// A character of the online match (the player's or the opponent's) and the names of its animations.
/// </summary>
public class char_action : MonoBehaviour
{
	public int CharId;
	int _SkinId;
	[SpineAnimation] public string Idle_Center, Idle_Left, Idle_Right;
	[SpineAnimation] public string Idle_CenterW, Idle_LeftW, Idle_RightW;
	[SpineAnimation] public string Force_Center, Force_Left, Force_Right;
	[SpineAnimation] public string Force_CenterW, Force_LeftW, Force_RightW;
	[SpineAnimation] public string Lose, Lose_loop, Celeb, Celeb_loop;

	public int SkinId
	{
		get { return _SkinId; }
		set
		{
			_SkinId = value;
			GetComponent<SkeletonGraphic>().Skeleton.SetSkin("costumes_" + value);
		}
	}

	public Spine.AnimationState spineAnimationState
	{
		get { return GetComponent<SkeletonGraphic>().AnimationState; }
	}
}
