using System;
using Modules.General.InitializationQueue.Sample;
using Modules.General.ServicesInitialization;
using Modules.Hive;
using Modules.Hive.Ioc;
using UnityEngine;

namespace Modules.General.InitializationQueue.Sample
{
    /// <summary>
    /// Contract that exposes only an object name, so callers need not depend on the component type.
    /// </summary>
    public interface IServiceC
    {
        string ObjectName { get; }
    }
    
    public class ServiceC : MonoBehaviour, IServiceC
    {
        public string ObjectName
        {
            // Always returns null, so callers must handle a null name.
            get { return null; }
        }
        public void InitializeService(IServiceContainer container, Action onCompleteCallback, Action<IInitializableService, InitializationStatus> onErrorCallback)
        {
        }
    }
}
