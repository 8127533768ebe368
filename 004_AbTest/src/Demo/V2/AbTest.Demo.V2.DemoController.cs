using AbTest.ApiClient.V2;

using UnityEngine;

namespace AbTest.Demo.V2
{
	/// <summary>
	/// Demo scene controller; Awake and OnLaunchGame take no action.
	/// </summary>
	public class DemoController : MonoBehaviour
	{
		private void Awake()
		{
		}

		private void OnLaunchGame()
		{
		}
	}
}
