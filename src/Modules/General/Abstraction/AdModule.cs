using System;

namespace Modules.General.Abstraction
{
    /// <summary>Ad mediation modules and networks, and the ad formats the native plugin reports events for.</summary>
    [Flags]
    public enum AdModule
    {
        None = 0,
        TopOn = 1 << 0,
        Tencent = 1 << 1,
        Fyber = 1 << 2,
        Gdt = 1 << 3,
        Colony = 1 << 4,
        AdMob = 1 << 5,
        ApplovinMax = 1 << 6,
        Chartboost = 1 << 7,
        AudienceNetwork = 1 << 8,
        IronSourceMax = 1 << 9,
        Mintegral = 1 << 10,
        ByteDance = 1 << 11,
        UnityAds = 1 << 12,
        Vungle = 1 << 13,
        Banner = 1 << 14,
        Interstitial = 1 << 15,
        RewardedVideo = 1 << 16
    }
}
