// Stand-in for the analytics service: prints each event and its parameters.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Logs events instead of sending them.
/// </summary>
public static class Analytics
{
	public static void Log(string name, Dictionary<string, object> parameters)
	{
		Debug.Log("Analytics " + name + " " + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)));
	}
}
