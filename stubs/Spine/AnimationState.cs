// Stand-in for the Spine runtime (spine-csharp 2.x): AnimationState, AnimationStateData and TrackEntry — tracks that play an animation for its duration and raise Start, Complete (each loop) and End.
using System;
using System.Collections.Generic;

namespace Spine
{
	public class AnimationStateData
	{
		readonly SkeletonData skeletonData;
		public AnimationStateData(SkeletonData skeletonData) { this.skeletonData = skeletonData; }
		public SkeletonData SkeletonData { get { return skeletonData; } }
	}

	public class TrackEntry
	{
		internal Animation animation;
		internal bool loop;
		internal float time, lastTime = -1, endTime;

		public Animation Animation { get { return animation; } }

		public event AnimationState.StartEndDelegate Start, End;
		public event AnimationState.CompleteDelegate Complete;

		internal void OnStart(AnimationState state, int index) { if (Start != null) Start(state, index); }
		internal void OnEnd(AnimationState state, int index) { if (End != null) End(state, index); }
		internal void OnComplete(AnimationState state, int index, int loopCount) { if (Complete != null) Complete(state, index, loopCount); }

		public override string ToString() { return animation == null ? "<none>" : animation.Name; }
	}

	public class AnimationState
	{
		public delegate void StartEndDelegate(AnimationState state, int trackIndex);
		public delegate void CompleteDelegate(AnimationState state, int trackIndex, int loopCount);

		readonly AnimationStateData data;
		readonly List<TrackEntry> tracks = new List<TrackEntry>();

		public AnimationStateData Data { get { return data; } }

		public event StartEndDelegate Start, End;
		public event CompleteDelegate Complete;

		public AnimationState(AnimationStateData data)
		{
			if (data == null) throw new ArgumentNullException("data", "data cannot be null.");
			this.data = data;
		}

		/// <summary>Advances every track; a track that passes its end raises Complete, then a non-looping one ends.</summary>
		public void Update(float delta)
		{
			for (int i = 0; i < tracks.Count; i++)
			{
				TrackEntry current = tracks[i];
				if (current == null) continue;
				float time = current.time + delta;
				float endTime = current.endTime;
				current.time = time;
				if (current.loop ? (current.lastTime % endTime > time % endTime) : (current.lastTime < endTime && time >= endTime))
				{
					int count = (int)(time / endTime);
					current.OnComplete(this, i, count);
					if (Complete != null) Complete(this, i, count);
				}
				if (!current.loop && current.lastTime >= current.endTime)
					ClearTrack(i);
			}
		}

		/// <summary>Poses the skeleton: here it only marks the time the tracks were applied at.</summary>
		public void Apply(Skeleton skeleton)
		{
			foreach (TrackEntry current in tracks)
				if (current != null) current.lastTime = current.time;
		}

		public void ClearTrack(int trackIndex)
		{
			if (trackIndex >= tracks.Count) return;
			TrackEntry current = tracks[trackIndex];
			if (current == null) return;
			current.OnEnd(this, trackIndex);
			if (End != null) End(this, trackIndex);
			tracks[trackIndex] = null;
		}

		TrackEntry ExpandToIndex(int index)
		{
			while (tracks.Count <= index) tracks.Add(null);
			return tracks[index];
		}

		void SetCurrent(int index, TrackEntry entry)
		{
			TrackEntry current = ExpandToIndex(index);
			if (current != null)
			{
				current.OnEnd(this, index);
				if (End != null) End(this, index);
			}
			tracks[index] = entry;
			entry.OnStart(this, index);
			if (Start != null) Start(this, index);
		}

		Animation Find(string animationName)
		{
			Animation animation = data.SkeletonData.FindAnimation(animationName);
			if (animation == null) throw new ArgumentException("Animation not found: " + animationName, "animationName");
			return animation;
		}

		public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop) { return SetAnimation(trackIndex, Find(animationName), loop); }

		/// <summary>Plays the animation at once on the track.</summary>
		public TrackEntry SetAnimation(int trackIndex, Animation animation, bool loop)
		{
			if (animation == null) throw new ArgumentNullException("animation", "animation cannot be null.");
			var entry = new TrackEntry { animation = animation, loop = loop, time = 0, endTime = animation.duration };
			SetCurrent(trackIndex, entry);
			return entry;
		}

		public TrackEntry GetCurrent(int trackIndex)
		{
			return trackIndex >= tracks.Count ? null : tracks[trackIndex];
		}
	}
}
