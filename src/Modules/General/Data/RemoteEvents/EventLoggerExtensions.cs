/*
 * Turns event data objects into text parameters for IEventLogger and writes error messages to
 * Unity's log.
 */
using System.Collections.Generic;
using System.Linq;
using Modules.General.Abstraction;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace Modules.General.Data.RemoteEvents
{
    public static class EventLoggerExtensions
    {
        /// <summary>
        /// Enums are written as their names, so ParseStatus is sent as the member name rather than
        /// a number.
        /// </summary>
        private static readonly JsonSerializer Serializer = JsonSerializer.Create(
            new JsonSerializerSettings { Converters = { new StringEnumConverter() } });

        /// <summary>Sends the event with the data's plain members (text, numbers, enum names) as parameters; nulls and objects are left out.</summary>
        public static void Event<T>(this IEventLogger eventLogger, string eventName, T eventData)
        {
            // Keeps only top-level plain values: nulls, nested objects and arrays are dropped. For
            // example, RemoteManifestModel in AbTestEventData is never sent, whether it is null or
            // an object.
            Dictionary<string, string> parameters = JObject.FromObject(eventData, Serializer).Properties()
                .Where(property => property.Value is JValue value && value.Type != JTokenType.Null)
                .ToDictionary(property => property.Name, property => property.Value.ToString());
            // With a null logger the parameters are still built but nothing is sent.
            eventLogger?.SendEvent(eventName, parameters);
        }

        /// <summary>
        /// Logs to Unity only; the logger goes unused and may be null.
        /// </summary>
        public static void Error(this IEventLogger eventLogger, string message)
        {
            UnityEngine.Debug.LogError(message);
        }
    }
}
