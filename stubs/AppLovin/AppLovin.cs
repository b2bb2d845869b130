// Stand-in for the AppLovin Unity plug-in (global class AppLovin): TrackEvent prints the analytics
// event and keeps it, as printed, in trackedEvents so tests can read it.
using System.Collections.Generic;

public class AppLovin
{
	public static List<string> trackedEvents = new List<string>();

	public static void TrackEvent(string eventType, IDictionary<string, string> parameters)
	{
		string text = eventType;
		foreach (KeyValuePair<string, string> pair in parameters)
		{
			text += " " + pair.Key + "=" + pair.Value;
		}
		trackedEvents.Add(text);
		UnityEngine.Debug.Log("AppLovin event: " + text);
	}
}
