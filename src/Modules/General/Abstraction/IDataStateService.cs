using Newtonsoft.Json.Linq;

namespace Modules.General.Abstraction
{
    /// <summary>Local data kept between starts, as JSON values under a key in a named storage.</summary>
    public interface IDataStateService
    {
        /// <summary>The stored value, or null when there is none.</summary>
        JToken GetData(string storage, string key);

        void SetData(string storage, string key, JToken value);

        /// <summary>Removes one value, or the whole storage when key is null.</summary>
        void RemoveData(string storage, string key = null);
    }
}
