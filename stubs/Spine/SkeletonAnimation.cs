// Stand-in for the Spine runtime's Unity components (spine-unity 2.x): SkeletonDataAsset, SkeletonRenderer, SkeletonAnimation, SkeletonUtilityBone.
using System;
using Spine;
using UnityEngine;

/// <summary>The skeleton asset: its Spine JSON (bones and animations) read once into SkeletonData; without its JSON (art not here) a blank placeholder skeleton.</summary>
public class SkeletonDataAsset : ScriptableObject
{
	public TextAsset skeletonJSON;
	[NonSerialized] SkeletonData skeletonData;
	[NonSerialized] AnimationStateData stateData;

	public SkeletonData GetSkeletonData(bool quiet)
	{
		if (skeletonData == null && skeletonJSON == null) skeletonData = SkeletonData.Placeholder();
		if (skeletonData == null)
		{
			try { skeletonData = SkeletonData.ReadJson(skeletonJSON.text); }
			catch (Exception e) { if (!quiet) Debug.LogError("Error reading skeleton JSON file for SkeletonData asset: " + name + "\n" + e.Message); return null; }
		}
		return skeletonData;
	}

	public AnimationStateData GetAnimationStateData()
	{
		if (stateData == null)
		{
			SkeletonData data = GetSkeletonData(false);
			if (data != null) stateData = new AnimationStateData(data);
		}
		return stateData;
	}
}

/// <summary>Holds a Skeleton built from its data asset (a blank placeholder asset when none is set, as for art not here); valid once the asset gives data.</summary>
public class SkeletonRenderer : MonoBehaviour
{
	public SkeletonDataAsset skeletonDataAsset;
	[NonSerialized] public bool valid;
	[NonSerialized] public Skeleton skeleton;

	public virtual void Awake() { Reset(); }

	public virtual void Reset()
	{
		valid = false;
		skeleton = null;
		if (skeletonDataAsset == null) skeletonDataAsset = ScriptableObject.CreateInstance<SkeletonDataAsset>();
		SkeletonData data = skeletonDataAsset.GetSkeletonData(false);
		if (data == null) return;
		valid = true;
		skeleton = new Skeleton(data);
	}
}

/// <summary>Plays the skeleton's animations on an AnimationState advanced by the frame loop, scaled by timeScale.</summary>
public class SkeletonAnimation : SkeletonRenderer
{
	public float timeScale = 1f;
	public bool loop;
	[NonSerialized] public Spine.AnimationState state;
	[SerializeField] string _animationName;

	public string AnimationName
	{
		get
		{
			if (!valid) { Debug.LogWarning("You tried access AnimationName but the SkeletonAnimation was not valid. Try checking your Skeleton Data for errors."); return null; }
			TrackEntry entry = state.GetCurrent(0);
			return entry == null ? null : entry.Animation.Name;
		}
		set
		{
			if (_animationName == value) return;
			_animationName = value;
			if (!valid) { Debug.LogWarning("You tried to change AnimationName but the SkeletonAnimation was not valid. Try checking your Skeleton Data for errors."); return; }
			if (string.IsNullOrEmpty(value)) state.ClearTrack(0);
			else state.SetAnimation(0, value, loop);
		}
	}

	public override void Reset()
	{
		base.Reset();
		if (!valid) return;
		state = new Spine.AnimationState(skeletonDataAsset.GetAnimationStateData());
		if (!string.IsNullOrEmpty(_animationName))
		{
			state.SetAnimation(0, _animationName, loop);
			Update(0);
		}
	}

	public virtual void Update() { Update(Time.deltaTime); }

	public virtual void Update(float deltaTime)
	{
		if (!valid) return;
		deltaTime *= timeScale;
		skeleton.Update(deltaTime);
		state.Update(deltaTime);
		state.Apply(skeleton);
	}
}

/// <summary>A transform that follows one bone of the skeleton, named by boneName.</summary>
public class SkeletonUtilityBone : MonoBehaviour
{
	public string boneName;
}
