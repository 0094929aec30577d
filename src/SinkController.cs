using UnityEngine;

/// <summary>
/// Scene singleton for the sink where a soaped item is rinsed between its two washing passes. Enable
/// makes the tap ready; a tap on it runs the water for rinseTime seconds, during which the item's
/// soap cross-fades to water through CleanableController.SetAlphas.
/// </summary>
public class SinkController : MonoBehaviour
{
	public GameObject water;
	public float rinseTime = 2f;

	private static SinkController _instance;

	private CleanableController _owner;
	private Collider2D _collider;
	private bool _isRinsing;
	private float _progress;

	/// <summary>
	/// Passing an owner makes it the item the next rinse works on.
	/// </summary>
	public static SinkController GetInstance(CleanableController owner = null)
	{
		if (owner != null)
		{
			_instance._owner = owner;
		}
		return _instance;
	}

	void Awake()
	{
		_instance = this;
		_collider = GetComponent<Collider2D>();
		_collider.enabled = false;
		water.SetActive(false);
	}

	public void Enable()
	{
		_progress = 0f;
		_collider.enabled = true;
	}

	void OnMouseDown()
	{
		if (!_collider.enabled || _isRinsing || _owner == null) return;

		ScenarioController.StopTutorial();

		_isRinsing = true;
		_collider.enabled = false;
		water.SetActive(true);
	}

	void Update()
	{
		if (_isRinsing)
		{
			// No hint while the water runs.
			ScenarioController.TipDelta = 0f;
			_progress = Mathf.MoveTowards(_progress, 1f, Time.deltaTime / rinseTime);
			if (_progress >= 1f)
			{
				_isRinsing = false;
				water.SetActive(false);
			}
			// At 1 the item leaves the sink for its second pass.
			_owner.SetAlphas(_progress);
		}
	}
}
