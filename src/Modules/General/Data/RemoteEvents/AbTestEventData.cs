using Modules.General.Abstraction;

namespace Modules.General.Data.RemoteEvents
{
	/// <summary>
	/// The parameters of the A/B test events.
	/// </summary>
	public class AbTestEventData
	{
		public string AbTestName { get; set; }

		public string AbTestGroupName { get; set; }

		public IAbTestManifestModel RemoteManifestModel { get; set; }

		public global::AbTest.ApiClient.V2.AbTestManifestErrorStatus ParseStatus { get; set; }
	}
}
