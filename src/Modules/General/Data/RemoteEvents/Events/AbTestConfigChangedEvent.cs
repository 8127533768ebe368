/*
 * Event class sent under the name "ab_test_config_changed".
 */
namespace Modules.General.Data.RemoteEvents.Events
{
    [RemoteEvent("ab_test_config_changed")]
    public class AbTestConfigChangedEvent
    {
    }
}
