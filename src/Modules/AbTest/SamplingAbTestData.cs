using System.Collections.Generic;

namespace Modules.AbTest
{
	/// <summary>
	/// A module's event sampling: the share of users (0-100) whose blocked events are dropped, and those events.
	/// </summary>
	public class SamplingAbTestData
	{
		public int samplingPercent;

		public List<string> blockedEvents;
	}
}
