using System.Collections.Generic;

using Modules.General.Abstraction;

namespace Modules.AbTest
{
	/// <summary>
	/// Event sampling per module, from the group's "modulesSampling" data.
	/// </summary>
	public class ModulesSamplingAbTestData : IAbTestData
	{
		public Dictionary<string, SamplingAbTestData> modulesSampling;
	}
}
