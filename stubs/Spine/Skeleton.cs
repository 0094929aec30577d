// Stand-in for the Spine runtime (spine-csharp 2.x): SkeletonData read from Spine JSON (bones, animations and their durations), Skeleton, Bone, BoneData, Animation, CurveTimeline, Event, AtlasPage.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Spine
{
	public class BoneData
	{
		public string name;
		public float rotation;
		public BoneData(string name) { this.name = name; }
		public override string ToString() { return name; }
	}

	public class Bone
	{
		public BoneData data;
		public float rotation;
		public Bone(BoneData data) { this.data = data; rotation = data.rotation; }
		public override string ToString() { return data.name; }
	}

	/// <summary>An animation of the skeleton; its duration is the time of its last key.</summary>
	public class Animation
	{
		public string name;
		public float duration;
		public Animation(string name, float duration) { this.name = name; this.duration = duration; }
		public string Name { get { return name; } }

		/// <summary>Index of the first key (of step values each) after target.</summary>
		public static int binarySearch(float[] values, float target, int step)
		{
			int low = 0;
			int high = values.Length / step - 2;
			if (high == 0) return step;
			int current = (int)((uint)high >> 1);
			while (true)
			{
				if (values[(current + 1) * step] <= target) low = current + 1;
				else high = current;
				if (low == high) return (low + 1) * step;
				current = (int)((uint)(low + high) >> 1);
			}
		}
	}

	/// <summary>A timeline whose keys are eased between; the keys here are linear.</summary>
	public abstract class CurveTimeline
	{
		protected CurveTimeline(int frameCount) { }
		public abstract void Apply(Skeleton skeleton, float lastTime, float time, List<Event> firedEvents, float alpha);
		public float GetCurvePercent(int frameIndex, float percent) { return percent; }
	}

	public class Event
	{
		public string name;
		public override string ToString() { return name; }
	}

	public class AtlasPage { }

	public class SkeletonData
	{
		public List<BoneData> bones = new List<BoneData>();
		public List<Animation> animations = new List<Animation>();

		public BoneData FindBone(string boneName)
		{
			if (boneName == null) throw new ArgumentNullException("boneName", "boneName cannot be null.");
			return bones.FirstOrDefault(b => b.name == boneName);
		}

		public Animation FindAnimation(string animationName)
		{
			if (animationName == null) throw new ArgumentNullException("animationName", "animationName cannot be null.");
			Animation found = animations.FirstOrDefault(a => a.name == animationName);
			if (found == null && placeholder) animations.Add(found = new Animation(animationName, PlaceholderDuration));
			return found;
		}

		/// <summary>The length of every animation of a placeholder skeleton.</summary>
		public const float PlaceholderDuration = 1f;
		bool placeholder;

		/// <summary>A blank skeleton standing for art that is not here: no bones, and any animation asked for lasts PlaceholderDuration.</summary>
		public static SkeletonData Placeholder() { return new SkeletonData { placeholder = true }; }

		/// <summary>Reads the bones and the animations of a Spine JSON export; an animation lasts until its last keyed "time".</summary>
		public static SkeletonData ReadJson(string json)
		{
			JObject root = JObject.Parse(json);
			var data = new SkeletonData();
			if (root["bones"] is JArray bones)
				foreach (JObject b in bones)
				{
					string parentName = (string)b["parent"];
					if (parentName != null && data.FindBone(parentName) == null) throw new Exception("Parent bone not found: " + parentName);
					data.bones.Add(new BoneData((string)b["name"]) { rotation = (float?)b["rotation"] ?? 0f });
				}
			if (root["animations"] is JObject animations)
				foreach (JProperty a in animations.Properties())
				{
					float duration = a.Value.SelectTokens("$..time").Select(t => (float)t).DefaultIfEmpty(0f).Max();
					data.animations.Add(new Animation(a.Name, duration));
				}
			return data;
		}
	}

	public class Skeleton
	{
		public List<Bone> bones = new List<Bone>();
		public float time;

		public Skeleton(SkeletonData data)
		{
			if (data == null) throw new ArgumentNullException("data", "data cannot be null.");
			foreach (BoneData boneData in data.bones)
				bones.Add(new Bone(boneData));
		}

		public void Update(float delta) { time += delta; }

		public Bone FindBone(string boneName)
		{
			if (boneName == null) throw new ArgumentNullException("boneName", "boneName cannot be null.");
			return bones.FirstOrDefault(b => b.data.name == boneName);
		}
	}
}
