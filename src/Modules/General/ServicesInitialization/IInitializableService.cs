using System;
using Modules.Hive.Ioc;

namespace Modules.General.ServicesInitialization
{
    /// <summary>A service that the initialization queue creates and initializes in turn.</summary>
    public interface IInitializableService
    {
        void InitializeService(IServiceContainer container, Action onComplete, Action<IInitializableService, InitializationStatus> onErrorCallback = null);
    }
}
