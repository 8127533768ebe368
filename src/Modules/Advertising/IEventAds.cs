namespace Modules.Advertising
{
    /// <summary>An ad module that reports its ads' events: requested, respond, show, hide, click, expire, impression.</summary>
    public interface IEventAds
    {
    }
}
