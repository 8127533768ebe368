// Stand-in for the Unity engine's asset loading: Resources.Load reads Resources/<name>.json beside the
// binaries. A ScriptableObject is filled from it (public and [SerializeField] fields, as Unity
// serializes them), a TextAsset gets its text, a prefab is {"components": ["Full.TypeName", ...]},
// a Sprite is a blank placeholder. A missing file gives null, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<(string, Type), Object> Cache = new Dictionary<(string, Type), Object>();

        public static string Folder => Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (Cache.TryGetValue((path, systemTypeInstance), out Object cached) && cached != null && Engine.LoadedAssets.Contains(cached))
            {
                return cached;
            }

            string file = Path.Combine(Folder, path + ".json");
            Object asset = null;
            if (systemTypeInstance == typeof(Sprite))
            {
                asset = File.Exists(file) ? new Sprite() : null;
            }
            else if (File.Exists(file))
            {
                asset = Build(File.ReadAllText(file), systemTypeInstance);
            }

            if (asset == null)
            {
                return null;
            }

            asset.name = Path.GetFileName(path);
            if (asset is Component component)
            {
                component.gameObject.name = asset.name;
            }
            Cache[(path, systemTypeInstance)] = asset;
            Engine.LoadedAssets.Add(asset);
            return asset;
        }

        private static Object Build(string json, Type type)
        {
            if (type == typeof(TextAsset))
            {
                return new TextAsset(json);
            }

            if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                // An asset may name its own class (Unity's m_Script), a subclass of the type asked for.
                Type script = JObject.Parse(json)["m_Script"] is JToken name ? SerializationRules.FindType((string)name) : null;
                var so = (ScriptableObject)Activator.CreateInstance(script != null && type.IsAssignableFrom(script) ? script : type, true);
                SerializationRules.Populate(json, so);
                Engine.Awake(so);
                Engine.Enable(so);
                return so;
            }

            if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                var prefab = new GameObject(string.Empty, false);
                foreach (string typeName in JObject.Parse(json)["components"]?.ToObject<string[]>() ?? Array.Empty<string>())
                {
                    Type componentType = SerializationRules.FindType(typeName) ?? throw new TypeLoadException("No component type " + typeName);
                    prefab.AddComponent(componentType);
                }

                return type == typeof(Object) || type == typeof(GameObject) ? prefab : prefab.GetComponent(type);
            }

            // Other asset types, such as a Texture2D or an AudioClip, give null here, while Unity
            // loads them from a Resources folder.
            return null;
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) => this.text = text;

        public string text { get; }
    }

    /// <summary>Blank placeholder art.</summary>
    public class Sprite : Object
    {
    }

    /// <summary>Unity's serialization rules, as the stand-in applies them to assets and prefab copies.</summary>
    public static class SerializationRules
    {
        private static readonly Dictionary<Type, FieldInfo[]> Fields = new Dictionary<Type, FieldInfo[]>();

        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ContractResolver = new UnityContractResolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            Converters = { new AssetReferenceConverter() }
        };

        public static Type FindType(string fullName) =>
            AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(fullName)).FirstOrDefault(t => t != null);

        public static FieldInfo[] SerializedFields(Type type)
        {
            if (Fields.TryGetValue(type, out FieldInfo[] fields))
            {
                return fields;
            }

            var list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(IsSerialized));
            }

            return Fields[type] = list.ToArray();
        }

        /// <summary>
        /// Unity also skips fields whose type it cannot serialize, such as a Dictionary. This test
        /// looks only at modifiers, attributes and delegate types, so such a public field is still
        /// filled from the JSON here.
        /// </summary>
        private static bool IsSerialized(FieldInfo f) =>
            !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && !f.Name.Contains("k__BackingField") &&
            (f.IsPublic || f.IsDefined(typeof(SerializeField))) &&
            !typeof(Delegate).IsAssignableFrom(f.FieldType);

        /// <summary>The value Unity's deserialization gives a serialized field that holds nothing.</summary>
        public static object EmptyValue(Type type)
        {
            if (type == typeof(string))
            {
                return string.Empty;
            }

            if (type.IsArray)
            {
                return Array.CreateInstance(type.GetElementType(), 0);
            }

            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return Activator.CreateInstance(type);
            }

            if (type.IsClass && !type.IsAbstract && type.IsDefined(typeof(SerializableAttribute), false) &&
                !typeof(Delegate).IsAssignableFrom(type) && !typeof(IEnumerable).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
            {
                return Activator.CreateInstance(type);
            }

            return null;
        }

        public static void Populate(string json, object target)
        {
            JsonConvert.PopulateObject(json, target, Settings);
            if (target is ISerializationCallbackReceiver receiver)
            {
                receiver.OnAfterDeserialize();
            }
        }

        private sealed class UnityContractResolver : DefaultContractResolver
        {
            /// <summary>
            /// Fields are matched by their current name only, and FormerlySerializedAs is never
            /// read, unlike Unity, which also fills a field from data saved under its old name.
            /// </summary>
            protected override List<MemberInfo> GetSerializableMembers(Type objectType) =>
                typeof(Object).IsAssignableFrom(objectType) || objectType.IsDefined(typeof(SerializableAttribute), false)
                    ? SerializedFields(objectType).Cast<MemberInfo>().ToList()
                    : base.GetSerializableMembers(objectType);

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                if (member is FieldInfo)
                {
                    property.Readable = true;
                    property.Writable = true;
                    property.Ignored = false;
                }

                return property;
            }

            protected override JsonObjectContract CreateObjectContract(Type objectType)
            {
                JsonObjectContract contract = base.CreateObjectContract(objectType);
                if (contract.DefaultCreator == null && !objectType.IsAbstract && !objectType.IsInterface)
                {
                    contract.DefaultCreator = () => RuntimeHelpers.GetUninitializedObject(objectType);
                }

                if (objectType.IsDefined(typeof(SerializableAttribute), false) && typeof(ISerializationCallbackReceiver).IsAssignableFrom(objectType))
                {
                    contract.OnDeserializedCallbacks.Add((o, _) => ((ISerializationCallbackReceiver)o).OnAfterDeserialize());
                }

                return contract;
            }
        }

        /// <summary>A reference to another asset is written as its Resources name.</summary>
        private sealed class AssetReferenceConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType) => typeof(Object).IsAssignableFrom(objectType);

            /// <summary>A ScriptableObject may also be written inline, as its fields.</summary>
            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                if (reader.TokenType == JsonToken.StartObject && typeof(ScriptableObject).IsAssignableFrom(objectType))
                {
                    object inline = RuntimeHelpers.GetUninitializedObject(objectType);
                    serializer.Populate(reader, inline);
                    return inline;
                }

                return reader.TokenType == JsonToken.String ? Resources.Load((string)reader.Value, objectType) : null;
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) =>
                writer.WriteValue(((Object)value)?.name);
        }
    }
}
