/*
 * Reads and writes typed values through IDataStateService, converting them to and from JTokens
 * with one shared Json.NET serializer. The overloads without a storage name use CommonStorage.
 */
using Modules.General.Abstraction;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Modules.General.Data.LocalData.Extensions
{
    /// <summary>Typed access to local data, (de)serialized with Json.NET.</summary>
    public static class DataStateServiceExtensions
    {
        /// <summary>The storage of values kept under a key alone.</summary>
        public const string CommonStorage = "common";

        /// <summary>
        /// With Replace, reading builds new collections and objects instead of filling those a
        /// type's constructor already made. Without it, a default list entry would be kept and then
        /// added to again.
        /// </summary>
        private static readonly JsonSerializer Serializer = JsonSerializer.Create(new JsonSerializerSettings
        {
            ObjectCreationHandling = ObjectCreationHandling.Replace
        });

        /// <summary>The stored value, or default(T) when there is none.</summary>
        public static T GetValue<T>(this IDataStateService service, string storage, string key)
        {
            JToken value = service.GetData(storage, key);
            // A missing key and a stored JSON null both give default(T); for example,
            // GetValue<int> gives 0.
            return value == null || value.Type == JTokenType.Null ? default(T) : value.ToObject<T>(Serializer);
        }

        public static T GetValue<T>(this IDataStateService service, string key)
        {
            return service.GetValue<T>(CommonStorage, key);
        }

        public static void StorageValue<T>(this IDataStateService service, string storage, string key, T value)
        {
            // A null value is stored as a JSON null instead of removing the key, so GetValue reads
            // it back as default.
            service.SetData(storage, key, value == null ? JValue.CreateNull() : JToken.FromObject(value, Serializer));
        }

        public static void StorageValue<T>(this IDataStateService service, string key, T value)
        {
            service.StorageValue(CommonStorage, key, value);
        }
    }
}
