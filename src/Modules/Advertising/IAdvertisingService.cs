namespace Modules.Advertising
{
    /// <summary>An ad mediation service: shows and hides ads, and lists its ad modules.</summary>
    public interface IAdvertisingService
    {
    }
}
