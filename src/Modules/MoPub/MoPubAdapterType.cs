namespace Modules.MoPub
{
    /// <summary>
    /// One member per adapter class, named as the class without "MoPubAdapter".
    /// </summary>
    public enum MoPubAdapterType
    {
        AdColony,
        Admob,
        Applovin,
        Chartboost,
        Facebook,
        Fyber,
        Tencent,
        IronSource,
        Mintegral,
        Pangle,
        UnityAds,
        Vungle
    }
}
