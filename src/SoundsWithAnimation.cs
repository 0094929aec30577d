/*
 * Serializable pair of audio clips and an animation name, editable in the inspector.
 */
using System;
using Project.Animations;
using UnityEngine;

[Serializable]
public class SoundsWithAnimation
{
	public AudioClip[] AudioClips;
	public string AnimationName;
}
