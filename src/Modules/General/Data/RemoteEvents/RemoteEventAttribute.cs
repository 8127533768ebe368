/*
 * Ties event classes to the names they are sent under. Attribute<T> reads the name from a type;
 * for example, AbTestEventJoinedTestGroup maps to "ab_test_joined_test_group".
 */
using System;
using System.Reflection;

namespace Modules.General.Data.RemoteEvents
{
    /// <summary>Gives an event type the name it is sent under.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class RemoteEventAttribute : Attribute
    {
        public RemoteEventAttribute(string eventName)
        {
            EventName = eventName;
        }

        public string EventName { get; }

        public static RemoteEventAttribute Attribute<T>()
        {
            // Gives null when T carries no RemoteEventAttribute.
            return typeof(T).GetCustomAttribute<RemoteEventAttribute>();
        }
    }
}
