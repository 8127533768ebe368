using Il2CppDummyDll;
using Modules.General.ServicesInitialization;
using Modules.Hive.Ioc;

namespace Modules.General.InitializationQueue.Sample;

/// <summary>
/// One class implements both the initialization contract and IServiceB, so the queued instance is
/// also the test service.
/// </summary>
[Token(Token = "0x2000003")]
[Attribute(Name = "InitQueueServiceAttribute", RVA = "0xC982D0", Offset = "0xC982D0")]
public class ServiceB : IInitializableService, IServiceB
{
    /// <summary>
    /// onErrorCallback may be omitted and defaults to null; it receives the service and its
    /// InitializationStatus, while onComplete takes no arguments.
    /// </summary>
    [Token(Token = "0x6000003")]
    [Address(RVA = "0x249ABA8", Offset = "0x249ABA8", VA = "0x249ABA8", Slot = "4")]
    public void InitializeService(IServiceContainer container, System.Action onComplete, System.Action<IInitializableService, InitializationStatus> onErrorCallback = null)
    {
        onComplete();
    }

    [Token(Token = "0x6000004")]
    [Address(RVA = "0x249AC2C", Offset = "0x249AC2C", VA = "0x249AC2C", Slot = "5")]
    public void Test()
    {
        UnityEngine.Debug.Log($"{nameof(ServiceB)}.{nameof(Test)}");
    }
}
