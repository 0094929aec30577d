/*
 * Displays the title and image of one difficulty mode and reports clicks on it to static
 * subscribers. Start attaches a click handler to the first child collider, then fills the view
 * from the difficulty settings for the current mode, so Mode should be set before Start.
 */
using UnityEngine;
using Project;
using System;
using Project.Events;

public class NewDiffLevelView : MonoBehaviour, IEventListener<GameEvent> {

	[SerializeField]
	GameObject titleHolder;
	[SerializeField]
	GameObject avatarView;
	/// <summary>
	/// Only UpdateView reads this, so changing Mode after Start leaves the view stale until
	/// UpdateView is called again.
	/// </summary>
	DifficultyMode mode;
	public DifficultyMode Mode {
		get{ return mode;}
		set{ mode = value;}
	}
	/// <summary>
	/// Static, so subscribers hear clicks from every instance and receive the clicked view as the
	/// argument.
	/// </summary>
	public static event System.Action<NewDiffLevelView> OnClick; 
	// Use this for initialization
	void Start () {
		var collider = GetComponentInChildren<Collider>();
		if (collider!=null)
		{
			// With no child collider, this view never raises OnClick.
			UIHelper.AttachOnClick(collider.gameObject, HandleOnClick);	
		}
		UpdateView();
	}

	void HandleOnClick (GameObject obj)
	{
		if (OnClick!=null)
			OnClick(this);
	}

	public void HandleEvent (GameEvent e)
	{
	}
	void OnEnable()
	{
		Notification<GameEvent>.AddListener(this);
	}
	void OnDisable()
	{
		Notification<GameEvent>.RemoveListener(this);
	}

	public void UpdateView()
	{
		var item = AppSettings.current.difficulty.GetItem(mode);
		UIHelper.SetText(titleHolder, Project.Controllers.LocalizationController.GetText( item.levelName));
		UIHelper.SetTexture(avatarView, item.levelTexture);
	}

	public static NewDiffLevelView GetView(GameObject target)
	{
		if (target==null)
			return null;
		// Searches the target and its children, returning null if neither holds this component.
		return target.GetComponentInChildren<NewDiffLevelView>();
	}
}
