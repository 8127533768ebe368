using System.Collections.Generic;

namespace Modules.General.Abstraction
{
    /// <summary>Tells per module whether some of its events are blocked and which.</summary>
    public interface IEventsSamplingService
    {
        bool IsBlockingEventsEnabledForModule(string moduleName);

        List<string> FindBlockedEventsListForModule(string moduleName);
    }
}
