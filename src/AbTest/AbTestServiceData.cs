/*
 * Stored record of the last applied manifest, holding its version and its JSON. IsModified is not
 * serialized, so loaded data starts unmodified until SetModified is called.
 */
using CustomExtensions;

using Modules.General.Abstraction;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace AbTest
{
	internal class AbTestServiceData : IAbTestServiceData
	{
		public string ManifestVersion { get; set; }

		public JObject ManifestData { get; set; }

		[JsonIgnore]
		public bool IsModified { get; private set; }

		/// <summary>
		/// The stored manifest, or null when none is stored.
		/// </summary>
		public IAbTestManifestInfo GetManifestInfo()
		{
			return this.ManifestData?.ToObject<ApiClient.V2.AbTestManifest>();
		}

		public void SetModified()
		{
			this.IsModified = true;
		}
	}
}
