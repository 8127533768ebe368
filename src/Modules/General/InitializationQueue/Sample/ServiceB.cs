/*
 * Sample service tagged with InitQueueService that reports initialization finished immediately and
 * logs its name when Test runs.
 */
using Modules.General.ServicesInitialization;
using Modules.Hive.Ioc;

namespace Modules.General.InitializationQueue.Sample;

[InitQueueService]
public class ServiceB : IInitializableService, IServiceB
{
    public void InitializeService(IServiceContainer container, System.Action onComplete, System.Action<IInitializableService, InitializationStatus> onErrorCallback = null)
    {
        // Signals completion synchronously, and onErrorCallback is never called.
        onComplete();
    }

    public void Test()
    {
        UnityEngine.Debug.Log($"{nameof(ServiceB)}.{nameof(Test)}");
    }
}
