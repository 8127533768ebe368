/*
 * Event class sent under the name "ab_test_user_bail_out".
 */
namespace Modules.General.Data.RemoteEvents.Events
{
    [RemoteEvent("ab_test_user_bail_out")]
    public class AbTestEventUserBailOut
    {
    }
}
