// Stand-in for the game's analytics service: no network; an event is appended to its flow and
// logged.
using UnityEngine;

public static class GAEventLogger
{
	public static string MainGameFlow = "";

	public static void AppendAndLogEvent(ref string flow, string gameEvent)
	{
		flow = flow.Length == 0 ? gameEvent : flow + ":" + gameEvent;
		Debug.Log("GAEventLogger: " + flow);
	}
}
