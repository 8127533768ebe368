/*
 * Sends a named event with text parameters; EventLoggerExtensions.Event builds these parameters
 * from data objects.
 */
using System.Collections.Generic;

namespace Modules.General.Abstraction
{
    public interface IEventLogger
    {
        void SendEvent(string eventName, Dictionary<string, string> parameters);
    }
}
