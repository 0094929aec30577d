using UnityEngine;
using System.Collections.Generic;

public class SkeletonUtilityKinematicShadow : MonoBehaviour
{
	public bool hideShadow = true;
	public Transform parent = null;
	Dictionary<Transform, Transform> shadowTable = null;
	GameObject shadowRoot = null;

	void Start()
	{
		// The copy is made before this object's joints, rigidbodies and colliders are destroyed
		// below, so the shadow keeps its physics parts.
		shadowRoot = (GameObject)Instantiate(gameObject);
		if (hideShadow) shadowRoot.hideFlags = HideFlags.HideInHierarchy;

		if (parent == null) shadowRoot.transform.parent = this.transform.root;
		else shadowRoot.transform.parent = this.parent;

		shadowTable = new Dictionary<Transform, Transform>();

		//Destroy any skeleton utility components on shadow
		Destroy(shadowRoot.GetComponent<SkeletonUtilityKinematicShadow>());

		//position will be corrected by fixed update, we just need to make sure it's coming from the right spot.
		shadowRoot.transform.position = this.transform.position;
		shadowRoot.transform.rotation = this.transform.rotation;

		//This should fix the odd scalings that can appear when using this technique.
		Vector3 worldRight = transform.TransformPoint(Vector3.right);
		// This is the world length of one local x unit, e.g. 2 for a world x scale of 2. The
		// shadow is reset to unit scale, so connected anchors are multiplied by it to keep the
		// joints the same distance apart in the world.
		float length = Vector3.Distance(transform.position, worldRight);
		shadowRoot.transform.localScale = Vector3.one;

		Joint[] shadowJoints = shadowRoot.GetComponentsInChildren<Joint>();
		foreach (Joint j in shadowJoints)
		{
			j.connectedAnchor *= length;
		}

		//Destroy unwanted components
		Joint[] existingJoints = GetComponentsInChildren<Joint>();
		foreach (Joint j in existingJoints) Destroy(j);

		Rigidbody[] rigidbodies = GetComponentsInChildren<Rigidbody>();
		foreach (Rigidbody r in rigidbodies) Destroy(r);

		Collider[] colliders = GetComponentsInChildren<Collider>();
		foreach (Collider c in colliders) Destroy(c);

		//Link bones to shadow
		SkeletonUtilityBone[] shadowBones = shadowRoot.GetComponentsInChildren<SkeletonUtilityBone>();
		SkeletonUtilityBone[] boneBones = GetComponentsInChildren<SkeletonUtilityBone>();

		foreach (SkeletonUtilityBone b in boneBones)
		{
			if (b.gameObject == this.gameObject) continue; //If this is not a subassembly, the bone might correspond to this, which we don't want.

			foreach (SkeletonUtilityBone c in shadowBones)
			{
				// Only shadow bones with a Rigidbody are linked, so physics drives just those
				// bones.
				if (c.GetComponent<Rigidbody>() == null) continue; //Real bones don't have RigidBodies. If it's pinned, though...

				if (c.boneName == b.boneName)
				{
					// Add throws if two real bones share a bone name, because one shadow transform
					// would be added twice.
					shadowTable.Add(c.transform, b.transform);
					break;
				}
			}
		}

		//Destroy unwanted components farther down the chain
		foreach (SkeletonUtilityBone c in shadowBones) Destroy(c);
	}

	void FixedUpdate()
	{
		// The shadow root must have a Rigidbody, or this throws every physics step.
		shadowRoot.GetComponent<Rigidbody>().MovePosition(this.transform.position);
		shadowRoot.GetComponent<Rigidbody>().MoveRotation(this.transform.rotation);

		foreach (KeyValuePair<Transform, Transform> objectPair in shadowTable)
		{
			// Only the local pose is copied, so the real bones take the simulated motion relative
			// to their parents.
			objectPair.Value.localPosition = objectPair.Key.localPosition;
			objectPair.Value.localRotation = objectPair.Key.localRotation;
		}
	}
}
