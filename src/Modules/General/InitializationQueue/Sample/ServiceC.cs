/*
 * A Unity component acting as service C whose initialization resolves service B, calls its Test
 * method, then reports completion synchronously.
 */
using System;
using Modules.General.InitializationQueue.Sample;
using Modules.General.ServicesInitialization;
using Modules.Hive;
using Modules.Hive.Ioc;
using UnityEngine;

namespace Modules.General.InitializationQueue.Sample
{
    public interface IServiceC
    {
        string ObjectName { get; }
    }
    
    public class ServiceC : MonoBehaviour, IServiceC, IInitializableService
    {
        public string ObjectName
        {
            // Returns the Unity object's name.
            get { return name; }
        }
        public void InitializeService(IServiceContainer container, Action onCompleteCallback, Action<IInitializableService, InitializationStatus> onErrorCallback)
        {
            // If resolving or Test throws, onCompleteCallback is never reached.
            container.Resolve<IServiceB>().Test();
            onCompleteCallback();
        }
    }
}
