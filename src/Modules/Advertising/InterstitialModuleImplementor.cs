/*
 * Base for an interstitial module: availability that only subclasses set, plus showing by
 * placement name.
 */
namespace Modules.Advertising
{
    public abstract class InterstitialModuleImplementor
    {
        public abstract bool IsInterstitialAvailable { get; protected set; }

        public abstract void ShowInterstitial(string placementName);
    }
}
