// Stand-in for the NerdFlurry wrapper of the Flurry analytics SDK: records the session and the events logged (with their parameters) and prints them.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class NerdFlurry
{
	/// <summary>One logged event; a timed event stays open until EndTimedEvent.</summary>
	public class LoggedEvent
	{
		public string Id;
		public Dictionary<string, string> Parameters;
		public bool Timed, Ended;
	}

	static GameObject run;
	static bool inSession;
	static readonly List<LoggedEvent> events = new List<LoggedEvent>();
	static readonly List<string> sessions = new List<string>();

	/// <summary>A new run of the app (EngineLoop.Reset): nothing recorded yet.</summary>
	internal static void ResetRun() { run = null; inSession = false; events.Clear(); sessions.Clear(); }

	/// <summary>What Flurry was told in this run of the app: the events in order, and "start KEY" / "end" for each session change.</summary>
	public static List<LoggedEvent> Events { get { Fresh(); return events; } }
	public static List<string> Sessions { get { Fresh(); return sessions; } }
	public static bool InSession { get { Fresh(); return inSession; } }

	/// <summary>The records belong to one run of the app: after the engine is reset (a new start) they begin again.</summary>
	static void Fresh()
	{
		if (run != null) return;
		run = new GameObject("Flurry SDK");
		Object.DontDestroyOnLoad(run);
		inSession = false;
		events.Clear();
		sessions.Clear();
	}

	public void StartSession(string apiKey)
	{
		Fresh();
		inSession = true;
		sessions.Add("start " + apiKey);
		Debug.Log("Flurry: session started with " + apiKey);
	}

	public void EndSession()
	{
		Fresh();
		inSession = false;
		sessions.Add("end");
		Debug.Log("Flurry: session ended");
	}

	public void LogEvent(string eventId, bool timed)
	{
		LogEvent(eventId, new Dictionary<string, string>(), timed);
	}

	public void LogEvent(string eventId, Dictionary<string, string> parameters, bool timed)
	{
		Fresh();
		events.Add(new LoggedEvent { Id = eventId, Parameters = new Dictionary<string, string>(parameters), Timed = timed });
		Debug.Log("Flurry: event " + eventId + (timed ? " (timed)" : "") + (parameters.Count > 0 ? " " + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)) : ""));
	}

	public void EndTimedEvent(string eventId)
	{
		Fresh();
		LoggedEvent e = events.LastOrDefault(x => x.Id == eventId && x.Timed && !x.Ended);
		if (e != null) e.Ended = true;
		Debug.Log("Flurry: timed event ended " + eventId);
	}
}
