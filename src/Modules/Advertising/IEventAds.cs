namespace Modules.Advertising
{
    /// <summary>An ad module that reports its ads' events.</summary>
    public interface IEventAds
    {
    }
}
