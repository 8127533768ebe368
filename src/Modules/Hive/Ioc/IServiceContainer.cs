using System;

namespace Modules.Hive.Ioc
{
    /// <summary>The services created so far, by the types they serve.</summary>
    public interface IServiceContainer
    {
        void Register(Type serviceType, object service);

        T Resolve<T>() where T : class;
    }
}
