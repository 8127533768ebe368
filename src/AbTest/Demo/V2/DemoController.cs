using AbTest.ApiClient.V2;

using Modules.General.Abstraction;

using Newtonsoft.Json;

using UnityEngine;

namespace AbTest.Demo.V2
{
	/// <summary>
	/// Demo scene controller: starts the A/B service with the bundled manifest and logs what the game gets.
	/// </summary>
	public class DemoController : MonoBehaviour
	{
		private const string TestManifestAssetPath = "ab_test_manifest";

		private readonly AbTestService abTestService = new AbTestService();

		private void Awake()
		{
			var settings = new AbTestServiceSettings(new AnalyticsService(), TestManifestAssetPath)
			{
				TestData = new IAbTestData[] { new GameTestData() },
				ManifestRequestingTimeout = 5,
			};

			this.abTestService.Initialize(settings, this.OnLaunchGame);
		}

		private void OnLaunchGame()
		{
			var gameTestData = this.abTestService.GetTestData<GameTestData>();

			Debug.Log($"A/B test group: {this.abTestService.CurrentGroupName}");
			Debug.Log($"{gameTestData}: {JsonConvert.SerializeObject(gameTestData)}");
		}
	}
}
