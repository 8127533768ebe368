/*
 * An analytics service that is initialized, sends events, and sets user properties and the device
 * id.
 */
using Modules.General.ServicesInitialization;

namespace Modules.General.Abstraction
{
    public interface IAnalyticsService : IInitializable, IAnalyticsManager
    {
        void SetUserProperty(string propertyName, string propertyValue);

        void SetDeviceId(string userId);
    }
}
