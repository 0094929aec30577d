using System;
using System.Collections.Generic;
using UnityEngine;
using JalbeBex;
using System.Runtime;


/// <summary>
/// Particle effect player reached through a single static instance.
/// </summary>
public class FxManager : MonoBehaviour
{
    private void Awake()
    {
        // The last FxManager to wake becomes the instance.
        instance = this;

        _particleDictionary = new Dictionary<string, ParticleSystem>();
        foreach (var item in particleSystems)
        {
            // Dictionary.Add throws on a duplicate id, so every container id must be unique.
            _particleDictionary.Add(item.id, item.system);
        }
    }

    Dictionary<string, ParticleSystem> _particleDictionary;
    public List<ParticleSystemContainer> particleSystems;

    private static FxManager instance;

    public static FxManager GetInstance()
    {
        if (instance == null)
        {
            // Created on demand when none exists in the scene; such an instance has an empty
            // particle list.
            var obj = new GameObject("FxManager");
            instance = obj.AddComponent<FxManager>();
        }
        return instance;
    }

    void OnDestroy()
    {
    }

    public void Emit(string systemId, Vector3 position, int count)
    {
        // An unknown id, or an unassigned system, plays no particles (the sound still plays), so
        // a scene without the effect still finishes its steps.
        ParticleSystem system;
        if (_particleDictionary.TryGetValue(systemId, out system) && system != null)
        {
            system.transform.position = position;
            system.Emit(count);
        }
		// Play Sound Right Tap
		SoundManager.Instance.PlaySound("rightTap");
    }
}

[Serializable]
public class ParticleSystemContainer
{
    public string id;
    public ParticleSystem system;
}
