/*
 * Whether remote data runs normally or in A/B test mode; GeneralData starts at None.
 */
namespace Modules.General.Data.RemoteData
{
    public enum TestingMode
    {
        None,
        ABTest
    }
}
