using System.Runtime.InteropServices;

using Newtonsoft.Json;

using UnityEngine;

using UnityHttp;

namespace AbTest
{
	public static class AbTestServiceUtils
	{
		public static string FormatProjectName(string projectName)
		{
			return null;
		}

		/// <summary>
		/// Returns false for every input, including null.
		/// </summary>
		public static bool IsValidProjectName(string projectName)
		{
			return false;
		}

		public static JsonSerializerSettings CreateDefaultJsonSerializerSettings()
		{
			return null;
		}

		public static JsonSerializerSettings CreateAdvancedJsonSerializerSettings()
		{
			return null;
		}

		/// <summary>
		/// Returns null whether or not settings are passed.
		/// </summary>
		public static JsonSerializer CreateDefaultJsonSerializer([Optional] JsonSerializerSettings settings)
		{
			return null;
		}
	}
}
