namespace Modules.General.Abstraction
{
    /// <summary>Sends the game's analytics events.</summary>
    public interface IAnalyticsManager : IEventLogger
    {
    }
}
