// Stand-in for the Spine animation runtime (an animation renderer; it draws nothing): SkeletonGraphic keeps
// its skin and the animations set on its tracks, so the current and queued names can be read.
using System;
using System.Collections.Generic;

namespace Spine
{
	public class Skeleton
	{
		public string Skin { get; private set; }
		public void SetSkin(string skinName) { Skin = skinName; }
		public void SetSlotsToSetupPose() { }
	}

	public class TrackEntry
	{
		public string Animation { get; internal set; }
		public bool Loop { get; internal set; }
	}

	public class AnimationState
	{
		/// <summary>Track 0's current animation, and the ones queued after it.</summary>
		public string Current { get; private set; }
		public readonly List<string> Queued = new List<string>();

		public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
		{
			Current = animationName;
			Queued.Clear();
			return new TrackEntry { Animation = animationName, Loop = loop };
		}

		public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
		{
			Queued.Add(animationName);
			return new TrackEntry { Animation = animationName, Loop = loop };
		}
	}
}

namespace Spine.Unity
{
	[AttributeUsage(AttributeTargets.Field)]
	public class SpineAnimationAttribute : Attribute { }

	public class SkeletonGraphic : UnityEngine.UI.Graphic
	{
		public string startingAnimation;
		public bool startingLoop;
		[NonSerialized] Skeleton skeleton;
		[NonSerialized] AnimationState state;
		public Skeleton Skeleton { get { return skeleton ?? (skeleton = new Skeleton()); } }
		public AnimationState AnimationState { get { return state ?? (state = new AnimationState()); } }

		/// <summary>Starts the starting animation on track 0 (overwrite: from a fresh state).</summary>
		public void Initialize(bool overwrite)
		{
			if (overwrite) state = null;
			if (!string.IsNullOrEmpty(startingAnimation)) AnimationState.SetAnimation(0, startingAnimation, startingLoop);
		}
	}
}
