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

		/// <summary>
		/// Excluded from JSON, so the modified state is never saved or loaded.
		/// </summary>
		[JsonIgnore]
		public bool IsModified { get; private set; }

		/// <summary>
		/// Returns null for any stored manifest.
		/// </summary>
		public IAbTestManifestInfo GetManifestInfo()
		{
			return null;
		}

		public void SetModified()
		{
		}
	}
}
