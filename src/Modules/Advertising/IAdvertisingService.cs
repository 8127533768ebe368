namespace Modules.Advertising
{
    /// <summary>An ad mediation service.</summary>
    public interface IAdvertisingService
    {
    }
}
