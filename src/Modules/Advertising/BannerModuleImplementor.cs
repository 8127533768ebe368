/*
 * Base for a banner ad module: availability that only subclasses set, plus showing by placement
 * name and hiding.
 */
namespace Modules.Advertising
{
    public abstract class BannerModuleImplementor
    {
        public abstract bool IsBannerAvailable { get; protected set; }

        public abstract void ShowBanner(string placementName);

        public abstract void HideBanner();
    }
}
