using System.Collections.Generic;

namespace Modules.Advertising
{
    /// <summary>An ad mediation service: shows and hides ads, and lists its ad modules.</summary>
    public interface IAdvertisingService
    {
        bool IsSupportedByCurrentPlatform { get; }

        string ServiceName { get; }

        List<IEventAds> SupportedAdsModules { get; }

        void ShowVideo();

        void ShowInterstitial();

        void ShowBanner();

        void HideBanner();
    }
}
