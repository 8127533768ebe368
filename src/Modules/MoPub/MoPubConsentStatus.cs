namespace Modules.MoPub
{
    /// <summary>
    /// Consent status as the native plugin reports it; Unknown until the user answers.
    /// </summary>
    public enum MoPubConsentStatus
    {
        Unknown,
        Accepted,
        Declined,
        NotRequired
    }
}
