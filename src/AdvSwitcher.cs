/*
 * Turns the behaviours assigned in the inspector into ad services during Awake. In Start, it
 * initializes each one with no keys and registers it in the shared static AdvService list.
 */
using UnityEngine;
using Project.Adv;

public class AdvSwitcher : MonoBehaviour {
	public string SyncUrl;

	public MonoBehaviour[] Services;

	private IAdvService[] _services;

	public void Awake()
	{
		_services = new IAdvService[Services.Length];
		for (int i = 0; i < Services.Length; i++)
		{
			_services[i] = Services[i] as IAdvService;
		}
	}

	public void Start()
	{
		for (int i = 0; i < _services.Length; i++)
		{
			Debug.LogWarning ("AdvSwitcher: Init " + _services[i].GetName());
			_services[i].Init(null);
			Project.Adv.AdvService.AddService(_services[i]);
		}
	}
}
