using System;
using System.Collections.Generic;
using UnityEngine;
using Project;

/// <summary>
/// Runs the chores round: starts the steps in their order (neighbouring steps that share a StateId
/// start together and all must finish), shows the current step's hint after tipDelay idle seconds,
/// tracks the time left for the time bar and finishes the round when the last step is done.
/// </summary>
public class ScenarioController : MonoBehaviour, IGameplayElement
{
	/// <summary>
	/// Seconds since the player last acted or a hint ended; steps reset it while they are busy.
	/// </summary>
	public static float TipDelta { get; set; }

	public List<BaseStateController> states;
	public float tipDelay = 5f;

	/// <summary>
	/// Candies for finishing with the lowest multiplier; the time bar shows this times the multiplier.
	/// </summary>
	public int candyMinCount = 1;
	public TimeBarConfiguration[] timeBarConfigurations = new TimeBarConfiguration[0];

	/// <summary>
	/// Share of the round's time left: 1 at the start, 0 when the time is over.
	/// </summary>
	[HideInInspector]
	public float timeProgress = 1f;

	private static ScenarioController _instance;

	private int _nextStateIndex;
	private List<BaseStateController> _activeStates = new List<BaseStateController>();
	private HandScenario _handScenario;
	private BaseStateController _tipState;

	public static ScenarioController Instance()
	{
		return _instance;
	}

	void Awake()
	{
		_instance = this;
		TipDelta = 0f;
		Array.Sort(timeBarConfigurations, new TimeBarConfigComparer());

		// The scene can also be played on its own, without a game started from the menu.
		if (Gameplay.Context == null)
		{
			Gameplay.Init(new Project.Examples.TestContext());
		}
	}

	void Start()
	{
		// A scene loaded again (restart) while the last round plays or is over starts a new round.
		if (Gameplay.IsPlaying || Gameplay.Finished)
			Gameplay.Restart();
		Gameplay.Run();
	}

	void OnEnable()
	{
		Gameplay.AddElement(this);
	}

	void OnDisable()
	{
		Gameplay.RemoveElement(this);
	}

	void IGameplayElement.GameStart(IGameplayContext context)
	{
		context.Time.Start();
		StartNextStates();
	}

	void IGameplayElement.GameUpdate(IGameplayContext context)
	{
		// Elapsed plus left is the round's limit: 15 s left of 60 gives 0.25.
		float total = context.Time.Value + context.Time.TimerValue;
		timeProgress = total > 0f ? context.Time.TimerValue / total : 0f;

		UpdateTip();
	}

	void IGameplayElement.GameFinish(IGameplayContext context)
	{
		StopTutorial();
		// A round ended early (time over) leaves its unfinished steps dead.
		foreach (BaseStateController state in _activeStates)
		{
			state.OnStateFinished -= OnStateFinished;
			state.EarlyDisable();
		}
		_activeStates.Clear();
	}

	/// <summary>
	/// The multiplier of the highest time border the time left has reached, at least 1. With borders
	/// 0.5 (x2) and 0.8 (x3), 0.9 of the time left gives 3 and 0.6 gives 2.
	/// </summary>
	public int GetCandyMultiplier()
	{
		int multiplier = 1;
		foreach (TimeBarConfiguration configuration in timeBarConfigurations)
		{
			if (timeProgress >= configuration.timeBorder)
			{
				multiplier = configuration.multiplier;
			}
		}
		return multiplier;
	}

	/// <summary>
	/// The power left, in percent of the round's time.
	/// </summary>
	public int GetPowerValue()
	{
		return Mathf.RoundToInt(Mathf.Clamp01(timeProgress) * 100f);
	}

	/// <summary>
	/// Called on every touch of a step: the hint in progress stops and the idle time starts again.
	/// </summary>
	public static void StopTutorial()
	{
		TipDelta = 0f;
		if (_instance == null)
		{
			return;
		}
		if (_instance._handScenario != null)
		{
			_instance._handScenario.Stop();
			_instance._handScenario = null;
		}
		if (_instance._tipState != null)
		{
			if (_instance._tipState.glowSpriteRenderer != null)
			{
				_instance._tipState.StopGlow();
			}
			_instance._tipState = null;
		}
	}

	private void StartNextStates()
	{
		if (_nextStateIndex >= states.Count)
		{
			FinishScenario();
			return;
		}
		string stateId = states[_nextStateIndex].StateId;
		while (_nextStateIndex < states.Count && states[_nextStateIndex].StateId == stateId)
		{
			BaseStateController state = states[_nextStateIndex++];
			_activeStates.Add(state);
			state.OnStateFinished += OnStateFinished;
			state.StartState();
		}
	}

	private void OnStateFinished(string stateId)
	{
		Debug.Log("State finished " + stateId);
		foreach (BaseStateController state in _activeStates.ToArray())
		{
			if (state.IsFinished)
			{
				state.OnStateFinished -= OnStateFinished;
				_activeStates.Remove(state);
			}
		}
		if (_activeStates.Count == 0)
		{
			StopTutorial();
			StartNextStates();
		}
	}

	private void FinishScenario()
	{
		Gameplay.Context.AddScore(GetCandyMultiplier() * candyMinCount);
		Gameplay.Finish();
	}

	private void UpdateTip()
	{
		TipDelta += Time.deltaTime;
		if (_handScenario != null)
		{
			_handScenario.Update();
			if (_handScenario.IsFinished)
			{
				_handScenario = null;
				TipDelta = 0f;
			}
			return;
		}
		if (TipDelta < tipDelay)
		{
			return;
		}
		BaseStateController state = GetTipState();
		if (state == null)
		{
			return;
		}
		TipDelta = 0f;
		_tipState = state;
		_handScenario = HandScenarioFactory.GetItem(state);
		if (state.IsFlashEnabled)
		{
			state.GlowFlash();
		}
		UIController.ShowTip(state.GetSprite());
	}

	/// <summary>
	/// The step the hint is for: a prioritized one (brought to the front) first, else the first one
	/// still going.
	/// </summary>
	private BaseStateController GetTipState()
	{
		BaseStateController tipState = _activeStates.Find(s => s.isPrioritized && !s.IsFinished);
		if (tipState == null)
		{
			tipState = _activeStates.Find(s => !s.IsFinished);
		}
		return tipState;
	}
}
