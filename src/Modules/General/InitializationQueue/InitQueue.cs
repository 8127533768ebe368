using System;
using System.Collections.Generic;
using Modules.General.ServicesInitialization;
using Modules.Hive.Ioc;
using UnityEngine;

namespace Modules.General.InitializationQueue
{
    /// <summary>
    /// Creates its services, registers each under its class and interfaces, and initializes them one after
    /// another: the next starts when the previous completes; a service that reports an error stops the queue.
    /// </summary>
    public class InitQueue
    {
        private readonly List<IInitializableService> services = new List<IInitializableService>();

        /// <summary>Creates each type: a class by its parameterless constructor, a component on a new GameObject.</summary>
        public InitQueue(params Type[] serviceTypes)
        {
            foreach (Type serviceType in serviceTypes)
            {
                Add((IInitializableService) (typeof(Component).IsAssignableFrom(serviceType)
                    ? new GameObject(serviceType.Name).AddComponent(serviceType)
                    : Activator.CreateInstance(serviceType)));
            }
        }

        public IServiceContainer Container { get; } = new ServiceContainer();

        private void Add(IInitializableService service)
        {
            services.Add(service);
            Container.Register(service.GetType(), service);
            foreach (Type contract in service.GetType().GetInterfaces())
            {
                Container.Register(contract, service);
            }
        }

        public void Run(Action onComplete, Action<IInitializableService, InitializationStatus> onError)
        {
            Run(0, onComplete, onError);
        }

        private void Run(int index, Action onComplete, Action<IInitializableService, InitializationStatus> onError)
        {
            if (index == services.Count)
            {
                onComplete?.Invoke();
                return;
            }

            IInitializableService service = services[index];
            service.InitializeService(Container, () =>
            {
                UnityEngine.Debug.Log($"{service.GetType().Name} initialized");
                Run(index + 1, onComplete, onError);
            }, onError);
        }
    }
}
