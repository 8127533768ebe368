/*
 * Common contract for modules the manager initializes in ascending priority order.
 */
namespace Modules.AmplitudeAnalytics
{
    internal interface IAmplitudeModule
    {
        int InitializationPriority { get; }
        void Initialize(AmplitudeSettings settings = null);
    }
}
