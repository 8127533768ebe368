/*
 * The platform an adapter targets, compared with the running device's platform.
 */
namespace Modules.MoPub
{
    public enum MoPubAdapterPlatform
    {
        Android,
        IOS
    }
}
