/*
 * Event class sent under the name "ab_test_joined_test_group".
 */
namespace Modules.General.Data.RemoteEvents.Events
{
    [RemoteEvent("ab_test_joined_test_group")]
    public class AbTestEventJoinedTestGroup
    {
    }
}
