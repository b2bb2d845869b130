// Stand-in for Spine's Unity runtime (Spine.Unity.SkeletonAnimation, Spine.AnimationState): a plain renderer
// stand-in that draws nothing and keeps the animation state (the animation set on each track, the time scale).
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
	public class Animation
	{
		public string Name { get; private set; }

		public Animation(string name)
		{
			Name = name;
		}
	}

	public class TrackEntry
	{
		public Animation Animation { get; internal set; }
	}

	public class AnimationState
	{
		Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();

		public float TimeScale { get; set; } = 1f;

		public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
		{
			TrackEntry entry = new TrackEntry();
			entry.Animation = new Animation(animationName);
			tracks[trackIndex] = entry;
			return entry;
		}

		public void ClearTrack(int trackIndex)
		{
			tracks.Remove(trackIndex);
		}
	}
}

namespace Spine.Unity
{
	public class SkeletonAnimation : MonoBehaviour
	{
		Spine.AnimationState state;

		public Spine.AnimationState AnimationState {
			get {
				if (state == null) {
					state = new Spine.AnimationState();
				}
				return state;
			}
		}
	}
}
