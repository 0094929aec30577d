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
		internal TrackEntry next;
		internal Animation animation;
		internal bool loop;
		internal float delay, time, lastTime = -1, endTime, timeScale = 1;

		public Animation Animation { get { return animation; } }
		public float Delay { get { return delay; } set { delay = value; } }
		public float Time { get { return time; } set { time = value; } }
		public float LastTime { get { return lastTime; } set { lastTime = value; } }
		public float EndTime { get { return endTime; } set { endTime = value; } }
		public float TimeScale { get { return timeScale; } set { timeScale = value; } }
		public bool Loop { get { return loop; } set { loop = value; } }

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
		float timeScale = 1;

		public AnimationStateData Data { get { return data; } }
		public float TimeScale { get { return timeScale; } set { timeScale = value; } }

		public event StartEndDelegate Start, End;
		public event CompleteDelegate Complete;

		public AnimationState(AnimationStateData data)
		{
			if (data == null) throw new ArgumentNullException("data", "data cannot be null.");
			this.data = data;
		}

		/// <summary>Advances every track; a track that passes its end raises Complete, then the next queued entry starts or a non-looping one ends.</summary>
		public void Update(float delta)
		{
			delta *= timeScale;
			for (int i = 0; i < tracks.Count; i++)
			{
				TrackEntry current = tracks[i];
				if (current == null) continue;
				float time = current.time + delta * current.timeScale;
				float endTime = current.endTime;
				current.time = time;
				if (current.loop ? (current.lastTime % endTime > time % endTime) : (current.lastTime < endTime && time >= endTime))
				{
					int count = (int)(time / endTime);
					current.OnComplete(this, i, count);
					if (Complete != null) Complete(this, i, count);
				}
				TrackEntry next = current.next;
				if (next != null)
				{
					next.time = current.lastTime - next.delay;
					if (next.time >= 0) SetCurrent(i, next);
				}
				else if (!current.loop && current.lastTime >= current.endTime)
					ClearTrack(i);
			}
		}

		/// <summary>Poses the skeleton: here it only marks the time the tracks were applied at.</summary>
		public void Apply(Skeleton skeleton)
		{
			foreach (TrackEntry current in tracks)
				if (current != null) current.lastTime = current.time;
		}

		public void ClearTracks()
		{
			for (int i = 0; i < tracks.Count; i++) ClearTrack(i);
			tracks.Clear();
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

		/// <summary>Plays the animation at once on the track, dropping what was queued there.</summary>
		public TrackEntry SetAnimation(int trackIndex, Animation animation, bool loop)
		{
			if (animation == null) throw new ArgumentNullException("animation", "animation cannot be null.");
			TrackEntry current = ExpandToIndex(trackIndex);
			if (current != null) current.next = null;
			var entry = new TrackEntry { animation = animation, loop = loop, time = 0, endTime = animation.duration };
			SetCurrent(trackIndex, entry);
			return entry;
		}

		public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay) { return AddAnimation(trackIndex, Find(animationName), loop, delay); }

		/// <summary>Queues the animation after the track's last entry; a delay of 0 or less starts it when that entry ends.</summary>
		public TrackEntry AddAnimation(int trackIndex, Animation animation, bool loop, float delay)
		{
			if (animation == null) throw new ArgumentNullException("animation", "animation cannot be null.");
			var entry = new TrackEntry { animation = animation, loop = loop, time = 0, endTime = animation.duration };
			TrackEntry last = ExpandToIndex(trackIndex);
			if (last != null)
			{
				while (last.next != null) last = last.next;
				last.next = entry;
			}
			else
				tracks[trackIndex] = entry;
			if (delay <= 0) delay = last != null ? delay + last.endTime : 0;
			entry.delay = delay;
			return entry;
		}

		public TrackEntry GetCurrent(int trackIndex)
		{
			return trackIndex >= tracks.Count ? null : tracks[trackIndex];
		}
	}
}
