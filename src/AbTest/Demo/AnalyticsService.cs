/*
 * Writes each event to the Unity log as its name followed by comma-joined key=value pairs; null
 * parameters print an empty list.
 */
using System.Collections.Generic;
using System.Linq;

using Modules.General.Abstraction;

using UnityEngine;

namespace AbTest.Demo
{
	/// <summary>
	/// Demo IEventLogger; SendEvent logs the event.
	/// </summary>
	public class AnalyticsService : IEventLogger
	{
		public void SendEvent(string eventName, Dictionary<string, string> parameters)
		{
			Debug.Log($"Event {eventName}: {string.Join(", ", parameters?.Select(p => $"{p.Key}={p.Value}") ?? new string[0])}");
		}
	}
}
