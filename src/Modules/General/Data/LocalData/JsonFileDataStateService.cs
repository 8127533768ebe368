/*
 * Reads the whole storage file on every call. SetData and RemoveData then write the whole object
 * back, indented, so nothing is held in memory between calls.
 */
using System.IO;
using Modules.General.Abstraction;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Modules.General.Data.LocalData
{
    /// <summary>Keeps each storage as a JSON file (storage name + ".json") under Application.persistentDataPath.</summary>
    public class JsonFileDataStateService : IDataStateService
    {
        public JToken GetData(string storage, string key)
        {
            // A missing file or a missing key gives null.
            return Load(storage)[key];
        }

        public void SetData(string storage, string key, JToken value)
        {
            JObject data = Load(storage);
            data[key] = value;
            File.WriteAllText(PathOf(storage), data.ToString(Formatting.Indented));
        }

        public void RemoveData(string storage, string key = null)
        {
            if (key == null)
            {
                // A null key deletes the whole storage file; File.Delete does nothing when the
                // file is absent.
                File.Delete(PathOf(storage));
                return;
            }

            JObject data = Load(storage);
            // The file is rewritten only when the key was actually present.
            if (data.Remove(key))
            {
                File.WriteAllText(PathOf(storage), data.ToString(Formatting.Indented));
            }
        }

        private static string PathOf(string storage)
        {
            return Path.Combine(Application.persistentDataPath, storage + ".json");
        }

        private static JObject Load(string storage)
        {
            string path = PathOf(storage);
            // A missing file reads as an empty object. A file whose text is not a JSON object
            // makes JObject.Parse throw.
            return File.Exists(path) ? JObject.Parse(File.ReadAllText(path)) : new JObject();
        }
    }
}
