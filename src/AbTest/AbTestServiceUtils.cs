using System.Linq;
using System.Runtime.InteropServices;

using Newtonsoft.Json;

using UnityEngine;

using UnityHttp;

namespace AbTest
{
	public static class AbTestServiceUtils
	{
		/// <summary>
		/// Trimmed and lower case, with spaces as underscores: the form the server's paths use.
		/// </summary>
		public static string FormatProjectName(string projectName)
		{
			return projectName?.Trim().ToLowerInvariant().Replace(' ', '_');
		}

		/// <summary>
		/// True for a non-empty name of letters, digits, '_', '-' and '.'.
		/// </summary>
		public static bool IsValidProjectName(string projectName)
		{
			return !string.IsNullOrEmpty(projectName) &&
				projectName.All(c => char.IsLetterOrDigit(c) || c == '_' || c == '-' || c == '.');
		}

		/// <summary>
		/// Lists are replaced, not appended to, when data is filled in place.
		/// </summary>
		public static JsonSerializerSettings CreateDefaultJsonSerializerSettings()
		{
			return new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace };
		}

		/// <summary>
		/// The default settings plus type names for abstract members, for data that only trusted code writes.
		/// </summary>
		public static JsonSerializerSettings CreateAdvancedJsonSerializerSettings()
		{
			var settings = CreateDefaultJsonSerializerSettings();
			settings.TypeNameHandling = TypeNameHandling.Auto;
			return settings;
		}

		public static JsonSerializer CreateDefaultJsonSerializer([Optional] JsonSerializerSettings settings)
		{
			return JsonSerializer.Create(settings ?? CreateDefaultJsonSerializerSettings());
		}
	}
}
