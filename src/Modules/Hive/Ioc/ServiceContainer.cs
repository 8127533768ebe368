using System;
using System.Collections.Generic;

namespace Modules.Hive.Ioc
{
    /// <summary>The services created so far, by the types they serve; the last one registered for a type wins.</summary>
    public class ServiceContainer : IServiceContainer
    {
        private readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

        public void Register(Type serviceType, object service)
        {
            services[serviceType] = service;
        }

        public T Resolve<T>() where T : class
        {
            return services.TryGetValue(typeof(T), out object service) ? service as T : null;
        }
    }
}
