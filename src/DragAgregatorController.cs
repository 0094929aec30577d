using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Container that pieces are dragged into (its trigger collider is the drop zone). It keeps the
/// pieces that still belong to it and plays its own animation triggers for them.
/// </summary>
public class DragAgregatorController : MonoBehaviour
{
	public Transform agregatorAnchor;

	[HideInInspector]
	public List<BaseStateController> AvailableObjects = new List<BaseStateController>();

	private Animator _animator;

	/// <summary>
	/// Where a finished piece glides to: the anchor, or the container itself without one.
	/// </summary>
	public Vector3 AgregatorPosition
	{
		get { return agregatorAnchor != null ? agregatorAnchor.position : transform.position; }
	}

	void Awake()
	{
		_animator = GetComponent<Animator>();
	}

	public void AddActiveObject(DragStateController stateController)
	{
		AvailableObjects.Add(stateController);
	}

	public void RemoveActiveObject(DragStateController stateController)
	{
		AvailableObjects.Remove(stateController);
	}

	public void SetAnimationTrigger(string triggerName)
	{
		_animator.SetTrigger(triggerName);
	}
}
