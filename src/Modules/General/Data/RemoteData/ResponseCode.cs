/*
 * HTTP status codes the remote data code names. Status 304 means nothing is newer than the version
 * sent.
 */
namespace Modules.General.Data.RemoteData
{
    public enum ResponseCode
    {
        NotModified = 304
    }
}
