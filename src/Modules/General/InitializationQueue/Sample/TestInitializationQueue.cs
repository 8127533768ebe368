/*
 * On Awake, runs an InitQueue over ServiceB and ServiceC, logging completion or the failing
 * service's type name and status.
 */
using Modules.General.ServicesInitialization;
using UnityEngine;

namespace Modules.General.InitializationQueue.Sample
{
    public class TestInitializationQueue : MonoBehaviour
    {
        private void Awake()
        {
            // The queue instance is not kept, so results arrive only through these callbacks.
            new InitQueue(typeof(ServiceB), typeof(ServiceC)).Run(OnInitComplete, OnInitError);
        }

        private void OnInitError(object service, InitializationStatus errorCode)
        {
            // GetType throws if the service argument is null.
            Debug.LogError($"ServiceName: {service.GetType().Name} Error Code: {errorCode}");
        }

        private void OnInitComplete() { Debug.Log("InitComplete!"); }
    }
}
