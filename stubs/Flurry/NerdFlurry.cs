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

	static readonly List<LoggedEvent> events = new List<LoggedEvent>();
	static readonly List<string> sessions = new List<string>();

	/// <summary>A new run of the app (EngineLoop.Reset): nothing recorded yet.</summary>
	internal static void ResetRun() { events.Clear(); sessions.Clear(); }

	/// <summary>What Flurry was told in this run of the app: the events in order, and "start KEY" / "end" for each session change.</summary>
	public static List<LoggedEvent> Events { get { return events; } }
	public static List<string> Sessions { get { return sessions; } }

	public void StartSession(string apiKey)
	{
		sessions.Add("start " + apiKey);
		Debug.Log("Flurry: session started with " + apiKey);
	}

	public void EndSession()
	{
		sessions.Add("end");
		Debug.Log("Flurry: session ended");
	}

	public void LogEvent(string eventId, bool timed)
	{
		LogEvent(eventId, new Dictionary<string, string>(), timed);
	}

	public void LogEvent(string eventId, Dictionary<string, string> parameters, bool timed)
	{
		events.Add(new LoggedEvent { Id = eventId, Parameters = new Dictionary<string, string>(parameters), Timed = timed });
		Debug.Log("Flurry: event " + eventId + (timed ? " (timed)" : "") + (parameters.Count > 0 ? " " + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)) : ""));
	}

	public void EndTimedEvent(string eventId)
	{
		LoggedEvent e = events.LastOrDefault(x => x.Id == eventId && x.Timed && !x.Ended);
		if (e != null) e.Ended = true;
		Debug.Log("Flurry: timed event ended " + eventId);
	}
}
