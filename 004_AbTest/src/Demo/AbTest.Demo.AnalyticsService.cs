using System.Collections.Generic;

using Modules.General.Abstraction;

namespace AbTest.Demo
{
	/// <summary>
	/// Demo IEventLogger; SendEvent does nothing with its arguments.
	/// </summary>
	public class AnalyticsService : IEventLogger
	{
		public void SendEvent(string eventName, Dictionary<string, string> parameters)
		{
		}
	}
}
