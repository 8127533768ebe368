/*
 * Base for a rewarded video module: availability that only subclasses set, plus showing by
 * placement name.
 */
namespace Modules.Advertising
{
    public abstract class RewardedVideoModuleImplementor
    {
        public abstract bool IsVideoAvailable { get; protected set; }

        public abstract void ShowVideo(string placementName);
    }
}
