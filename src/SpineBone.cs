/*
 * PropertyAttribute with optional startsWith and dataField strings, plus static helpers that find
 * a bone by name in a renderer's live skeleton or in a data asset's skeleton data.
 */
using UnityEngine;
using Spine;

public class SpineBone : PropertyAttribute 
{
	public string startsWith = string.Empty;
	public string dataField = string.Empty;
	
	public SpineBone (string startsWith = "", string dataField = "") {
		this.startsWith = startsWith;
		this.dataField = dataField;	
	}

	public static Bone GetBone (string boneName, SkeletonRenderer renderer) {
		// Returns null while the renderer has no skeleton built.
		if (renderer.skeleton == null) return null;
		return renderer.skeleton.FindBone(boneName);
	}

	public static BoneData GetBoneData (string boneName, SkeletonDataAsset skeletonDataAsset) {
		SkeletonData s = skeletonDataAsset.GetSkeletonData(true);
		return s.FindBone(boneName);
	}
	
}
