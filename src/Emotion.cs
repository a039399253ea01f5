using Spine.Unity;
using UnityEngine;

/// <summary>
/// The opponent's chat emote and the names of its animations.
/// </summary>
public class Emotion : MonoBehaviour
{
	public int CharId;
	[SpineAnimation] public string Emotion_L, Emotion_W, Emotion_1, Emotion_2, Emotion_3;

	public Spine.AnimationState spineAnimationState
	{
		get { return GetComponent<SkeletonGraphic>().AnimationState; }
	}
}
